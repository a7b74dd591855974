/*
 * Shows a tip panel, a texture with a label over it, at the top of the screen until showTime
 * seconds into the level. It fades out once the screen is touched or fadeTime passes. Update
 * advances the fade by lowering alpha, and OnGUI draws with that colour while hasShown is false.
 */
using UnityEngine;

public class Dialogue : MonoBehaviour {

    private Color alpha = Color.white;
    public float showTime = 10;
    public float fadeTime = 8.5f;
    private float fadeSpeed = 0.75f;
    private bool startFading = false;
    public Texture dialogue;
    public bool hasShown = false;

    public GUIStyle tipStyle;
    public string tip;
    public Texture check;

    private float lerpPosition;

    void Start ()
    {
        // Font size follows screen width: a 1080-pixel-wide screen gives 1080 / 27 = 40.
        tipStyle.fontSize = Screen.width / 27;
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.touches.Length > 0)
        {
            startFading = true;
        }
        if (startFading || Time.timeSinceLevelLoad > fadeTime)
        {

            Fade();
        }
        if (Time.timeSinceLevelLoad > showTime)
        {
            hasShown = true;
        }

	}

    void OnGUI()
    {

        // A lower depth draws on top of other OnGUI output.
        GUI.depth = -20;

        if (!hasShown)
        {
            

            GUI.color = alpha;
            GUI.DrawTexture(new Rect(Screen.width * 0.03f, 0, Screen.width * 0.84f, Screen.height * 0.2f), dialogue, ScaleMode.StretchToFill);
            
            GUI.Label(new Rect(Screen.width * 0.065f , Screen.height * 0.025f, Screen.width * 0.75f, Screen.height * 0.1f), tip, tipStyle);
            

      
        }
    }
    void Fade()
    {
        // With fadeSpeed 0.75 the alpha reaches zero 0.75 s after fading starts; lerpPosition
        // keeps growing, but Lerp clamps it at 1.
        lerpPosition += Time.deltaTime / fadeSpeed;

        alpha.a = Mathf.Lerp(1, 0.0f, lerpPosition);

    }
}
