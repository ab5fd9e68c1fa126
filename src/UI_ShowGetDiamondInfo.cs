/*
 * Each frame shows how many video rewards of the chosen kind remain today, computed as the daily
 * maximum minus today's uses. It also shows the reward per video, which is 1 for all three kinds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowGetDiamondInfo : MonoBehaviour
{
    public enum ShowType
    {
        Diamond,
        Moves,
        Energy
    }

    public ShowType showType;

    public Text countText;
    public Text getCountText;

    void Update()
    {
        int canVideoCount = 0;
        int getCount = 0;
        switch (showType)
        {
            case ShowType.Diamond:
                // Example: with a maximum of 5 and 2 used today, the count label shows 3.
                canVideoCount = PlayerDataManager.maxVideoGetDiamondCount - PlayerDataManager.inter.playerNewDayData.videoGetDiamond;
                getCount = 1;
                break;

            case ShowType.Moves:
                canVideoCount = PlayerDataManager.maxVideoGetMovesCount - PlayerDataManager.inter.playerNewDayData.videoGetMoves;
                getCount = 1;
                break;

            case ShowType.Energy:
                canVideoCount = PlayerDataManager.maxVideoGetLivesCount - PlayerDataManager.inter.playerNewDayData.videoGetLives;
                getCount = 1;
                break;

        }

        // countText is optional here, while getCountText must be assigned.
        if(countText != null)
        {
            countText.text = canVideoCount.ToString();
        }
        getCountText.text = "X" + getCount;
    }
}
