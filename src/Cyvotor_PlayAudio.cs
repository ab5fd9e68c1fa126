/*
 * Plays the assigned clip through the shared Cyvotor_AudioManager whenever Play is called.
 */
using UnityEngine;

public class Cyvotor_PlayAudio : MonoBehaviour
{
    public AudioClip audioClip;

    public void Play()
    {
        Cyvotor_AudioManager.inter.Play(audioClip);
    }
}
