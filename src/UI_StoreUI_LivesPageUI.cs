/*
 * Drives the lives page of the store: each frame it shows the time to the next life, or FULL at
 * the maximum, and grays the life icons beyond the current count. Its buttons trade diamonds for
 * the lives bonus or claim lives for a video.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StoreUI_LivesPageUI : MonoBehaviour {

	public Text							nextLiveTime;   		//恢复生命剩余时间
	public Text							livesPriceText;		//花费多少钻石兑换满体力
	public GUI_Materials[] 				livesIcons;			//体力图标
	public GUI_Button 					buyLiveButton;		
	public GUI_Button 					watchVideoButton;
	public GameBonusData				buyLivesBonus = new GameBonusData();	//购买五条bonus
	public GameBonusData				freeLivesBonus = new GameBonusData();	//免费获得的bonus
	public int							fullLivesPrice = 10;

	private int							curLivesCount = -1; //避免重复设置当前的图标

	void Start ()
	{
		livesPriceText.text = fullLivesPrice.ToString();
		buyLiveButton.SetNewListener(buyLiveButton_OnClick);
		watchVideoButton.SetNewListener(watchVideoButton_OnClick);
	}

	void Update ()
	{
		string nextLiveTimeString = "FULL";
		if(PlayerDataManager.inter.lives < PlayerDataManager.maxLives)
		{
			nextLiveTimeString = Cyvotor_GameTool.TimeString(PlayerDataManager.getLivesTime - TimeManager.inter.getLastLivesTimeSpace,2);
		}
		nextLiveTime.text = nextLiveTimeString;
		//设置体力的显示个数
		if(curLivesCount != PlayerDataManager.inter.lives)
		{
			curLivesCount = PlayerDataManager.inter.lives;
			// Example: with 3 lives and 5 icons, icons 0 to 2 show normally and 3 and 4 turn gray;
			// this runs only when the count changes, and the initial -1 forces a first pass.
			for(int i = 0; i < livesIcons.Length; ++i)
			{
				if(i < PlayerDataManager.inter.lives)
				{
					livesIcons[i].CancelGrayShader();
				}
				else
				{
					livesIcons[i].SetGrayShader();
				}
			}
		}


	}

	//购买全血
	private void buyLiveButton_OnClick( GameObject go )
	{
		if(PlayerDataManager.inter.diamond >= fullLivesPrice)
		{
			//减掉对应的价格
			PlayerDataManager.inter.diamond -= fullLivesPrice;
			// GetBuyGoods grants the bonus and shows the result popup through the store singleton.
			UI_StoreUI.GetBuyGoods(buyLivesBonus);
		}
		else
		{
			UI_StoreUI.ShowPage(UI_StoreUI.StorePage.DiamaondPage);
		}
	}
	private void watchVideoButton_OnClick( GameObject go )
	{
		if(!PlayerDataManager.inter.canGetLivesForVideo){return;}
		ADManager.ShowVideo();
		PlayerDataManager.inter.GetLivesForVideo();
	}

}
