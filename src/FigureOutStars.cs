/*
 * Shows the saved star rating for the level set in the inspector. It reads the "Level<n>Star"
 * preference and switches the attached sprite and its size for one, two or three stars.
 */
using UnityEngine;

public class FigureOutStars : MonoBehaviour {

    public int level;
    private string stars;
    private bool hasStars = false;

    void Start()
    {
        if (PlayerPrefs.HasKey("Level" + level.ToString() + "Star"))
        {
            hasStars = true;
        }
         stars ="Level" + level.ToString() + "Star";
         ChangeSprite();

    }
    public void ChangeSprite()
    {
       
        
        // A level with no saved key gets a fully transparent sprite. A saved value outside 1 to 3
        // leaves the sprite as it is.
        if (!hasStars)
        {
            GetComponent<UISprite>().alpha = 0;
        }
        else if (PlayerPrefs.GetInt(stars) == 1)
        {
            GetComponent<UISprite>().spriteName = "Star";
            GetComponent<UISprite>().SetDimensions(70, 66);
        }
        else if (PlayerPrefs.GetInt(stars) == 2)
        {
            GetComponent<UISprite>().spriteName = "TwoStar";
            GetComponent<UISprite>().SetDimensions(120, 66);
        }
        else if (PlayerPrefs.GetInt(stars) == 3)
        {
            GetComponent<UISprite>().spriteName = "ThreeStar";
            GetComponent<UISprite>().SetDimensions(146, 75);
        }
    }

	
}
