/*
 * Declares a MonoBehaviour whose Start and Update are empty, and a serializable audio setting that
 * bundles a clip with play-only-once and music flags.
 */
using UnityEngine;


public class Cyvotor_AudioQueue : MonoBehaviour {

	void Start () 
    {
        
    }

    void Update () 
    {
    
    }
}

[System.Serializable]
public class Cyvotor_AudioSetting
{
    /// <summary>
    /// These fields are hidden from the default inspector and have no setters, so their values come
    /// only from serialized data.
    /// </summary>
    [HideInInspector]
    [SerializeField]
	private AudioClip m_audioClip;
    [HideInInspector]
    [SerializeField]
    private bool m_isOnlyOnePlay;
    [HideInInspector]
    [SerializeField]
    private bool m_isMusic;
	
    public AudioClip audioClip
	{
		get  
        {
            return m_audioClip;
        }
	}
    public bool isOnlyOnePlay
    {
        get { return m_isOnlyOnePlay; }
    }
    public bool isMusic
    {
        get { return m_isMusic; }
    }

}
