/*
 * Sets one wheel slot's sprite and label; the wheel passes in each bonus icon and an X-prefixed
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SpinWheelUI_ItemUI : MonoBehaviour
{
    public Image itemImage;

    public Text itemCount;

    public void SetUI(Sprite itemSprite, string itemStr)
    {
        itemImage.sprite = itemSprite;
        itemCount.text = itemStr;
    }
}
