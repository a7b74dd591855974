using UnityEngine;

// Destroys the Game Object this script is attached to, when it's time.
public class DestroyEffect : MonoBehaviour 
{
	float creationTime;
	
	// Use this for initialization
	void Start () 
	{
		creationTime = Time.time;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Counts scaled time from Start, so a timeScale of 0 halts removal.
		if(Time.time > creationTime + 3)
		{
			Destroy(gameObject);
		}
	}
}
