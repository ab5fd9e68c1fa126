/*
 * Each frame, tints uiTexture with the RGB of the parent GameItem's current expand item while
 * keeping the image's own alpha. Nothing changes when there is no GameItem parent or no expand
 * item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSameToItemColor : MonoBehaviour
{
    public Image uiTexture;

    GameItem gameItem;

    // Use this for initialization
    void Start ()
    {
        gameItem = GetComponentInParent<GameItem>();
    }
	
	// Update is called once per frame
	void Update ()
    {
         if(gameItem != null)
        {
            Item item = gameItem.getExpandMatch.curExpandItem;
            
            if (item != null)
            {
                Color tarColor = item.itemColor;
                uiTexture.color = new Color(tarColor.r, tarColor.g, tarColor.b,uiTexture.color.a);
            }
        }
	}
}
