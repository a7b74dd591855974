/*
 * Clicking asks AutoFade to load levelNumber, fading through black.
 */
using UnityEngine;


public class LoadALevel : MonoBehaviour {
    public int levelNumber;

	// Use this for initialization
	void Start () {
	
	}
	public void OnClick()
	{
        AutoFade.LoadLevel(levelNumber, .5f, .5f, Color.black);
	}
}
