/*
 * Keeps its object alive across scene loads and passes Unity's pause, resume and quit callbacks to
 * Umeng analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using Umeng;

public class UmengManager : MonoBehaviour
{

		void Awake ()
		{
			DontDestroyOnLoad (gameObject.transform.gameObject);
		}

		void OnApplicationPause (bool isPause)
		{
				if (isPause) {
						Analytics.onPause ();
				} else {
						Analytics.onResume ();
				}

		}

		void OnApplicationQuit ()
		{
				Analytics.onKillProcess ();
		}

}
