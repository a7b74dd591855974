/*
 * At start, shows the persistent IngameMenu's flipped and total tile counts as "current/total" on
 * the attached label.
 */
using UnityEngine;

public class GetTilesFromIGM : MonoBehaviour {

	// Use this for initialization
	void Start () {

        IngameMenu IGM = GameObject.Find("IngameMenu").GetComponent<IngameMenu>();
        GetComponent<UILabel>().text = IGM.currentTiles + "/" + IGM.totalTiles;
	}

}
