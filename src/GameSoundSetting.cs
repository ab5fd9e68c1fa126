/*
 * Audio settings for match, pop and effect sounds, set in the inspector; the Header attributes
 * only group them there.
 */
using UnityEngine;

public class GameSoundSetting : MonoBehaviour
{
    public Cyvotor_AudioSetting[] matchSound;
    [Header("PopSound")]
    public Cyvotor_AudioSetting composeSound = new Cyvotor_AudioSetting();
    public Cyvotor_AudioSetting fireSound = new Cyvotor_AudioSetting();
    [Header("EffectSound")]
    public Cyvotor_AudioSetting lineEffectSound = new Cyvotor_AudioSetting();
    public Cyvotor_AudioSetting clearMovesSound = new Cyvotor_AudioSetting();
}
