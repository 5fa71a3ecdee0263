/*
 * Plays one sound picked at random from Sounds, but only when none of them is already playing, so
 * this call does not start one over another; the set can also be stopped or given one volume
 * together.
 */
using UnityEngine;

public class RandSoundsSelector : MonoBehaviour
{
    public GameObject[] Sounds;

    public void StartRandSound()
    {
        for (int i = 0; i < Sounds.Length; i++)
        {
            if (Sounds[i].GetComponent<AudioSource>().isPlaying)
            {
                return;
            }
        }
        Sounds[Random.Range(0, Sounds.Length)].GetComponent<AudioSource>().Play();
    }

    public void StopAllSound()
    {
        for (int i = 0; i < Sounds.Length; i++)
        {
            Sounds[i].GetComponent<AudioSource>().Stop();
        }
    }

    public void SetAllVolumes(float volume)
    {
        for (int i = 0; i < Sounds.Length; i++)
        {
            Sounds[i].GetComponent<AudioSource>().volume = volume;
        }
    }
}
