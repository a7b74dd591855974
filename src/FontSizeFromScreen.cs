/*
 * Sets the label's font size to screen width divided by size, so 1080 / 30 gives 36.
 */
using UnityEngine;

public class FontSizeFromScreen : MonoBehaviour {

    public float size;
	void Start () {

        GetComponent<UILabel>().fontSize = (int)(Screen.width / size);
	}
	

}
