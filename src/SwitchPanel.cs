using UnityEngine;

// An NGUI button script: hides one panel and shows another.
public class SwitchPanel : MonoBehaviour 
{
	public GameObject hidePanel;
	public GameObject showPanel;
	
	public void OnClick()
	{
		hidePanel.SetActive(false);
		showPanel.SetActive(true);
	}
}
