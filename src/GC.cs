/*
 * Runs each level. Update turns a touch or a held mouse button into Cube.Clicked calls through a
 * camera raycast; on release it clears every cube's swiped flag and restores twister sprites. When
 * levelComplete is set, Update spawns the end star, awards and saves stars, plays the win clip and
 * starts a 2.5 second timer, then fades to the next scene or the last one. The scene at index
 * levelCount - 2 skips the move counter and the award, and its cubes are destroyed on completion.
 * Star totals are posted with an MD5 hash to a score URL.
 */
using UnityEngine;
using System.Collections;

public class GC : MonoBehaviour {

    /// <summary>
    /// Refilled by a tag search on each release or completion, so cubes that exist at that moment
    /// are all included.
    /// </summary>
    private GameObject[] cubes;
    public GameObject endStar;

    /// <summary>
    /// When set, completing a level jumps to the last scene instead of the next one.
    /// </summary>
    public bool stoplevel = false;

    public int position;
    public int targetPosition;
    public int eraseSum;

    /// <summary>
    /// Both rects are built from the screen size when the object is created. textRect starts as a
    /// zero-size point near the centre and grows toward targetText.
    /// </summary>
    private Rect textRect = new Rect(Screen.width/2.3f, Screen.height/2, 0, 0);
    private Rect targetText = new Rect(Screen.width * 0.14f, Screen.height * 0.35f, Screen.width * 0.6f, Screen.height * 0.3f);

    public int cubesChecked;
    private float lerpPosition;
    private float levelFadeTime = 0.75f;
    private bool showStar = false;
    public Texture nice, great, perfect;
    public float textTime;

    /// <summary>
    /// Each award sets exactly one of these, chosen by moves against twoStar and threeStar. OnGUI
    /// checks them in this order to pick the texture.
    /// </summary>
    private bool awardedOne = false;
    private bool awardedTwo = false;
    private bool awardedThree = false;

    private int totalstars;

    /// <summary>
    /// Set once in Start. On any other platform neither flag is set and Update reads no clicks or
    /// touches.
    /// </summary>
    private bool onPc;
    private bool onAndroid;

    /// <summary>
    /// Move limits: threeStar moves or fewer earn three stars, twoStar or fewer earn two, and more
    /// earn one.
    /// </summary>
    public int twoStar, threeStar;

    public int moves;

    /// <summary>
    /// Update handles this in a single frame and then clears it.
    /// </summary>
    public bool levelComplete;

    public float completionTime;
    public bool startedCompletion;

    public AudioClip win;

    private bool showingText;

    private GameObject moveCounter;

    private string secretKey = "YOUR_SCORE_SECRET_KEY";
    public string addScoreURL = "http://scores.example/addscore.php?";
    public string highscoreURL = "http://scores.example/display.php?";
    public string topscoresURL = "http://scores.example/topscores.php";
	
