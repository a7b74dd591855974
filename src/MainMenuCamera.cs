using UnityEngine;

public class MainMenuCamera : MonoBehaviour {
    public float thirteen;
    // Use this for initialization
	void Start () {
        //If resolution is 4 to 3 make sure the camera is setup accordingly

        if (Screen.width == 1024 && Screen.height == 768 || Screen.width == 1536 && Screen.height == 1152 || Screen.width == 2048 && Screen.height == 1536)  //1024/768 == 1.33 ,, 1280/720 == 1.77
        {
            camera.orthographicSize = thirteen;
        }
	}

}
