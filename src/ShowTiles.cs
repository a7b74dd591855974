using UnityEngine;

// The counterpart of HideTiles: shows the tiles, the hand and the follower again.
public class ShowTiles : MonoBehaviour {
    public GameObject[] cubes = new GameObject[7];
    public GameObject hand;
    public GameObject follower;

    public void Show()
    {
        for (int i = 0; i < cubes.Length; i++)
        {
            cubes[i].SetActive(true);
        }
        hand.SetActive(true);
        follower.SetActive(true);
    }
}
