/*
 * Picks the camera's orthographic size from the exact screen resolution at startup, using one
 * inspector-set value per group of resolutions. The 4:3 group also shifts the camera, hides the
 * object named "UI Root" and spawns the uiPad prefab in its place. A resolution not listed leaves
 * the camera's size as it was.
 */
using UnityEngine;

// Changes the resolution of the camera so the game looks good on every device.
public class CamScript : MonoBehaviour 
{
	public float sixteenTen;
	public float thousand;
	public float eightHoundred;
	public float fiftyFour;
	public float threeTwo;
	public float thirteen;
	public float SIII;
	public float thirteenOffsetY;
	public float thirteenOffsetX;
	public GameObject uiPad;
	
	// Use this for initialization
	void Start () 
	{
		print(Screen.width);
		print(Screen.height);
		
		// && binds tighter than ||, so each width and height is matched as a pair; for example
		// 1536x1152 matches here, but 1536x768 does not.
		if(Screen.width == 1024 && Screen.height == 768 || Screen.width == 1536 && Screen.height == 1152 || Screen.width == 2048 && Screen.height == 1536)
		{
			camera.orthographicSize = thirteen;
			// The offsets are added along world x and z, leaving y unchanged.
			transform.position += new Vector3(thirteenOffsetX, 0, thirteenOffsetY);
			GameObject.Find("UI Root").SetActive(false);
			Instantiate(uiPad, new Vector3(20f, 0f, 0f), transform.rotation);
		}else if(Screen.width == 1024 && Screen.height == 600){
			camera.orthographicSize = thousand;
		}else if(Screen.width == 1280 && Screen.height == 800 || Screen.width == 1920 && Screen.height == 1200 || Screen.width == 2560 && Screen.height == 1600)
		{
			camera.orthographicSize = sixteenTen;
		}else if(Screen.width == 800 && Screen.height == 480 || Screen.width == 1184 && Screen.height == 720 || Screen.width == 1280 && Screen.height == 768 || Screen.width == 1920 && Screen.height == 1152 || Screen.width == 2560 && Screen.height == 1536)
		{
			camera.orthographicSize = eightHoundred;
		}else if(Screen.width == 854 && Screen.height == 480)
		{
			camera.orthographicSize = fiftyFour;
		}else if(Screen.width == 480 && Screen.height == 320 || Screen.width == 960 && Screen.height == 640)
		{
			camera.orthographicSize = threeTwo;
		}else if(Screen.width == 1280 && Screen.height == 720 || Screen.width == 1920 && Screen.height == 1080 || Screen.width == 1136 && Screen.height == 640)
		{
			camera.orthographicSize = SIII;
		}
		
	}
}
