/*
 * Works out which of the four neighbouring tiles can be moved onto and stores the answer in up,
 * down, left and right for other code to read. Check clears the flags. Unless the GC object
 * reports the level complete, it then raycasts from this object along world +x, +z, -z and -x. A
 * hit tile qualifies only if it is not flipped, not a blocker, not a twister and not the start
 * cube. The end cube qualifies only when IngameMenu's currentTiles equals totalTiles minus one.
 */
using UnityEngine;

public class Follower : MonoBehaviour {

    public Texture upArrow;
    public Texture downArrow;
    public Texture leftArrow;
    public Texture rightArrow;

    public bool up;
    public bool left;
    public bool down;
    public bool right;

    private Vector3 tilePosition;



	// Use this for initialization
	void Start () {

	}

    public void Check()
    {

        // Flags are cleared first, so a blocked direction or a completed level leaves them false.
        up = false;
        down = false;
        right = false;
        left = false;
        if (!GameObject.Find("GC").GetComponent<GC>().levelComplete)
        {
            RaycastHit hit;

            // Vector3.right (+x) sets right, Vector3.forward (+z) sets up, Vector3.back sets down
            // and Vector3.left sets left.
            if (Physics.Raycast(new Ray(transform.position, Vector3.right), out hit) && !hit.transform.GetComponent<Cube>().flipped && !hit.transform.GetComponent<Cube>().blocker && !hit.transform.GetComponent<Cube>().twister&& !hit.transform.GetComponent<Cube>().startCube)
            {
                if (hit.transform.GetComponent<Cube>().endCube)
                {
                    // With totalTiles 10, the end cube opens only when currentTiles is 9, so it
                    // must be the last tile reached.
                    if (GameObject.Find("IngameMenu").GetComponent<IngameMenu>().currentTiles == GameObject.Find("IngameMenu").GetComponent<IngameMenu>().totalTiles - 1)
                    {
                        right = true;
                    }
                }
                else
                {
                    right = true;
                }
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.forward), out hit) && !hit.transform.GetComponent<Cube>().flipped && !hit.transform.GetComponent<Cube>().blocker && !hit.transform.GetComponent<Cube>().twister&& !hit.transform.GetComponent<Cube>().startCube)
            {
                
                if (hit.transform.GetComponent<Cube>().endCube)
                {
                    if (GameObject.Find("IngameMenu").GetComponent<IngameMenu>().currentTiles == GameObject.Find("IngameMenu").GetComponent<IngameMenu>().totalTiles - 1)
                    {
                        up = true;
                    }
                }
                else
                {
                    up = true;
                }
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.back), out hit) && !hit.transform.GetComponent<Cube>().flipped && !hit.transform.GetComponent<Cube>().blocker && !hit.transform.GetComponent<Cube>().twister && !hit.transform.GetComponent<Cube>().startCube )
            {
               

                if (hit.transform.GetComponent<Cube>().endCube)
                {
                    if (GameObject.Find("IngameMenu").GetComponent<IngameMenu>().currentTiles == GameObject.Find("IngameMenu").GetComponent<IngameMenu>().totalTiles - 1)
                    {
                        down = true;
                    }
                }
                else
                {
                    down = true;
                }
            }
            if (Physics.Raycast(new Ray(transform.position, Vector3.left), out hit) && !hit.transform.GetComponent<Cube>().flipped && !hit.transform.GetComponent<Cube>().blocker && !hit.transform.GetComponent<Cube>().twister && !hit.transform.GetComponent<Cube>().startCube)
            {
               
                if (hit.transform.GetComponent<Cube>().endCube)
                {
                    if (GameObject.Find("IngameMenu").GetComponent<IngameMenu>().currentTiles == GameObject.Find("IngameMenu").GetComponent<IngameMenu>().totalTiles - 1)
                    {
                        left = true;
                    }
                }
                else
                {
                    left = true;
                }
            }

            // Stores the follower's screen position in pixels, with z as the distance in world
            // units from the main camera.
            tilePosition = Camera.main.WorldToScreenPoint(transform.position);
        }
    }

}
