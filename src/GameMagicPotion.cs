/*
 * Shows the magic potion meter: Update copies gamingData.magicPotion into the bar's fill each
 * frame. A status of AddMagicPotionItem reveals the full UI with flash, particles and sound, and
 * any other status hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMagicPotion : Cyvotor_ComponentSingletonObject<GameMagicPotion> {
	public Image progressBar;
	public GameObject fullUI;
	public Cyvotor_TweenRuntime backFlash;
	public ParticleSystem fullParticle;
	public AudioClip showAudio;

	void Start ()
	{
		GameController.inter.onGamingStatusChange += OnGamingStatusChange;
		fullUI.SetActive(false);
		fullParticle.gameObject.SetActive(false);
	}

	void Update ()
	{
		// Skipped until gaming data exists.
		if (GameController.gamingData != null) {
			progressBar.fillAmount = GameController.gamingData.magicPotion;
		}
	}

	void OnGamingStatusChange(GamingStatus changeStatus )
	{
		if(changeStatus == GamingStatus.AddMagicPotionItem) {
			fullUI.SetActive(true);
			ShowFullEffect ();
		}
		else{
			fullUI.SetActive(false);
			fullParticle.Stop ();
		}
	}

	public void ShowFullEffect(){
		fullParticle.gameObject.SetActive(true);
		backFlash.Play ();
		fullParticle.Play ();
		Cyvotor_AudioManager.inter.Play( showAudio, false, false, 0 );
	}
}
