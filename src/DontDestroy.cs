using UnityEngine;

public class DontDestroy : MonoBehaviour {

    GameObject[] destroy;
    public bool isOriginal;

	void Start () {
        //This prevents the object from being Destroyed when new level is loaded
        DontDestroyOnLoad(this);
	}
	
	void Update () {
	
	}
    void OnLevelWasLoaded(int level)
    {
        if (level != 0)
        {
            isOriginal = true;
        }
        //This checks for all other objects tagged as "Music" and gets rid of if Duplicates are found
        destroy = GameObject.FindGameObjectsWithTag("Music");

        for (int i = 0; i < destroy.Length; i++)
        {
            if (destroy[i].gameObject.GetComponent<DontDestroy>().isOriginal != true)
            {
                Destroy(destroy[i]);
            }
        }
    }
}
