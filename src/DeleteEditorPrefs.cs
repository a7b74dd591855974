using UnityEngine;

public class DeleteEditorPrefs : MonoBehaviour {

	// Use this for initialization
	void Start () {

        PlayerPrefs.DeleteAll();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
