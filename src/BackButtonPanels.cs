using UnityEngine;

// Handles the behaviour when the back button is pressed (the Esc key on Android or the keyboard), between different scenes.
public class BackButtonPanels : MonoBehaviour 
{
	public GameObject panel1;
	public GameObject panel2;
	public GameObject panel3;
	public GameObject panel4;
	public GameObject panel5;
	public GameObject panel6;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape)) CheckBack();
	}
	
	
	/// <summary>
	/// Only the first active panel, checked in order 1 to 6, is handled per key press.
	/// </summary>
	void CheckBack()
	{
		if(panel1 != null && panel1.activeInHierarchy)
		{
			// On scene levelCount - 2, back from panel1 quits; from any other scene it fades to
			// that scene.
			if(Application.loadedLevel == Application.levelCount - 2)
			{
				Application.Quit();
			}else{
				AutoFade.LoadLevel(Application.levelCount - 2, 0.5f, 0.5f, Color.black);
			}
		}else if(panel2.activeInHierarchy)
		{
			// Panel2 returns to panel1 and reshows the tiles only on that same scene.
			if(Application.loadedLevel == Application.levelCount - 2)
			{
				panel2.SetActive(false);
				panel1.SetActive(true);
				GetComponent<ShowTiles>().Show();
			}else{
				AutoFade.LoadLevel(Application.levelCount - 2, 0.5f, 0.5f, Color.black);
			}
		}else if(panel3.activeInHierarchy)
		{
			// Panels 3 to 6 all step back to panel2.
			panel3.SetActive(false);
			panel2.SetActive(true);
		}else if(panel4.activeInHierarchy)
		{
			panel4.SetActive(false);
			panel2.SetActive(true);
		}else if(panel5.activeInHierarchy)
		{
			panel5.SetActive(false);
			panel2.SetActive(true);
		}else if(panel6.activeInHierarchy)
		{
			panel6.SetActive(false);
			panel2.SetActive(true);
		}
	}
}
