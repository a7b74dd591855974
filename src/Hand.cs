/*
 * Plays a looping swipe hint on screen: a hand texture fades in at the start cube's screen
 * position, eases horizontally to the end cube's x while fading out, then waits waitTime before
 * the next run. Update steps a small state machine held in faded, running, lerpPosition and
 * waitStamp: FadeIn runs while faded is false, and its end sets running, so LerpHand runs next.
 * LerpHand's end stamps the wait, and the wait's end resets x and clears faded. Any touch cancels
 * the run and hides the hand. OnGUI draws only while no finger is down and firstPanel is active.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

    public Texture hand;
    public GameObject firstPanel;
    public bool running;
    public float runTime;
    public Rect position;
    float endPositionX;
    float startX;
    public float lerpPosition;
    public float waitTime;
    float waitStamp;
    /// <summary>
    /// faded starts true with alpha 0, so the first hint appears only after waitTime has passed.
    /// </summary>
    bool faded = true;
    Color handColor = new Color(1, 1, 1, 0);
	void Start () {
        GameObject[] cube = GameObject.FindGameObjectsWithTag("Cube");
        for(int i = 0; i < cube.Length; i++){
            if(cube[i].GetComponent<Cube>().startCube){
                // Shifted left by 3% of the width. y is flipped because WorldToScreenPoint
                // measures up from the bottom, while GUI rects measure down from the top.
                startX = (Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width);
                position.y = Screen.height - (Camera.main.WorldToScreenPoint(cube[i].transform.position).y);
            }
            if(cube[i].GetComponent<Cube>().endCube){
                endPositionX = (Camera.main.WorldToScreenPoint(cube[i].transform.position).x - 0.03f * Screen.width);
            }
        }
        position.width = Screen.width * 0.2f;
        position.height = Screen.height * 0.2f;
        waitStamp = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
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
            position.x = startX;
            faded = false;
        }
	}
    void OnGUI()
    {
        GUI.depth = -10;
        GUI.color = handColor;
        if (Input.touchCount == 0)
        {
            if (firstPanel.activeInHierarchy)
            {
                if (faded == false || running == true)
                {
                    GUI.DrawTexture(position, hand, ScaleMode.ScaleToFit);
                }
            }
        }
    }
    void FadeIn()
    {
        // Rises by 10/runTime per second, so the fade-in lasts runTime/10 seconds.
        lerpPosition += Time.deltaTime * 10 / runTime;
        handColor.a = Mathf.Lerp(handColor.a, 1, lerpPosition);
        if (lerpPosition >= 1)
        {
            faded = true;
            running = true;
            lerpPosition = 0;
        }
    }
    void LerpHand()
    {
        // Three speed phases. With runTime 1, the first 0.05 takes 0.1 s, the span up to 0.3 takes
        // 0.25 s, and the rest takes 0.1 s at seven times speed while alpha falls.
        if (lerpPosition < 0.05f)
        {
            lerpPosition += Time.deltaTime/(runTime*2);
        }
        if (lerpPosition <= 0.3f && lerpPosition >= 0.05f)
        {
            lerpPosition += Time.deltaTime / runTime;
        }
        if (lerpPosition > 0.3f)
        {
            lerpPosition += Time.deltaTime * 7 / runTime;
            handColor.a = Mathf.Lerp(1f, 0f, lerpPosition);
        }
        // Each frame moves x a smoothed fraction of the remaining distance to endPositionX.
        position.x = Mathf.Lerp(position.x, endPositionX, Mathf.SmoothStep(0, 1, lerpPosition));
        if (lerpPosition >= 1)
        {
            lerpPosition = 0;            
            handColor.a = 0;
            waitStamp = Time.time;
            running = false;
        }
    }
}
