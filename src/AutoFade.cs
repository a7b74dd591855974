using UnityEngine;
using System.Collections;

// Fades the screen out to a colour, loads a level, fades back in, then removes itself. It survives the load.
public class AutoFade : MonoBehaviour 
{
	static AutoFade fading;
	
	Color color;
	float alpha;
	
	// A call while a fade is under way does nothing.
	public static void LoadLevel(int level, float fadeOutTime, float fadeInTime, Color color)
	{
		if(fading != null) return;
		fading = new GameObject("AutoFade").AddComponent<AutoFade>();
		DontDestroyOnLoad(fading.gameObject);
		fading.color = color;
		fading.StartCoroutine(fading.Fade(level, fadeOutTime, fadeInTime));
	}
	
	IEnumerator Fade(int level, float fadeOutTime, float fadeInTime)
	{
		for(float t = 0; t < fadeOutTime; t += Time.deltaTime)
		{
			alpha = t / fadeOutTime;
			yield return null;
		}
		alpha = 1;
		Application.LoadLevel(level);
		yield return null;
		for(float t = 0; t < fadeInTime; t += Time.deltaTime)
		{
			alpha = 1 - t / fadeInTime;
			yield return null;
		}
		Destroy(gameObject);
	}
	
	void OnGUI()
	{
		GUI.depth = -1000;
		GUI.color = new Color(color.r, color.g, color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture, ScaleMode.StretchToFill);
	}
}
