/*
 * Plays the animation indexed by the parent GameItem's itemLevel when that item reports ToPop (if
 * isPopToPlay) or DefulDeath (if isDieToPlay). The two flags work independently.
 */
using UnityEngine;

public class OnPopOrOnDieToPlayAnimation : MonoBehaviour
{
    public Animation[] animations;
    public bool isPopToPlay = true;
    public bool isDieToPlay = false;

    GameItem gameItem;
    // Use this for initialization
    void Start ()
    {
        gameItem = GetComponentInParent<GameItem>();

        if(gameItem != null)
        {
            gameItem.onGameItemStatusChange += OnItemGamingTypeChange;
        }
    }

    void OnItemGamingTypeChange(GameItemStatus changeType)
    {
        if(changeType == GameItemStatus.ToPop)
        {
            // animations needs a slot for every itemLevel that can occur; null slots are skipped.
            if (isPopToPlay && animations[gameItem.itemLevel] != null)
            {
                animations[gameItem.itemLevel].Play();
            }
        }

        if(changeType == GameItemStatus.DefulDeath)
        {
            if (isDieToPlay && animations[gameItem.itemLevel] != null)
            {
                animations[gameItem.itemLevel].Play();
            }
        }
    }
}
