/*
 * Slot that shows one booster. SetPropsData assigns the booster and toggles the optional show and
 * hide objects. Update then refreshes the icon every frame, along with either the owned count or
 * an add icon. OnClick opens the booster store page when none are owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowPropsInfoUI : MonoBehaviour
{
    public Image icon;
    public Text countLabel;
    public GameObject addIcon;

    private GameBooster thisGameBooster;

    public GameObject showInfoObj;
    public GameObject hideInfoObj;

    public GameBooster getGameBooster { get { return thisGameBooster; } }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // With no booster assigned, the icon and count are left as they were.
        if(thisGameBooster != null)
        {
            icon.sprite = thisGameBooster.boosterIcon;
            // Zero or fewer owned hides the count and shows the add icon, which matches the store
            // shortcut in OnClick.
            if (thisGameBooster.playerOwnCount > 0)
            {
                countLabel.gameObject.SetActive(true);
                addIcon.SetActive(false);
                countLabel.text = thisGameBooster.playerOwnCount.ToString();
            }
            else
            {
                countLabel.gameObject.SetActive(false);
                addIcon.SetActive(true);
            }
        }
    }

    public void SetPropsData(GameBooster setGameBooster)
    {
        thisGameBooster = setGameBooster;
        // Either object may be unassigned. A null booster shows the empty-slot object instead of
        // the info.
        if(thisGameBooster != null)
        {
            if (showInfoObj != null)
            {
                showInfoObj.SetActive(true);
            }
            if (hideInfoObj != null)
            {
                hideInfoObj.SetActive(false);
            }
        }
        else
        {
            if (showInfoObj != null)
            {
                showInfoObj.SetActive(false);
            }
            if (hideInfoObj != null)
            {
                hideInfoObj.SetActive(true);
            }
        }
    }

    public void OnClick()
    {
        // A booster must have been set first. With one or more owned, the click does nothing here.
        if (thisGameBooster.playerOwnCount <= 0)
        {
            UI_StoreUI.ShowPage(UI_StoreUI.StorePage.GameBoosterPage);
        }
    }
}
