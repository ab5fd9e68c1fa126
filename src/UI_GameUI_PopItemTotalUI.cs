/*
 * Fills a pop-up with one cloned icon per sprite entry, and sets a total label and slider value
 * that the caller computes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_PopItemTotalUI : MonoBehaviour
{
    public Transform itemIconRoot;

    public Slider itemTotalBar;
    public Text itemTotalLabel;

    public Image itemIcon;

    public void SetItemIcon(ItemSprite[] textures)
    {
        // Each call adds new icons under the root without removing earlier ones. A null entry
        // still gets an icon, with no sprite.
        for (int i = 0; i < textures.Length; i++)
        {
            Image iconTexture = Instantiate(itemIcon, itemIconRoot);
            iconTexture.sprite = textures[i] == null ? null : textures[i].sprite;
        }
    }

    public void SetTotalValue(string totalStr, float barValue)
    {
        itemTotalLabel.text = totalStr;
        itemTotalBar.value = barValue;
    }
}
