/*
 * After a level loads, sets introDone, calls SwitchPanel.OnClick, spawns starEffects at the world
 * origin and destroys every object tagged Cube.
 */
using UnityEngine;

public class DungeonMenuscript : MonoBehaviour
{

    public GameObject starEffects;
    public bool introDone;

    void OnLevelWasLoaded()
    {
        introDone = true;

        GetComponent<SwitchPanel>().OnClick();

        Instantiate(starEffects, Vector3.zero, transform.rotation);

        GameObject[] allCloned = GameObject.FindGameObjectsWithTag("Cube");

        for (int i = 0; i < allCloned.Length; i++)
        {
            Destroy(allCloned[i].gameObject);
        }
    }
}
