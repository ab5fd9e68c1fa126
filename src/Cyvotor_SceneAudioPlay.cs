/*
 * Plays one audio setting once, playTime seconds after Start, and can optionally stop the current
 * music first.
 */
using UnityEngine;

public class Cyvotor_SceneAudioPlay : MonoBehaviour {

	public bool awakeStopMusic;
    public float playTime;
	public Cyvotor_AudioSetting audio;

	bool isPlay;
	float time;
	void Start () {
        time = Time.time;
		if(awakeStopMusic)
		{
            Cyvotor_AudioManager.inter.StopMusice();
		}
    }
    void Update ()
	{
        if(!isPlay)
		{
			if(Time.time - time >= playTime)
			{
				// Setting the flag first stops later frames from playing the audio again. For
				// example, with Start at 5s and playTime 2, playback happens on the first frame at
				// or after 7s.
				isPlay = true;
                Cyvotor_AudioManager.inter.Play(audio);
			}
		}
    }
}
