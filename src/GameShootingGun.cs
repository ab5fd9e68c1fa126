/*
 * Drives the on-screen shooting queue. GameController's onShootingItemUpdate supplies a list of
 * items, which are laid out as icons on a circle: the front item sits at angle 0 at full scale and
 * later items are smaller. Update interpolates every queued icon over AnimationTime from its
 * current angle, radius, circle center and scale to its targets, refreshes the moves or time
 * label, and moves fired icons along their flights. Swapping rotates the queue by one slot. Image
 * objects are reused through hideIconList, which GetItemIcon draws from and which hidden, fired
 * and seed icons feed back into.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameShootingGun : MonoBehaviour
{
    /// <summary>
    /// One queued item with its icon and the start and end values that Update interpolates between;
    /// the current angle and scale take their targets only when an animation finishes.
    /// </summary>
    public class ShootingItemNote
    {
        public Item item;
        public Image icon;
        public float currentAngle;
        public float targetAngle;
        public float radius;
        public Vector3 circleCenter;

        public Vector3 targetScale;
        public Vector3 currentScale;
    }

    /// <summary>
    /// One icon flying from the gun toward the scene, starting at time and moving in a straight
    /// line in local space.
    /// </summary>
    public class FireBubbleData
    {
        public Image icon;
        public float time;
        public Vector3 fromPosition;
        public Vector3 targetPosition;
    }

    /// <summary>
    /// Durations in seconds of the queue animation and of a fired icon's flight.
    /// </summary>
    const float AnimationTime = 0.25f;
    const float FireToSceneTime = 0.6f;

    public Image itemIcon;
    public Transform itemRoot;
    public Text movesLabel;

    public GUI_Button swapButton;
    public GUI_Button clearItemButton;

    public AudioClip clearAudio;
    public AudioClip fireAudio;

    /// <summary>
    /// Index 0 is the front item, at angle 0 with the largest scale, and is the one FireBubble
    /// takes next.
    /// </summary>
    private List<ShootingItemNote> itemNoteList = new List<ShootingItemNote>();
    /// <summary>
    /// Inactive icons ready for reuse; GetItemIcon takes from the end of the list.
    /// </summary>
    private List<Image> hideIconList = new List<Image>();

    private List<FireBubbleData> fireBubbleData = new List<FireBubbleData>();
    private Color timeTextColor; 
    private Cyvotor_TweenRuntime timeColorTween;
    /// <summary>
    /// Front icon's position in this transform's space, or itemRoot's local position when the queue
    /// is empty.
    /// </summary>
    public Vector3 currentShootingLocalPosition
    {
        get
        {
            if(itemNoteList.Count > 0)
            {
                return transform.InverseTransformPoint(itemNoteList[0].icon.transform.position);
            }

            return itemRoot.localPosition;
        }
    }

    public Vector3 currentShootingWoldPosition
    {
        get
        {
            if(itemNoteList.Count > 0)
            {
                return itemNoteList[0].icon.transform.position;
            }

            return itemRoot.position;
        }
    }

    /// <summary>
    /// Radius of the layout circle in local units.
    /// </summary>
    public float radius = 150;
    
    /// <summary>
    /// Time.time when the current queue animation started.
    /// </summary>
    private float timeNote = 0;

    private bool playAnimation = false; 
    void Start()
    {
        GameController.inter.onShootingItemUpdate += OnShootingItemUpdate;
        // The seed icon is hidden and pooled, so it is handed out first; GetItemIcon also clones
        // it when the pool runs dry.
        itemIcon.gameObject.SetActive(false);
        hideIconList.Add(itemIcon);
        GameController.gamingData.movesTargetTransform = movesLabel.transform;

        timeColorTween = movesLabel.GetComponent<Cyvotor_TweenRuntime>();
        // Keeps the label's starting color so it can be restored when the low-time tween stops.
        timeTextColor = movesLabel.color;
        swapButton.SetNewListener(swapButton_OnClick);
        clearItemButton.SetNewListener(clearItemButton_OnClick);
    }
    
    void Update()
    {
        if (playAnimation)
        {
            // Progress from 0 to 1; for example, 0.1 s after the start gives 0.1/0.25 = 0.4.
            float playValidate = (Time.time - timeNote)/AnimationTime;
            playValidate = playValidate > 1 ? 1 : playValidate;
            
            for(int i = 0; i < itemNoteList.Count; i++)
            {
                ShootingItemNote thisItemNote = itemNoteList[i];
                
                float currentAngle = thisItemNote.currentAngle + (thisItemNote.targetAngle - thisItemNote.currentAngle) * playValidate;
                // Radius and center move from each note's start values toward radius and the
                // origin, so new icons spiral out from a half-size offset circle onto the full
                // circle.
                float currentShowRaduis = thisItemNote.radius + (radius - thisItemNote.radius) * playValidate;
                Vector3 currentShowReferentPoint = thisItemNote.circleCenter + (Vector3.zero - thisItemNote.circleCenter) * playValidate;
                
                Vector3 currentScale = thisItemNote.currentScale + (thisItemNote.targetScale - thisItemNote.currentScale) * playValidate;

                thisItemNote.icon.transform.localPosition = GetCirclePoint(currentShowReferentPoint, currentShowRaduis, currentAngle);
                thisItemNote.icon.transform.localScale = new Vector3(currentScale.x, currentScale.y, 1);
            }
            
            // On completion, the current angle and scale take their targets so the next animation
            // starts from the finished pose.
            if(playValidate >= 1)
            {
                playAnimation = false;    
                for (int i = 0; i < itemNoteList.Count; i++)
                {
                    ShootingItemNote thisItemNote = itemNoteList[i];

                    thisItemNote.currentAngle = thisItemNote.targetAngle;
                    thisItemNote.currentScale = thisItemNote.targetScale;
                }
            }
        }

        // Shows moves or seconds left depending on the level limit. In time mode, once 5 or fewer
        // seconds remain, the color tween is started once and left running; otherwise it is
        // stopped and the saved color restored.
        switch (GameController.inter.gameLevel.levelLimit)
        {
            case GameLevelLimitType.Moves:
                movesLabel.text = GameController.gamingData.getGameMoves.ToString();
                break;
            case GameLevelLimitType.Time:
                int leftTime = GameController.gamingData.getGameTimeLeft;
                if (leftTime < 6)
                {
                    // The enabled check keeps Play from restarting the tween every frame.
                    if (!timeColorTween.enabled)
                    {
                        timeColorTween.enabled = true;
                        timeColorTween.Play();
                    }
                }else
                {
                    timeColorTween.enabled = false;
                    movesLabel.color = timeTextColor;
                }
                movesLabel.text = leftTime.ToString();
                break;
        }

        //Bubble fire to scene animation data
        if (fireBubbleData.Count > 0)
        {
            for(int i = 0; i < fireBubbleData.Count; i ++)
            {
                FireBubbleData bubbleData = fireBubbleData[i];

                // For example, 0.3 s into a flight gives 0.3/0.6 = 0.5, the halfway point.
                float animationValidate = (Time.time - bubbleData.time)/FireToSceneTime;
                animationValidate = animationValidate > 1 ? 1 : animationValidate;

                Vector3 showPosition = (bubbleData.targetPosition - bubbleData.fromPosition)*animationValidate + bubbleData.fromPosition;
                bubbleData.icon.transform.localPosition = showPosition;
                if(animationValidate >= 1)
                {
                    bubbleData.icon.gameObject.SetActive(false);
                    hideIconList.Add(bubbleData.icon);
                    // Removing the entry and stepping i back keeps the entry that slid into slot i
                    // from being skipped.
                    fireBubbleData.RemoveAt(i);
                    i--;
                }
            }                         
        }
    }
    
    /// <summary>
    /// Drops the front note and pools its icon; the remaining notes keep their current targets.
    /// </summary>
    public void HideCurrentItem()
    {
        if (itemNoteList.Count > 0)
        {
            ShootingItemNote curShootingItem = itemNoteList[0];
            curShootingItem.icon.gameObject.SetActive(false);
            hideIconList.Add(curShootingItem.icon);
            itemNoteList.Remove(curShootingItem);
        }
    }

    void clearItemButton_OnClick(GameObject go)
    {
        // Clearing is ignored with no moves left, and the sound plays only when GameController
        // reports that a clear happened.
        if (GameController.gamingData.getGameMoves <= 0)
        {
            return; 
        }
        if (GameController.inter.ClearCurrentShootingItem())
        {
            Cyvotor_AudioManager.inter.Play(clearAudio);
        }
    }

    void swapButton_OnClick(GameObject go)
    {
        // Ignored mid-animation so targets and current values are not overwritten halfway through.
        if (playAnimation)
        {
            return;
        }
        if (itemNoteList.Count > 1)
        {
            // The front note moves to the back, so [A,B,C] becomes [B,C,A].
            ShootingItemNote firstShot = itemNoteList[0];
            itemNoteList.Remove(firstShot);
            itemNoteList.Add(firstShot);

            // At least three slots are used, so two items sit 120 degrees apart rather than 180;
            // four items get 90 degrees each.
            float slotCount = itemNoteList.Count < 3 ? 3 : itemNoteList.Count;
            float degressPerItem = 360 / slotCount;

            for (int i = 0; i < itemNoteList.Count; i++)
            {
                float targetAngle = i * degressPerItem;
                ShootingItemNote thisItemNote = itemNoteList[i];
                thisItemNote.radius = radius;
                thisItemNote.circleCenter = Vector3.zero;
                thisItemNote.targetAngle = targetAngle;
                thisItemNote.targetScale = GetTargetScale(itemNoteList.Count, i);
                // The old front note is now last. It restarts from 360 rather than 0, so with
                // three items it moves 360 to 240, turning the same way as the others (for example
                // 120 to 0) instead of sweeping 0 to 240.
                if(i == itemNoteList.Count - 1)
                {
                    thisItemNote.currentAngle = 360;
                }
            }

            // GameController swaps its own queue to match the reordered icons.
            GameController.inter.SwapShootingItem();
            playAnimation = true;
            timeNote = Time.time;
        }
    }

    /// <summary>
    /// Reuses existing notes by index and retargets them. Each extra item gets a pooled icon on a
    /// half-size circle centered at (-radius/2, 0) at angle 450. That angle places it at (radius/2,
    /// 0) + (-radius/2, 0) = the origin, so it grows out of the gun center along a curve.
    /// </summary>
    void OnShootingItemUpdate(List<Item> itemList)
    {
        float slotCount = itemList.Count < 3 ? 3 : itemList.Count;
        float degressPerItem = 360/slotCount;
        

        for(int i = 0; i < itemList.Count; i++)
        {
            float targetAngle = i*degressPerItem;
            Vector3 targetScale = GetTargetScale(itemList.Count, i);
            
            if(itemNoteList.Count > i)
            {
                ShootingItemNote thisItemNote = itemNoteList[i];
                thisItemNote.item = itemList[i];
                thisItemNote.icon.sprite = itemList[i].GetUIShowSprite().sprite;
                thisItemNote.circleCenter = Vector3.zero;

                thisItemNote.targetAngle = targetAngle;
                thisItemNote.targetScale = targetScale;
                thisItemNote.radius = radius;
            }else
            {
                ShootingItemNote newItemNote = new ShootingItemNote();
                Image newItemIcon = GetItemIcon();

                newItemIcon.gameObject.SetActive(true);
                newItemIcon.transform.localPosition = Vector3.zero;
                newItemIcon.transform.localScale = Vector3.zero;
                newItemIcon.sprite = itemList[i].GetUIShowSprite().sprite;

                newItemNote.icon = newItemIcon;
                newItemNote.item = itemList[i];
                itemNoteList.Add(newItemNote);
                newItemNote.circleCenter = new Vector3(-radius * 0.5f, 0 ,0);

                newItemNote.currentAngle = 450;
                newItemNote.targetAngle = targetAngle;
                newItemNote.currentScale = Vector3.one*0.3f;
                newItemNote.targetScale = targetScale;
                newItemNote.radius = radius * 0.5f;
            }
        }

        playAnimation = true;
        timeNote = Time.time;
    }

    Image GetItemIcon()
    {
        // When the pool is empty, itemIcon is cloned under itemRoot and then taken like any other
        // pooled icon.
        if (hideIconList.Count <= 0)
        {
            GameObject newIcon = GameObject.Instantiate(itemIcon.gameObject,itemRoot);
            newIcon.SetActive(false);
            hideIconList.Add(newIcon.GetComponent<Image>());
        }
        Image result = hideIconList[hideIconList.Count - 1];
        hideIconList.Remove(result);
        return result;
    }

    Vector3 GetCirclePoint(Vector3 center,float thisRadius,float angle)
    {
        // Angle is in degrees, with 0 pointing to +y and 90 to +x, so increasing angles run
        // clockwise.
        float showX = Mathf.Sin(angle/180*Mathf.PI)*thisRadius;
        float showY = Mathf.Cos(angle/180*Mathf.PI)*thisRadius;
                       
        Vector3 result = new Vector3(showX,showY,0);
        return result + center;
    }

    Vector3 GetTargetScale(int count,int index)
    {
        // Scale falls linearly from 1 at the front. With a count of 3, indexes 0, 1 and 2 get 1.0,
        // 0.8 and 0.6.
        float inCountValidate = (count - index)* 1f/count*0.6f+0.4f;
        return Vector3.one * inCountValidate;
    }

    /// <summary>
    /// Fires the front queued item if there is one, otherwise a pooled icon showing fireItem; the
    /// icon returns to the pool when its flight ends.
    /// </summary>
    public void FireBubble(Item fireItem)
    {
        Image image = null;
        Item item = fireItem;
        if (itemNoteList.Count > 0)
        {
            image = itemNoteList[0].icon;
            item = itemNoteList[0].item;
            // The front note leaves the queue here; the remaining notes are not retargeted in this
            // method.
            itemNoteList.RemoveAt(0);
        }
        else
        {
            image = GetItemIcon();
            image.gameObject.SetActive(true);
        }
        image.sprite = item.GetUIShowSprite().sprite;
        image.transform.localPosition = Vector3.zero;
        image.transform.localScale = Vector3.one;

        FireBubbleData bubbleData = new FireBubbleData();
        bubbleData.icon = image;
        bubbleData.time = Time.time;
        // Read after localPosition was set to zero, so every flight starts at the gun origin.
        bubbleData.fromPosition = image.transform.localPosition;
        // Random target up to 400 units to either side and 1000 to 1200 units up; integer
        // Random.Range excludes the upper bound.
        bubbleData.targetPosition = new Vector3(Random.Range(-400, 400), Random.Range(1000, 1200), 0);
        fireBubbleData.Add(bubbleData);
        //Play fire 
        Cyvotor_AudioManager.inter.Play(fireAudio);
    }
}
