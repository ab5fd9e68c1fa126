/*
 * Tip panel reached through static calls. It registers itself in Awake and hides. On its first
 * Show it stops the music, plays a bonus sound, activates itself and plays its tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelCompletedTipUI : MonoBehaviour
{
    private static UI_LevelCompletedTipUI _inter;

    /// <summary>
    /// Nothing in this class resets isShowed, so once set, later Show calls do nothing for the life
    /// of this instance.
    /// </summary>
    private bool isShowed;

    public static UI_LevelCompletedTipUI inter
    {
        get
        {
            return _inter;
        }
    }

    void Awake()
    {
        _inter = this;
        Hide();
    }

    public static void Show()
    {
        if(!inter.isShowed)
        {
            Cyvotor_AudioManager.inter.StopMusice();
            Cyvotor_AudioManager.inter.Play("bonus_reward");
            _inter.gameObject.SetActive(true);
            _inter.gameObject.GetComponent<Cyvotor_TweenRuntime>().Play();
            inter.isShowed = true;
        }
    }

    /// <summary>
    /// Hide only deactivates the object and leaves isShowed set.
    /// </summary>
    public static void Hide()
    {
        _inter.gameObject.SetActive(false);
    }
}
