/*
 * Endlessly plays a random clip, waiting a random time drawn from TimeRange before each one.
 */
using System.Collections;
using UnityEngine;

public class RandomTimeSound : MonoBehaviour
{
    public AudioClip[] ClipsToPlay;
    public MinMaxFloat TimeRange;
    public float Volume;


    IEnumerator Start()
    {
        while(true)
        {
            yield return new WaitForSeconds(TimeRange.Random());
            // A volume of zero is treated as unset and plays at 1.
            Game.Sound.PlayClip(ClipsToPlay.GetRandomElement(), Volume != 0 ? Volume : 1f);
        }

    }
}
