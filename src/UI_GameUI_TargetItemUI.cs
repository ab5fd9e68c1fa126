/*
 * Shows one level target as an icon with a text label, or swaps the label for a compose marker.
 * TargetCompose shows the marker and plays a sound, and HideComposeIcon swaps back to the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_TargetItemUI : MonoBehaviour
{
    public Text targetLabel;
    public Image targetIcon;

    public GameObject targetCompose;

    public AudioClip composeAudio;

    /// <summary>
    /// Lets callers read which of the two is visible, the compose marker or the label.
    /// </summary>
    public bool isShowCompose { get { return targetCompose.activeSelf; } }
    void Awake()
    {
        // Starts with the marker hidden, so the label shows until a compose call.
        targetCompose.SetActive(false);
    }

    public void SetTargetIcon(ItemSprite targetTexture)
    {
        // A null sprite holder leaves the current icon unchanged.
        if(targetTexture == null)
        {
            return;
        }
        targetIcon.sprite = targetTexture.sprite;
    }

    public void SetLabel(string str)
    {
        // The default label color is white.
        SetLabel(str, Color.white);
    }

    public void SetLabel(string str, Color color)
    {
        targetLabel.text = str;
        targetLabel.color = color;
    }

    public void TargetCompose()
    {
        ShowComposeIcon();
        Cyvotor_AudioManager.inter.Play(composeAudio, false, false);
    }

    public void ShowComposeIcon()
    {
        targetCompose.SetActive(true);
        targetLabel.gameObject.SetActive(false);
    }

    public void HideComposeIcon()
    {
        targetCompose.SetActive(false);
        targetLabel.gameObject.SetActive(true);
    }
}
