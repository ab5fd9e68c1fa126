/*
 * Every Play overload ends in PlayMusic or PlaySound, except that a positive delay first waits in
 * a coroutine and then calls Play again with no delay. PlayMusic stores the clip on the music
 * source before it checks the music setting, so the musiceOff setter can restart that remembered
 * clip when music is switched back on. Awake and the inter getter both set the static instance,
 * and CheckSources runs before a source is used, so either source is created on demand.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 声音管理器：第一次使用时创建（切换场景不销毁）。音乐用一个循环的AudioSource，音效用另一个AudioSource。
/// 音乐和音效的开关存在PlayerPrefs中；关闭时不播放也不输出。每播放一个声音输出一行它的名字。
/// </summary>
public class Cyvotor_AudioManager : MonoBehaviour {

	/// <summary>
	/// Set by Awake; the getter builds a new object whenever this compares equal to null, which
	/// includes after its object is destroyed.
	/// </summary>
	private static Cyvotor_AudioManager _inter;

	private AudioSource m_musicSource;		// 背景音乐
	private AudioSource m_soundSource;		// 音效

	public static Cyvotor_AudioManager inter {
		get {
			if ( _inter == null ) {
				GameObject go = new GameObject();
				go.name = "Cyvotor_AudioManager";
				go.AddComponent<Cyvotor_AudioManager>();
				DontDestroyOnLoad( go );
				_inter = go.GetComponent<Cyvotor_AudioManager>();
			}
			return _inter;
		}
	}

	// 音乐是否关闭（关闭时停止音乐，打开时继续播放最后的音乐）
	public static bool musiceOff {
		get { return PlayerPrefs.GetInt( "AudioMusiceOff" ) == 1; }
		set {
			PlayerPrefs.SetInt( "AudioMusiceOff", value ? 1 : 0 );
			// With no instance yet, only the setting is stored, and the next PlayMusic reads it.
			if ( _inter != null ) {
				_inter.CheckSources();
				if ( value ) {
					_inter.m_musicSource.Stop();
				} else if ( _inter.m_musicSource.clip != null && !_inter.m_musicSource.isPlaying ) {
					// Passing false makes PlayMusic stop, reassign and play the clip, so it
					// restarts from the beginning.
					_inter.PlayMusic( _inter.m_musicSource.clip, false );
				}
			}
		}
	}

	// 音效是否关闭
	public static bool soundOff {
		get { return PlayerPrefs.GetInt( "AudioSoundOff" ) == 1; }
		set { PlayerPrefs.SetInt( "AudioSoundOff", value ? 1 : 0 ); }
	}

	void Awake() {
		// This overwrites any earlier instance, so the last one woken is the one the static
		// members use.
		_inter = this;
		CheckSources();
	}

	// 确保两个AudioSource存在
	private void CheckSources() {
		if ( m_musicSource == null ) {
			m_musicSource = gameObject.AddComponent<AudioSource>();
			m_musicSource.loop = true;
		}
		if ( m_soundSource == null ) {
			m_soundSource = gameObject.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// 按名字播放音效（Resources中的声音）
	/// </summary>
	public void Play( string clipName ) {
		if ( soundOff || string.IsNullOrEmpty( clipName ) ) {
			return;
		}
		Debug.Log( "Sound: " + clipName );
		AudioClip clip = Resources.Load( clipName, typeof( AudioClip ) ) as AudioClip;
		if ( clip != null ) {
			CheckSources();
			m_soundSource.PlayOneShot( clip );
		}
	}

	/// <summary>
	/// 播放声音。isOnlyOnePlay：同一个声音正在播放时不再播放；isMusic：作为背景音乐循环播放；delayTime：延迟秒数
	/// </summary>
	public void Play( AudioClip clip, bool isOnlyOnePlay = false, bool isMusic = false, float delayTime = 0f ) {
		if ( clip == null ) {
			return;
		}
		if ( delayTime > 0 ) {
			// The coroutine belongs to this object, so it stops if the object is disabled or
			// destroyed before the delay passes.
			StartCoroutine( DelayPlay( clip, isOnlyOnePlay, isMusic, delayTime ) );
			return;
		}
		if ( isMusic ) {
			PlayMusic( clip, isOnlyOnePlay );
		} else {
			PlaySound( clip, isOnlyOnePlay );
		}
	}

	/// <summary>
	/// 按声音设置播放
	/// </summary>
	public void Play( Cyvotor_AudioSetting audioSetting ) {
		if ( audioSetting == null ) {
			return;
		}
		// No delay is passed, so a setting always plays at once.
		Play( audioSetting.audioClip, audioSetting.isOnlyOnePlay, audioSetting.isMusic );
	}

	/// <summary>
	/// 停止背景音乐
	/// </summary>
	public void StopMusice() {
		CheckSources();
		m_musicSource.Stop();
		m_musicSource.clip = null;
	}

	private IEnumerator DelayPlay( AudioClip clip, bool isOnlyOnePlay, bool isMusic, float delayTime ) {
		yield return new WaitForSeconds( delayTime );
		Play( clip, isOnlyOnePlay, isMusic );
	}

	private void PlayMusic( AudioClip clip, bool isOnlyOnePlay ) {
		CheckSources();
		AudioSource source = m_musicSource;
		// For example, asking for the looping clip that is already playing, with isOnlyOnePlay
		// true, leaves it running instead of restarting it.
		if ( isOnlyOnePlay && source.clip == clip && source.isPlaying ) {
			return;
		}
		// 音乐关闭时只记住，打开时再播放
		source.Stop();
		source.clip = clip;
		if ( musiceOff ) {
			return;
		}
		Debug.Log( "Music: " + clip.name );
		source.Play();
	}

	private void PlaySound( AudioClip clip, bool isOnlyOnePlay ) {
		if ( soundOff ) {
			return;
		}
		CheckSources();
		AudioSource source = m_soundSource;
		if ( isOnlyOnePlay ) {
			// 只播一个的音效用AudioSource自己的clip，正在播放时不再播放
			if ( source.clip == clip && source.isPlaying ) {
				return;
			}
			// Only-one sounds take the source's own clip, so a different only-one sound replaces
			// the previous one, while PlayOneShot sounds can overlap.
			source.clip = clip;
			source.Play();
		} else {
			source.PlayOneShot( clip );
		}
		Debug.Log( "Sound: " + clip.name );
	}
}
