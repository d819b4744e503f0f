/*
 * Plays, at the given point, the first particle system in the set that is not already playing; if
 * all are playing, the call does nothing.
 */
using UnityEngine;

public class EffectPool : MonoBehaviour
{
    public ParticleSystem[] effects;

    public static EffectPool effectPool;
    private void Start()
    {
        effectPool = this;
    }

    public void EffectsPool(Transform olusmaNoktasi)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (!effects[i].isPlaying)
            {
                effects[i].transform.position = olusmaNoktasi.position;
                effects[i].Play();
                break;
            }
        }
    }
}
