/*
 * Sets the attached label to a pack title plus the level's number within that pack, splitting
 * scene indices into four packs of 30.
 */
using UnityEngine;

public class FigureLevelName : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Scene 0 and any index above 120 leave the label unchanged.
        if (Application.loadedLevel > 0 && Application.loadedLevel <= 30)
        {
            GetComponent<UILabel>().text = "Getting Started - " + Application.loadedLevel.ToString();
        }
        else if (Application.loadedLevel >= 31 && Application.loadedLevel <= 60)
        {
            // Scene 31 shows as 1 of this pack, and scene 45 as 15.
            GetComponent<UILabel>().text = "Level Up! - " + (Application.loadedLevel - 30).ToString();
        }
        else if (Application.loadedLevel >= 61 && Application.loadedLevel <= 90)
        {
            GetComponent<UILabel>().text = "Spinning! - " + (Application.loadedLevel - 60).ToString();
        }
        else if (Application.loadedLevel >= 91 && Application.loadedLevel <= 120)
        {
            GetComponent<UILabel>().text = "Patterns - " + (Application.loadedLevel - 90).ToString();
        }
	
	}
}
