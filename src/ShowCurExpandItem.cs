/*
 * Each frame, copies the sprite of the parent GameItem's current expand item into image, using
 * null when the item has no UI sprite. It deactivates image's object once there is no expand item;
 * nothing here turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCurExpandItem : MonoBehaviour
{
    public Image image;
	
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
            Item curShowItem = gameItem.getExpandMatch.curExpandItem;
            if(curShowItem != null && image != null)
            {
                ItemSprite imageSprite = curShowItem.GetUIShowSprite();
                image.sprite = imageSprite == null ? null : imageSprite.sprite;
            }
            if(curShowItem == null && image != null)
            {
                image.gameObject.SetActive(false);
            }
        }
        
	}
}
