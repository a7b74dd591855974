/*
 * On the first LateUpdate only, hides panelsIfNo when no player name is saved and panelsIfYes when
 * one is, leaving the other group active.
 */
using UnityEngine;

public class HidePanels : MonoBehaviour {


    /// <summary>
    /// Every slot in both arrays must be assigned, because every element of the chosen array gets
    /// SetActive called on it.
    /// </summary>
    public GameObject[] panelsIfNo = new GameObject[5], panelsIfYes = new GameObject[5];
    private bool hasntrun = true;

    void LateUpdate()
    {
        if (hasntrun == true)
        {
            if (!PlayerPrefs.HasKey("PlayerName"))
            {
                for (int i = 0; i < panelsIfNo.Length; i++)
                {
                    panelsIfNo[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < panelsIfYes.Length; i++)
                {
                    panelsIfYes[i].SetActive(false);
                }
            }
            hasntrun = false;
        }
    }
}
