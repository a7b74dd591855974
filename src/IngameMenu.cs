/*
 * Keeps tile counts across scene loads. totalTiles counts eligible tiles and currentTiles counts
 * flipped ones, and outside menu scenes it writes "current/total" to the TileCount label. On each
 * scene load it may show an ad, records the scene as last loaded and open, recounts the tiles and
 * destroys extra InMenu objects not marked original. ToggleSound flips the global volume between 0
 * and 1 and saves the choice.
 */
using UnityEngine;

public class IngameMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {

        
        tiles = GameObject.FindGameObjectsWithTag("Cube");
        CountTiles();
        // Both counts start at 1, so 8 eligible tiles give totalTiles 9 and 3 flipped tiles give
        // currentTiles 4.
        totalTiles = 1;
        for (int i = 0; i < tiles.Length; i++)
        { 
            if(!tiles[i].gameObject.GetComponent<Cube>().startCube && !tiles[i].gameObject.GetComponent<Cube>().blocker && !tiles[i].gameObject.GetComponent<Cube>().twister)
            {
                totalTiles++;
            }     
        }
        DontDestroyOnLoad(transform.gameObject);

	}

	void OnLevelWasLoaded()
	{
        int ran = Random.Range(0, 10);
        // Roughly a 30% chance, since Random.Range excludes 10 and only 7, 8 or 9 pass. It applies
        // only past scene 6, not when the same scene is reloaded, and not on the levelCount - 2
        // scene.
        if (ran >= 7 && Application.loadedLevel > 6 && Application.loadedLevel != PlayerPrefs.GetInt("LastLoaded") && Application.loadedLevel != Application.levelCount - 2)
        {
            AdBuddizBinding.ShowAd();
        }

        // Saved after the ad check, so restarting the same scene sees itself as the last one
        // loaded.
        PlayerPrefs.SetInt("LastLoaded", Application.loadedLevel);
		PlayerPrefs.SetString ("Level"+Application.loadedLevel.ToString(),"Open");
		PlayerPrefs.Save();
		
		if (Application.loadedLevel != Application.levelCount - 2 && Application.loadedLevel != Application.levelCount -1 )
		{
			
			mainMenu = false;
		}
		
		if (Application.loadedLevel != Application.levelCount -2)
		{
            isOriginal = true;
		}


         tiles = GameObject.FindGameObjectsWithTag("Cube");

        
       totalTiles = 1;
        for (int i = 0; i < tiles.Length; i++)
        {
            if (!tiles[i].gameObject.GetComponent<Cube>().startCube && !tiles[i].gameObject.GetComponent<Cube>().blocker && !tiles[i].gameObject.GetComponent<Cube>().twister)
            {
                totalTiles++;
            }
        }
       
        CountTiles();
		GameObject[] ingames;
		ingames = GameObject.FindGameObjectsWithTag("InMenu");
		for(int x = 0; x < ingames.Length; x++)
		{
            // Other instances are removed only once FirstLoad has been saved as "False".
            if (!ingames[x].gameObject.GetComponent<IngameMenu>().isOriginal && PlayerPrefs.GetString("FirstLoad") == "False")
			{
				Destroy(ingames[x]);
			}
		}

		// mainMenu is true in scene 0 and the last scene, where CountTiles leaves the label alone.
		if (Application.loadedLevel == 0 || Application.loadedLevel == Application.levelCount - 1)
		{
			
			
			mainMenu = true;
		}
	}
    public void CountTiles()
    {
        currentTiles = 1;
        for (int i = 0; i < tiles.Length; i++)
        {
            if (tiles[i].GetComponent<Cube>().flipped)
            {
                currentTiles++;
            }
        }
        tileCounter = GameObject.Find("TileCount");
        if (!mainMenu && tileCounter != null)
        {
            tileCounter.GetComponent<UILabel>().text = currentTiles + "/" + totalTiles;
        }
       
    }

    public void ToggleSound()
    {
        // A volume that is not exactly 0 or 1 is left unchanged.
        if (AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetString("Sound", "Off");
        }
        else if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetString("Sound", "On");
        }
    }
	
    public string levelName;
    public bool isOriginal;
    private GameObject[] tiles;
    public int totalTiles;
    public int currentTiles;
    public bool mainMenu = true;

    private GameObject tileCounter;

    private float levelFadeTime = 0.75f;
}
