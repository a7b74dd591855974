/*
 * Counts down effectDuration seconds from each enable, then stops the particle system along with
 * its children and disables any CFX3_Demo_Translate on the same object so it stops moving.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    float duration;

    void OnEnable()
    {
        duration = effectDuration;
    }

    void Update()
    {
        // Once duration drops to zero or below, this block is skipped, so Stop runs only once per
        // enable.
        if (duration > 0)
        {
            duration -= Time.deltaTime;
            if (duration <= 0)
            {
                particleSystem.Stop(true);
                var translate = gameObject.GetComponent<CFX3_Demo_Translate>();
                if (translate != null) translate.enabled = false;
            }
        }
    }
}
