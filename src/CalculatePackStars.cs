using UnityEngine;

// Calculates how many stars in one pack the player got.
public class CalculatePackStars : MonoBehaviour 
{
	public int totalStars;
	public int startLevel;
	public int endLevel;
	
	int stars;
	
	// Use this for initialization
	void Start () 
	{
		// endLevel is inclusive; a missing Level{i}Star key adds 0.
		for(int i = startLevel; i < endLevel + 1; i++)
		{
			stars += PlayerPrefs.GetInt("Level" + i.ToString() + "Star");
		}
		GetComponent<UILabel>().text = stars.ToString() + "/" + totalStars;
	}
}
