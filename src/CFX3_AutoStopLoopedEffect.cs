/*
 * Counts down effectDuration seconds from each enable, then stops the particle system with its
 * children and disables any CFX3_Demo_Translate on this object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    private float d = 0f;

    void OnEnable()
    {
        d = effectDuration;
    }

    void Update()
    {
        if (d > 0)
        {
            d -= Time.deltaTime;
            // Runs once per enable, because d stays at or below zero afterwards.
            if (d <= 0)
            {
                particleSystem.Stop(true);
				
				CFX3_Demo_Translate script = gameObject.GetComponent<CFX3_Demo_Translate>();
				if(script != null) {
					 script.enabled = false;
				}
            }
        }
    }
}
