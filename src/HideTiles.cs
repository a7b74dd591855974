/*
 * Hide deactivates every object in cubes plus the hand and follower objects. All slots and both
 * fields must be assigned.
 */
using UnityEngine;

public class HideTiles : MonoBehaviour {
    public GameObject[] cubes = new GameObject[7];
    public GameObject hand;
    public GameObject follower;
	// Use this for initialization
	void Start () {
	
	}
	
    public void Hide()
    {
        for (int i = 0; i < cubes.Length; i++)
        {
            cubes[i].SetActive(false);


        }
        hand.SetActive(false);
        follower.SetActive(false);
    }

}