    void Start () {

        // Skipped on the levelCount - 2 scene, where UpdateMovecounter also does nothing.
        if (Application.loadedLevel != (Application.levelCount - 2))
        {
            moveCounter = GameObject.Find("MoveCount");
        }
        // iPhone is grouped with Android, so onAndroid covers both touch platforms.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
        {
            onAndroid = true;
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor ||  Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            onPc = true;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
      
        if (onAndroid)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                {
                    // Input is ignored once the completion timer has started.
                    if (!startedCompletion)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;

                        if (Physics.Raycast(ray, out hit))
                        {
                            hit.collider.gameObject.GetComponent<Cube>().Clicked();
                        }
                    }
                   
                }
                // Lifting the finger ends a swipe: every cube can be swiped again and each twister
                // gets its twisty sprite back.
                if (touch.phase == TouchPhase.Ended)
                {

                    cubes = GameObject.FindGameObjectsWithTag("Cube");
                    for (int i = 0; i < cubes.Length; i++)
                    {
                        cubes[i].GetComponent<Cube>().swiped = false;

                        if (cubes[i].GetComponent<Cube>().twister)
                        {
                            cubes[i].GetComponent<SpriteRenderer>().sprite = cubes[i].GetComponent<Cube>().twisty;
                        }

                    }
                }



            }
        }
        else if (onPc)
        {
            // Holding the button raycasts every frame, so dragging across cubes clicks each cube
            // passed over.
            if (Input.GetKey(KeyCode.Mouse0) && !startedCompletion)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    hit.collider.gameObject.GetComponent<Cube>().Clicked();
                }
            }
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {

                cubes = GameObject.FindGameObjectsWithTag("Cube");
                for (int i = 0; i < cubes.Length; i++)
                {
                    cubes[i].GetComponent<Cube>().swiped = false;

                    if (cubes[i].GetComponent<Cube>().twister)
                    {
                        cubes[i].GetComponent<SpriteRenderer>().sprite = cubes[i].GetComponent<Cube>().twisty;
                    }

                }
            }
        }
        // Completing at Time.time 10 loads the new scene on the first frame after 12.5.
        if (startedCompletion && (Time.time > completionTime + 2.5f))
        {


            if (Application.loadedLevel != (Application.levelCount - 2))
            {
                if (stoplevel)
                {
                    AutoFade.LoadLevel(Application.levelCount - 1, levelFadeTime, levelFadeTime, Color.black);


                }
                else
                {
                    AutoFade.LoadLevel(Application.loadedLevel + 1, levelFadeTime, levelFadeTime, Color.black);
                }
            }
            else
            {
                // On the levelCount - 2 scene the cubes are destroyed and startedCompletion is
                // cleared, so this branch does not run again during the fade.
                AutoFade.LoadLevel(Application.levelCount - 1, 0.5f, 0.5f, Color.black);

                cubes = GameObject.FindGameObjectsWithTag("Cube");
                for (int i = 0; i < cubes.Length; i++)
                {
                    Destroy(cubes[i].gameObject);
                }
                startedCompletion = false;
            }

        }

        if (showingText)
        {
            DisplayAward();
        }


        // Checked after the timer block, so a timer started this frame still waits the full 2.5 s.
        if (levelComplete)
        {
            Instantiate(endStar, new Vector3(0, 1, 0), transform.rotation);
            if (Application.loadedLevel != (Application.levelCount - 2))
            {
                AwardStar();
            }

            audio.clip = win;
            audio.Play();

            completionTime = Time.time;
            startedCompletion = true;

            // Cleared so the star spawn, award and sound happen only once.
            levelComplete = false;
            showingText = true;
        }


        // R reloads the current scene, restarting the level.
        if (Input.GetKeyDown(KeyCode.R))
        {
            AutoFade.LoadLevel(Application.loadedLevel, levelFadeTime, levelFadeTime, Color.black);
        }

  
    }
    public void TickUp()
    {
        // TickUp advances only position, while TickDown moves both position and targetPosition
        // back.
        position++;
    }
    public void TickDown()
    {
        position--;
        targetPosition--;
    }

    public void DisplayAward()
    {
        // lerpPosition grows by deltaTime / textTime each frame. Because textRect lerps from its
        // current value, it closes a growing share of the remaining gap and reaches targetText
        // once lerpPosition hits 1. With textTime 0.5 at 60 fps, that takes 30 frames.
        lerpPosition += Time.deltaTime / textTime;
        textRect.x = Mathf.Lerp(textRect.x, targetText.x, lerpPosition);
        textRect.y = Mathf.Lerp(textRect.y, targetText.y, lerpPosition);
        textRect.width = Mathf.Lerp(textRect.width, targetText.width, lerpPosition);
        textRect.height = Mathf.Lerp(textRect.height, targetText.height, lerpPosition);



        if (lerpPosition >= 1)
        {

            showStar = true;
        }
    }
    void OnGUI()
    {

        if (showingText == true)
        {
            if (Application.loadedLevel != (Application.levelCount - 2))
            {
                if (awardedOne)
                {
                    GUI.DrawTexture(textRect, nice, ScaleMode.ScaleToFit);
                }
                else if (awardedTwo)
                {
                    GUI.DrawTexture(textRect, great, ScaleMode.ScaleToFit);
                }
                else if (awardedThree)
                {
                    GUI.DrawTexture(textRect, perfect, ScaleMode.ScaleToFit);
                }
            }
            
            
        }

    }

    void AwardStar()
    {
        // GetInt returns 0 for a level with no saved key, so the first completion always saves a
        // rating.
        int savedStars = PlayerPrefs.GetInt("Level" + Application.loadedLevel.ToString() + "Star");
        // With twoStar 12 and threeStar 8, 13 moves give one star, 10 give two and 8 give three. A
        // lower saved rating is raised; a higher one is kept.
        if (moves > twoStar)
        {
            if (savedStars < 1)
            {
                PlayerPrefs.SetInt("Level" + Application.loadedLevel.ToString() + "Star", 1);
             
                PlayerPrefs.Save();
            }
            awardedOne = true;
        }
        else if (moves <= twoStar && moves > threeStar)
        {
            if (savedStars < 2)
            {
                PlayerPrefs.SetInt("Level" + Application.loadedLevel.ToString() + "Star", 2);
             
                PlayerPrefs.Save();
            }
            awardedTwo = true;
        }
        else if (moves <= threeStar)
        {
            if (savedStars < 3)
            {
                PlayerPrefs.SetInt("Level" + Application.loadedLevel.ToString() + "Star", 3);
               
                PlayerPrefs.Save();
            }
            awardedThree = true;
        }
        // This sum runs on each award until it reaches 25. After that the saved "True" stops
        // further checks, so the mission binding is called once.
        if (PlayerPrefs.GetString("CompletedMission") != "True")
        {
            for (int i = 0; i < Application.levelCount - 3; i++)
            {
                totalstars += PlayerPrefs.GetInt("Level" + i.ToString() + "Star");
            }
            print(totalstars.ToString() + "Stars");
            if (totalstars >= 25)
            {
                PlayerPrefs.SetString("CompletedMission", "True");
                GiftizBinding.missionComplete();
            }
        }
		totalstars = 0;
		// Recomputed from zero over scenes 1 to levelCount - 4 and saved as TotalStars before it
		// is posted.
		for (int i = 1; i < Application.levelCount -3 ; i++)
		{
			totalstars+= PlayerPrefs.GetInt ("Level"+i.ToString()+"Star");
		}
		PlayerPrefs.SetInt("TotalStars", totalstars);
	
		// Runs as a coroutine so the web request does not hold up the frame.
		StartCoroutine(PostScores(PlayerPrefs.GetString("PlayerName"),totalstars));
    }
    public void UpdateMovecounter()
    {
        if (Application.loadedLevel != (Application.levelCount - 2))
        {
            // Writes the current move count to the label found in Start.
            moveCounter.GetComponent<UILabel>().text = moves.ToString();
        } 
    }
    IEnumerator PostScores(string name, int score)
    {
        // The hash is taken over the name, the score's decimal text and secretKey, joined with no
        // separator.
        string hash = Md5Sum(name + score + secretKey);

        // Only the name is URL-escaped, since the score is digits and the hash is hex.
        string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash;
        print(post_url);
        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
		print ("Posted score");
        // Yielding the WWW suspends the coroutine until the request finishes; an error is only
        // printed.
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            print("error");

        }

    }
    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";


        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each of the 16 MD5 bytes becomes two lowercase hex digits, so 10 gives "0a". The
            // result is 32 characters, and the final PadLeft changes nothing.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
