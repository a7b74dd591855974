/*
 * Runs a menu drawn with Unity's immediate-mode OnGUI that moves from a main screen to an about
 * page, a difficulty chooser and per-difficulty level grids. From a grid it loads the chosen level
 * through AutoFade. The bool fields main, about, diffSelect, fourThree, sixFour, sevenFive,
 * eightFive and nineSix together mark the current screen. Each transition clears one flag and sets
 * another, and both Escape in Update and the back button in OnGUI step one screen back, or quit
 * from main. Start seeds PlayerPrefs and font sizes. OnLevelWasLoaded sets introDone, which every
 * menu screen waits for. MakeGrid draws numbered level tiles with star badges read from
 * PlayerPrefs.
 */
using UnityEngine;

public class DungeonMenuscriptBackUp : MonoBehaviour
{
    public Texture black;
    public GUIStyle scrollViewStyle;
    public GUIStyle infoStyle;
    /// <summary>
    /// Scroll offset of the about page; touch drags in OnGUI write to it, and so does the value
    /// GUI.BeginScrollView returns each frame.
    /// </summary>
    public Vector2 scrollPosition = Vector2.zero;
    public GameObject starEffects;
    public Texture background;
    public AudioClip click;
    public Texture dummy;
    public GUIStyle dummyStyle;
    public GUIStyle levelNumberStyle;
    public GUIStyle selectStyle;

    public Texture foreground;

    /// <summary>
    /// Starts true, so the main screen is the first one shown once introDone becomes true.
    /// </summary>
    public bool main = true;
    public Texture difficulty;
    public Texture tile;
    public Texture tile2;
    public Texture tile3;
    public Texture tile4;
    public Texture aboutt;
    public Texture play;

    public Texture locked;
    public Texture chain;
    public Texture sound;
    public Texture noSound;
    public Texture back;
    public Texture beginner;
    public Texture easy;
    public Texture medium;
    public Texture hard;
    public Texture expert;

    public Texture oneStar;
    public Texture twoStar;
    public Texture threeStar;

    /// <summary>
    /// Seconds handed to AutoFade.LoadLevel for both the fade-out and the fade-in durations.
    /// </summary>
    private float levelFadeTime = 0.75f;

    /// <summary>
    /// OnGUI draws only the first set flag, in the order about, main, diffSelect, fourThree,
    /// sixFour, sevenFive, eightFive, nineSix. If two flags are set, only the earlier one is shown.
    /// </summary>
    public bool diffSelect;
    public bool fourThree;
    private bool sixFour;
    private bool sevenFive;
    private bool eightFive;    
    private bool nineSix;

    /// <summary>
    /// RollGrid refills all 50 slots with random values from 0 to 3 each time a difficulty is
    /// picked.
    /// </summary>
    private int[] diffList = new int[50];

    public Texture easyText;
    public Texture beginnerText;

