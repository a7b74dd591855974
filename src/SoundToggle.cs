/*
 * Ignores the first click, then toggles sound through the IngameMenu object on every later click.
 */
using UnityEngine;

public class SoundToggle : MonoBehaviour {

	private bool forgiven = false;

	void Start () {
	
	}

	public void OnClicked(){
		print ("Ran sound");
		if (!forgiven) {
			forgiven=true;
			print ("was forgiven");
		} else {
			// Finds the object by name on each click, so a scene without "IngameMenu" fails here.
			GameObject.Find("IngameMenu").GetComponent<IngameMenu>().ToggleSound();
			print ("Actually fucked your sound");
		}
	}
}
