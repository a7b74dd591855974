/*
 * Clicking asks AutoFade to load the last level in the build, fading through black.
 */
using UnityEngine;


public class LoadLevelSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public void OnClick()
	{
        AutoFade.LoadLevel(Application.levelCount - 1, .5f, .5f, Color.black);
	}
}
