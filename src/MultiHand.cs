/*
 * Plays a looping swipe hint like Hand, but the hand moves in both x and y from the start cube
 * through five stop points, read from the cubes flagged cubeStopOne to cubeStopFive. Update steps
 * the same state machine: the wait, then FadeIn, then LerpHand. Each LerpHand leg eases toward
 * destination. When lerpPosition reaches 1, the first unset reached flag is set and destination
 * moves to the next stop. After the fifth leg the flags clear, running stops and the wait
 * restarts. Only the last leg fades the hand out. OnGUI draws at GUI.depth 20 whenever no finger
 * is down.
 */
using UnityEngine;

public class MultiHand : MonoBehaviour {

    public Texture hand;
    public bool running;
    public float runTime;
    public float fadeTime;
    public Rect position;
    /// <summary>
    /// These flags record finished legs. reachedOne is set when the hand arrives at stopOne,
    /// reachedTwo at stopTwo, and so on, and they decide the next destination in LerpHand.
    /// </summary>
    bool reachedOne;
    bool reachedTwo;
    bool reachedThree;
    bool reachedFour;
    bool reachedFive;
    Vector2 stopTwo;
    Vector2 stopThree;
    Vector2 stopFour;
    Vector2 stopFive;
    Vector2 stopOne;
    Vector2 destination;
    float startX;
    float startY;
    public float lerpPosition;
    public float waitTime;
    float waitStamp;
    bool faded = true;
    /// <summary>
    /// Alpha 0 with faded true means the first run waits waitTime before the fade-in.
    /// </summary>
    Color handColor = new Color(1, 1, 1, 0);
	void Start () {
        GameObject[] cube = GameObject.FindGameObjectsWithTag("Cube");
        for (int i = 0; i < cube.Length; i++)
        {
            if (cube[i].GetComponent<Cube>().startCube)
            {
                startX = Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width;
                // y is flipped from WorldToScreenPoint's bottom-up axis to the GUI's top-down
                // axis; every stop below is converted the same way.
                startY = Screen.height - (Camera.main.WorldToScreenPoint(cube[i].transform.position).y);
            }
            if (cube[i].GetComponent<Cube>().cubeStopOne)
            {
                stopOne.x = Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width;
                stopOne.y = Screen.height - (Camera.main.WorldToScreenPoint(cube[i].transform.position).y);
            }
            if (cube[i].GetComponent<Cube>().cubeStopTwo)
            {
                stopTwo.x = Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width;
                stopTwo.y = Screen.height - (Camera.main.WorldToScreenPoint(cube[i].transform.position).y);
            }
            if (cube[i].GetComponent<Cube>().cubeStopThree)
            {
                stopThree.x = Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width;
                stopThree.y = Screen.height - (Camera.main.WorldToScreenPoint(cube[i].transform.position).y);
            }
            if (cube[i].GetComponent<Cube>().cubeStopFour)
            {
                stopFour.x = Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width;
                stopFour.y = Screen.height - (Camera.main.WorldToScreenPoint(cube[i].transform.position).y);
            }
            if (cube[i].GetComponent<Cube>().cubeStopFive)
            {
                stopFive.x = Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width;
                stopFive.y = Screen.height - (Camera.main.WorldToScreenPoint(cube[i].transform.position).y);
            }
        }
        // The first leg aims at stopOne; Update restores this aim before each new run.
        destination.x = stopOne.x;
        destination.y = stopOne.y;
        position.width = Screen.width * 0.2f;
        position.height = Screen.height * 0.2f;
        waitStamp = Time.time;
	}

	// Update is called once per frame
	void Update () {
        // A touch hides the hand, stops the run and restarts the wait timer.
        if (Input.touches.Length > 0)
        {
            running = false;
            faded = true;
            handColor.a = 0;
            waitStamp = Time.time;
            lerpPosition = 0;
        }
        if (running)
            LerpHand();
        if (faded == false)
        {
            FadeIn();
        }
        else if (!running && faded && (waitStamp + waitTime) < Time.time)
        {
            // Once waitTime has passed, the hand goes back to the start cube and aims at stopOne.
            // Clearing faded starts FadeIn on the next Update.
            handColor.a = 0;
            position.x = startX;
            position.y = startY;
            destination.x = stopOne.x;
            destination.y = stopOne.y;
            faded = false;
        }
	}
    void OnGUI()
    {
        GUI.depth = 20;
        GUI.color = handColor;
        if (Input.touchCount == 0)
        {
            if (faded == false || running == true)
            GUI.DrawTexture(position, hand, ScaleMode.ScaleToFit);
        }
    }
    void FadeIn()
    {
        // This fade is timed by fadeTime instead of runTime, so it lasts fadeTime/10 seconds; a
        // fadeTime of 2 gives 0.2 s. Alpha equals lerpPosition, clamped by Mathf.Lerp.
        lerpPosition += Time.deltaTime * 10 / fadeTime;
        handColor.a = Mathf.Lerp(0, 1, lerpPosition);
        if (lerpPosition >= 1)
        {
            faded = true;
            running = true;
            lerpPosition = 0;
        }
    }
    void LerpHand()
    {
        // Same three speed phases as Hand: half speed below 0.05, normal speed up to 0.3, then
        // seven times speed.
        if (lerpPosition < 0.05f)
        {
            lerpPosition += Time.deltaTime / (runTime * 2);
        }
        if (lerpPosition <= 0.3f && lerpPosition >= 0.05f)
        {
            lerpPosition += Time.deltaTime / runTime;
        }
        if (lerpPosition > 0.3f)
        {
            // reachedFour is set only when the fourth leg ends, so the alpha fade runs only on the
            // final leg toward stopFive.
            if (reachedFour)
            {
                handColor.a = Mathf.Lerp(1f, 0.0f, lerpPosition);
            }
            lerpPosition += Time.deltaTime * 7 / runTime;
        }
        // Both axes move a smoothed fraction of the remaining distance each frame.
        position.x = Mathf.Lerp(position.x, destination.x, Mathf.SmoothStep(0, 1, lerpPosition));
        position.y = Mathf.Lerp(position.y, destination.y, Mathf.SmoothStep(0, 1, lerpPosition));
        // A finished leg restarts lerpPosition. The chain below either picks the next stop or,
        // after the fifth leg, clears every flag and starts the wait for the next run.
        if (lerpPosition >= 1)
        {
            lerpPosition = 0;
            if(!reachedOne){
                reachedOne = true;
                destination.x = stopTwo.x;
                destination.y = stopTwo.y;
            }
            else if(!reachedTwo){
                reachedTwo = true;
                destination.x = stopThree.x;
                destination.y = stopThree.y;
            }
            else if(!reachedThree){
                reachedThree = true;
                destination.x = stopFour.x;
                destination.y = stopFour.y;
            }
           else if(!reachedFour){
                reachedFour = true;
                destination.x = stopFive.x;
                destination.y = stopFive.y;
            }
            else if(!reachedFive){
               lerpPosition = 0;
                reachedOne = false;
                reachedTwo = false;
                reachedThree = false;
                reachedFour = false;
                reachedFive = false;
               running = false;
               waitStamp = Time.time;
            }
            }
    }
}
