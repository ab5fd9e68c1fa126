/*
 * Animates feedback for replaced items. When the controller reports replaced cells, one note icon
 * per cell flies from the notes root to that cell, showing the replacing item's sprite. Notes are
 * pooled: idle ones wait in hideTweenPosition, and notes in flight sit in showTweenPosition.
 * Update moves a note back to the idle list once its game object goes inactive. The template note
 * is the first idle entry, and more notes are cloned only when none are idle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_ItemUI_ReplacedItemUI : MonoBehaviour
{
	public Cyvotor_PositionTween itemsRoot;
    public Cyvotor_PositionTween itemNote;

    public Image getTexture;

    private bool isShow;
    private List<Cyvotor_PositionTween> showTweenPosition = new List<Cyvotor_PositionTween>();
    private List<Cyvotor_PositionTween> hideTweenPosition = new List<Cyvotor_PositionTween>();

    /// <summary>
    /// These are local positions for the root's slide. Start parks the root at the hide position
    /// and sets its tween to run from show to hide.
    /// </summary>
    private Vector3 showPosition = new Vector3(-105f, 245f, 0f);
    private Vector3 hidePosition = new Vector3(159f, 245f, 0f);

    void Start ()
    {
        hideTweenPosition.Add(itemNote);
        itemNote.gameObject.SetActive(false);

        GameController.inter.onReplacedItems += OnReplacedItem;

        itemsRoot.fromVector = showPosition;
        itemsRoot.toVector = hidePosition;

        itemsRoot.transform.localPosition = hidePosition;
    }
	
	void Update ()
    {
        // Something else must deactivate each note when its animation ends; until then the note is
        // not reused.
        if(showTweenPosition.Count > 0)
        {
            // Removing by index inside the loop skips the entry that shifts into slot i. That
            // entry is picked up on a later frame.
            for(int i = 0;i < showTweenPosition.Count;i++)
            {
                if(!showTweenPosition[i].gameObject.activeSelf)
                {
                    Cyvotor_PositionTween removeTween = showTweenPosition[i];
                    if (!hideTweenPosition.Contains(removeTween))
                    {
                        hideTweenPosition.Add(removeTween);
                    }
                    showTweenPosition.Remove(removeTween);
                }
            }
        }
	}

    void OnReplacedItem(List<Lattice> replacedLattice, Item replaceItem)
    {
        for(int i = 0;i < replacedLattice.Count;i++)
        {
            Cyvotor_PositionTween positionTween = null;
            Vector3 worldPosition = GameController.inter.GetLatticeWorldPosition(replacedLattice[i]);
            // Reuses the oldest idle note first, and clones the template under the root only when
            // none is idle.
            if (hideTweenPosition.Count > 0)
            {
                positionTween = hideTweenPosition[0];
                hideTweenPosition.RemoveAt(0);
            }
            else
            {
                GameObject itemNoteObj = Instantiate(itemNote.gameObject, itemsRoot.transform);
                positionTween = itemNoteObj.GetComponent<Cyvotor_PositionTween>();
            }
            positionTween.gameObject.SetActive(true);

            positionTween.fromVector = Vector3.zero;
            // The target is the cell's world position converted into itemsRoot's local space,
            // where the notes sit, so the icon travels from the root to the cell.
            positionTween.toVector = itemsRoot.transform.InverseTransformPoint(worldPosition);
            positionTween.Play();
            // Each note must also carry a scale tween and an Image component, or these calls
            // throw.
            positionTween.GetComponent<Cyvotor_ScaleTween>().Play();

            ItemSprite itemGetTexture = replaceItem.GetUIShowSprite();
            // Every cell in one call gets the same item sprite; a null sprite holder clears the
            // image.
            positionTween.GetComponent<Image>().sprite = itemGetTexture == null ? null : itemGetTexture.sprite;

            showTweenPosition.Add(positionTween);
        }
    }
}
