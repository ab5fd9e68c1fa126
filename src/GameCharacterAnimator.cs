/*
 * Drives a character's battle animations through the Animator's Readying and Shooting bools,
 * showing or hiding the ready effect and aim line and sometimes playing a voice clip. ToReady,
 * CancelReady and Shooting set the bools, and Update clears Shooting once the shooting clip nearly
 * finishes.
 */
using UnityEngine;

/// <summary>
/// 角色动画，战斗时
/// </summary>
public class GameCharacterAnimator : MonoBehaviour
{
    private Animator animator;

    /// <summary>
    /// Set by Shooting and polled in Update, so the end of the clip is checked only while a shot is
    /// in progress.
    /// </summary>
    private bool isShooting;

    public GameObject readyEffect;
    public GameObject readyLine;

    public AudioClip[] readyAudio;
    public AudioClip cancelReadyAudio;
    public AudioClip shootingAudio;

    // Use this for initialization
    void Start ()
    {
        animator = GetComponent<Animator>();
        readyEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isShooting)
        {
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            // The name check stops a previous state's time, which may already be past 0.99, from
            // ending the shot early.
            if (info.normalizedTime >= 0.99f && info.IsName("shooting"))//如果攻击完了，应该恢复状态
            {
                isShooting = false;
                animator.SetBool("Shooting", false);
                readyEffect.SetActive(false);
            }
        }//end if shooting state
	}

    public void ToReady()
    {
        if (animator.GetBool("Readying") == false)//也许已经是ready状态，那么此时不产生音效
        {
            animator.SetBool("Readying", true);
            readyEffect.SetActive(true);
            readyLine.SetActive(true);

            // A 30% chance; the int overload of Random.Range excludes its maximum, so any
            // readyAudio index can be picked.
            if (Random.Range(0f, 1f) < 0.3f)
            {
                Cyvotor_AudioManager.inter.Play(readyAudio[Random.Range(0, readyAudio.Length)], false, false, 0f);
            }
        }
    }

    public void CancelReady()
    {
        if (animator.GetBool("Readying"))//也许之前不是ready状态
        {
            animator.SetBool("Readying", false);
            readyEffect.SetActive(false);
            readyLine.SetActive(false);

            if (Random.Range(0f, 1f) < 0.3f)
            {
                Cyvotor_AudioManager.inter.Play(cancelReadyAudio, false, false, 0f);
            }
        }
    }

    public void Shooting()
    {
        if (animator.GetBool("Shooting") == false)//已在射击时不重复触发
        {
            animator.SetBool("Shooting", true);
            // readyEffect stays visible through the shot and is hidden by Update when the clip
            // ends.
            animator.SetBool("Readying", false);
            isShooting = true;
            readyLine.SetActive(false);

            if (Random.Range(0f, 1f) < 0.3f)
            {
                Cyvotor_AudioManager.inter.Play(shootingAudio, false, false, 0f);
            }
        }
    }
}