    public bool about;
    /// <summary>
    /// Stays false until OnLevelWasLoaded runs. Until then OnGUI draws only the back button and the
    /// chain banner.
    /// </summary>
    public bool introDone;    
    void Start()
    {
        // Save data is seeded only when no "Level1" key exists. Every scene index from 0 to
        // levelCount - 1 then gets "Level<i>" set to "Open"; with 5 scenes, for example, that
        // writes Level0 to Level4.
        if (!PlayerPrefs.HasKey("Level1"))
        {
            for (int i = 0; i < (Application.levelCount); i++)
            {
                PlayerPrefs.SetString("Level" + i, "Open");
            }
        }
        // Every audio.Play() in this class plays this clip. The about button assigns the same clip
        // again before playing.
        audio.clip = click;
        // Font sizes follow screen width through integer division. On a 1080-pixel-wide screen the
        // select text is 98, the level numbers 60 and the info text 43 pixels.
        selectStyle.fontSize = Screen.width / 11;
        levelNumberStyle.fontSize = Screen.width / 18;
        infoStyle.fontSize = (Screen.width / 25);
    }
    void Update()
    {
        // Escape goes back one screen using the same branch order as the back button in OnGUI.
        // About is tested before main, so Escape on the about page returns to main instead of
        // quitting. A grid screen returns to difficulty select.
        if(Input.GetKeyDown(KeyCode.Escape)){
            if(about){
                about = false;
                main = true;
                print("Came from about");
            }
            else if(main){
                Application.Quit();
            }
            else if(diffSelect){
                    diffSelect = false;
                    main = true;
                    print("Came from diff");                
            }
            else if(fourThree){
                    fourThree = false;
                    diffSelect = true;
                    print("Came from 4x3");               
            }
            else if(sixFour){
                    sixFour = false;
                    diffSelect = true;
                    print("Came from 6x4");                
            }
            else if(sevenFive){
                    sevenFive = false;
                    diffSelect = true;
                    print("Came from 7x5");             
            }
            else if(eightFive){
                    eightFive = false;
                    diffSelect = true;
                    print("Came from 8x5");               
            }
            else if(nineSix){
                    nineSix = false;
                    diffSelect = true;
                    print("Came from 9x6");                
            }
        }
        // Logs the mouse position on each left click; no menu state changes here.
        if(Input.GetKeyDown(KeyCode.Mouse0)){
            print (Input.mousePosition);
        }
    }
    void OnGUI()
    {
        // On the about page a half-transparent black texture is stretched over the whole screen
        // first, so the text below sits on a dimmed backdrop.
        if (about)
        {
            GUI.color = new Color(1,1,1,0.5f);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),
                black, ScaleMode.StretchToFill);
            // GUI.color is reset so the textures drawn after this are not tinted half-transparent.
            GUI.color = Color.white;
        }
        // The back arrow is drawn on every screen, even before introDone. Both of its sides use
        // Screen.width, so a 1080-wide screen gives a 97.2-pixel square at 1% from the left and
        // 82% down.
        GUI.DrawTexture(new Rect(Screen.width * 0.01f, Screen.height * 0.82f, Screen.width * 0.09f, Screen.width * 0.09f),
        back, ScaleMode.ScaleToFit);

        // An invisible button with the dummy texture and dummyStyle sits over the same rect as the
        // drawn texture and makes it clickable. Every menu button in this class follows this
        // pattern.
        if(GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.82f, Screen.width * 0.09f, Screen.width * 0.09f),
                dummy, dummyStyle)){
                // The click plays before the state change, including just before Application.Quit
                // on the main screen.
                audio.Play ();
            if(about){
                about = false;
                main = true;
                print("Came from about");
            }
            else if(main){
                Application.Quit();
            }
            else if(diffSelect){
                    diffSelect = false;
                    main = true;
                    print("Came from diff");                
            }
            else if(fourThree){
                    fourThree = false;
                    diffSelect = true;
                    print("Came from 4x3");               
            }
            else if(sixFour){
                    sixFour = false;
                    diffSelect = true;
                    print("Came from 6x4");                
            }
            else if(sevenFive){
                    sevenFive = false;
                    diffSelect = true;
                    print("Came from 7x5");             
            }
            else if(eightFive){
                    eightFive = false;
                    diffSelect = true;
                    print("Came from 8x5");               
            }
            else if(nineSix){
                    nineSix = false;
                    diffSelect = true;
                    print("Came from 9x6");                
            }
        }
        // Every menu screen is gated here. Until introDone is set, the else branch draws only the
        // chain banner.
        if (introDone)
        {
            if (about)
            {
           
                // A touch drag adds the finger's vertical movement straight onto scrollPosition.
                // BeginScrollView then receives and returns the updated value, so the drag and the
                // GUI's own scrolling share one offset.
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);

                    if (touch.phase == TouchPhase.Moved)
                    {
                        scrollPosition.y += touch.deltaPosition.y;
                    }
                }
                
                // The visible area is 80% of the screen, while the content rect is three screens
                // tall. That leaves room to scroll through a label 2.5 screen heights tall.
                scrollPosition = GUI.BeginScrollView(new Rect(Screen.width * 0.1f,
                    Screen.height * 0.1f,
                   Screen.width * 0.8f,
                    Screen.height * 0.8f), scrollPosition, new Rect(Screen.width * 0.15f,
                    Screen.height * 0.1f,
                    Screen.width * 0.5f,
                    Screen.height * 3));
                // The label uses infoStyle, whose font size Start set to Screen.width / 25.
                GUI.Label(new Rect(Screen.width * 0.2f,
                                Screen.height * 0.15f,
                                Screen.width * 0.7f,
                                Screen.height * 2.5f), "Tiles is a relaxing and easy to learn puzzle game for all age groups, that will keep you entertained for hours! \nLean back and have fun with over 100 puzzles of varying difficulty, and more to come." +
                            "\n\n" +
                            "Instructions:" +
                            "\n\n" +
                            "Simply make your way from the start point(the sun) to the end point (the moon), while filling all tiles in the puzzle.  \nYou can either swipe horizontally and vertically, or press any tile in a horizontal or vertical line from the currently selected tile.\n" +
                            "To undo moves, just press the tiles again to go back! You can only undo in the exact path you came from,but as with filling tiles, you can undo as many moves at a time as you want to, as long as they are in a straight line.\n" +
                            "Using less moves to complete a puzzle will result in a better score. Can you get three stars on all the puzzles?  " +
                            "\n\n" +
                            "Already got three stars on all levels? Don't worry! Much more content is to be released, so stay tuned for updates!\nEnjoy! " +
                            "\n\n"+
                            "Got problems? Found a bug? Contact:\nhelp@puzzle.example\n" +
                            "Tiles v1.0", infoStyle);
                GUI.EndScrollView();


            }
            else if (main)
            {
                {
                    // Main screen: the chain banner fills the top 42%. Below it sit two buttons
                    // 23% of the width wide, Play at 21% and About at 54% across.
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height * 0.42f),
                        chain, ScaleMode.ScaleToFit);

                    GUI.DrawTexture(new Rect(Screen.width * 0.21f,
                        Screen.height * 0.5f,
                        Screen.width * 0.23f,
                        Screen.height * 0.4f),
                        play, ScaleMode.ScaleToFit);

                    if (GUI.Button(new Rect(Screen.width * 0.21f,
                        Screen.height * 0.5f,
                        Screen.width * 0.23f,
                        Screen.height * 0.4f),
                        dummy, dummyStyle))
                    {
                        // Play clears main and opens difficulty select.
                        diffSelect = true;
                        main = false;
                        audio.Play(); 
                    }
                    GUI.DrawTexture(new Rect(Screen.width * 0.54f,
                        Screen.height * 0.5f,
                        Screen.width * 0.23f,
                        Screen.height * 0.4f),
                        aboutt, ScaleMode.ScaleToFit);

                    if (GUI.Button(new Rect(Screen.width * 0.54f,
                        Screen.height * 0.5f,
                        Screen.width * 0.23f,
                        Screen.height * 0.4f),
                        dummy, dummyStyle))
                    {
                        // Clears main and opens the about page, which also turns on the dimming
                        // overlay at the top of OnGUI.
                        about = true; 
                        main = false;  
                        audio.clip = click;  
                        audio.Play ();
                    }
                }
            }
            else if (diffSelect)
            {
                // Difficulty screen: a title plus four choices in a 2x2 layout, with columns at
                // 10% and 53% of the width and rows at 18% and 40% of the height. Each choice
                // clears diffSelect, sets one grid flag, rerolls diffList and clicks.
                GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.025f,
                       Screen.width * 0.6f, Screen.height * 0.12f),
                       difficulty, ScaleMode.ScaleToFit);
                GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.18f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       beginner, ScaleMode.ScaleToFit);
                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.18f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       dummy, dummyStyle))
                {
                    diffSelect = false;
                    fourThree = true;
                    RollGrid();
                    audio.Play(); 
                }
                GUI.DrawTexture(new Rect(Screen.width * 0.53f, Screen.height * 0.18f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       easy, ScaleMode.ScaleToFit);
                if (GUI.Button(new Rect(Screen.width * 0.53f, Screen.height * 0.18f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       dummy, dummyStyle))
                {
                    diffSelect = false;
                    sixFour = true;
                    RollGrid();
                    audio.Play(); 
                }
                GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.4f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       medium, ScaleMode.ScaleToFit);
                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.4f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       dummy, dummyStyle))
                {
                    diffSelect = false;
                    sevenFive = true;
                    RollGrid();
                    audio.Play(); 
                }
                GUI.DrawTexture(new Rect(Screen.width * 0.53f, Screen.height * 0.4f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       hard, ScaleMode.ScaleToFit);
                if (GUI.Button(new Rect(Screen.width * 0.53f, Screen.height * 0.4f,
                       Screen.width * 0.4f, Screen.height * 0.2f),
                       dummy, dummyStyle))
                {
                    diffSelect = false;
                    eightFive = true;
                    RollGrid();
                    audio.Play(); 
                }
            }
            else if (fourThree)
            {
                // Each grid screen draws its title image, then passes MakeGrid the columns, rows,
                // origin, spacing, tile size and an inclusive range of level indices. Here 1 to 28
                // on a 7-wide grid fills four full rows, because 1 + 7*3 + 6 = 28, and leaves the
                // fifth row empty.
                GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.03f,
                       Screen.width * 0.6f, Screen.height * 0.12f),
                       beginnerText, ScaleMode.ScaleToFit);
                MakeGrid(7, 5, Screen.width * 0.11f, Screen.height * 0.16f,
                                Screen.width * 0.04f, Screen.width * 0.1f, Screen.width * 0.1f, 1, 28);
            }
            else if (sixFour)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.03f,
                       Screen.width * 0.6f, Screen.height * 0.12f),
                       easyText, ScaleMode.ScaleToFit);
                // Levels 29 to 56 also give 28 tiles in four full rows, since 29 + 7*3 + 6 = 56.
                MakeGrid(7, 5, Screen.width * 0.11f, Screen.height * 0.16f,
                                Screen.width * 0.04f, Screen.width * 0.1f, Screen.width * 0.1f, 29, 56);
            }
            else if (sevenFive)
            {
                GUI.DrawTexture(new Rect(0, Screen.height * 0.03f,
                       Screen.width, Screen.height * 0.16f),
                       medium, ScaleMode.ScaleToFit);
                // With startLevel and endLevel both 22, only cell (0,0) passes MakeGrid's check,
                // so one tile appears and it loads level 22.
                MakeGrid(6, 5, Screen.width * 0.11f, Screen.height * 0.2f,
                                Screen.width * 0.04f, Screen.width * 0.1f, Screen.width * 0.1f, 22, 22);
            }
            else if (eightFive)
            {
                GUI.DrawTexture(new Rect(0, Screen.height * 0.03f,
                       Screen.width, Screen.height * 0.16f),
                       hard, ScaleMode.ScaleToFit);
                // Start and end are both 23, so a single tile loading level 23 is drawn.
                MakeGrid(6, 5, Screen.width * 0.11f, Screen.height * 0.2f,
                                Screen.width * 0.04f, Screen.width * 0.1f, Screen.width * 0.1f, 23, 23);
            }
            else if (nineSix)
            {
                GUI.DrawTexture(new Rect(0, Screen.height * 0.03f,
                       Screen.width, Screen.height * 0.16f),
                       expert, ScaleMode.ScaleToFit);
                // Start and end are both 24, so a single tile loading level 24 is drawn.
                MakeGrid(6, 5, Screen.width * 0.11f, Screen.height * 0.2f,
                                Screen.width * 0.04f, Screen.width * 0.1f, Screen.width * 0.1f, 24, 24);
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height * 0.42f),
                        chain, ScaleMode.ScaleToFit);
        }
    }

    /// <summary>
    /// Row i and column j map to level index startLevel + gridLength*i + j. The step between cells
    /// is (size + spacing) * 0.8. With a 1000-pixel width, tile size 100 and spacing 40, columns
    /// start at 110 + 112*j, and rows also step 112 from 16% of the screen height.
    /// </summary>
    void MakeGrid(int gridLength, int gridHeight, float xpos, float ypos, float spacing, float width, float height, int startLevel, int endLevel)
    {
        for (int i = 0; i < gridHeight; i++)
        {
            for (int j = 0; j < gridLength; j++)
            {
                // The end is inclusive and cells are visited row by row, so once the index passes
                // endLevel every later cell in the grid is skipped.
                if (startLevel + gridLength * (i) + j <= endLevel)
                {
                    GUI.DrawTexture(new Rect(xpos + j * (width + spacing) * 0.8f,
                                                        ypos + i * (height + spacing) * 0.8f,
                                                        width,
                                                        height),
                                            tile, ScaleMode.ScaleToFit);
                    if (GUI.Button(new Rect(xpos + j * (width + spacing) * 0.8f,
                                                        ypos + i * (height + spacing) * 0.8f,
                                                        width,
                                                        height),
                                            dummy, dummyStyle))
                    {
                        audio.Play();
                        // The computed index is passed to AutoFade.LoadLevel as the level to load,
                        // with levelFadeTime for both fades and black as the fade color.
                        AutoFade.LoadLevel((startLevel + gridLength * (i) + j), levelFadeTime, levelFadeTime, Color.black);
                    }
                    // The number shown counts from 1 within this grid and is not the level index.
                    // On the sixFour grid, the first tile shows 1 but loads level 29.
                    GUI.Label(new Rect(xpos + j * (width + spacing) * 0.8f,
                                                        ypos + i * (height + spacing) * 0.8f,
                                                        width,
                                                        height),
                                            (((gridLength) * (i) + j + 1) + ""), levelNumberStyle);
                    // Reads the star count under "Level<n>Star", where n is the level index.
                    // GetInt returns 0 for a missing key, so unplayed levels get no badge, and any
                    // value outside 1 to 3 draws nothing.
                    int numStars = PlayerPrefs.GetInt("Level" + (startLevel + (gridLength * i + j)) + "Star");
                    if (numStars == 1)
                    {
                        // Each badge has its own offset and scale inside the tile. With a tile
                        // size of 100, one star sits 28.6 right and 62.5 down at about 47.6
                        // square.
                        GUI.DrawTexture(new Rect((width / 3.5f) + xpos + j * (width + spacing) * 0.8f,
                                                        (height / 1.6f) + ypos + i * (height + spacing) * 0.8f,
                                                        width / 2.1f,
                                                        height / 2.1f),
                                            oneStar, ScaleMode.ScaleToFit);
                    }
                    if (numStars == 2)
                    {
                        // Two stars shift 14.3 right and 50 down at about 76.9 square for a tile
                        // size of 100.
                        GUI.DrawTexture(new Rect((width / 7.0f) + xpos + j * (width + spacing) * 0.8f,
                                                        (height / 2.0f) + ypos + i * (height + spacing) * 0.8f,
                                                        width / 1.3f,
                                                        height / 1.3f),
                                            twoStar, ScaleMode.ScaleToFit);
                    }
                    if (numStars == 3)
                    {
                        // Three stars use the full tile size, shifted down by height / 2.5.
                        GUI.DrawTexture(new Rect(xpos + j * (width + spacing) * 0.8f,
                                                        (height / 2.5f) + ypos + i * (height + spacing) * 0.8f,
                                                        width,
                                                        height),
                                            threeStar, ScaleMode.ScaleToFit);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The integer overload of Random.Range excludes its upper bound, so each slot gets 0, 1, 2 or
    /// 3.
    /// </summary>
    void RollGrid()
    {
        for (int i = 0; i < diffList.Length; i++)
        {
            diffList[i] = Random.Range(0, 4);
        }
    }
    /// <summary>
    /// Unity calls this after a scene load. Setting introDone reveals the menu screens. The star
    /// effect is spawned at the origin with this object's rotation, and every object tagged Cube
    /// present at that moment is destroyed.
    /// </summary>
    void OnLevelWasLoaded()
    {
        introDone = true;
        Instantiate(starEffects, Vector3.zero, transform.rotation);
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
        for (int i = 0; i < cubes.Length; i++)
        {
            Destroy(cubes[i].gameObject);
        }
    }
}
