using UnityEngine;

public class DontDestroy : MonoBehaviour {

    GameObject[] musicObjects;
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
        musicObjects = GameObject.FindGameObjectsWithTag("Music");

        for (int i = 0; i < musicObjects.Length; i++)
        {
            if (musicObjects[i].gameObject.GetComponent<DontDestroy>().isOriginal != true)
            {
                Destroy(musicObjects[i]);
            }
        }
    }
}
