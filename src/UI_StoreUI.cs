/*
 * Runs the store as a scene singleton: ShowPage opens a page and fills a scrolling grid from a
 * GoodsListSetting, reusing row objects from a hidden pool. A pay click grays the page, then
 * either spends diamonds at once or waits on a store purchase callback; GetBuyGoods grants the
 * reward, saves, shows the result popup and restores the colors. Hide only rewinds the tween, and
 * Update deactivates the object once that tween is no longer enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_StoreUI : MonoBehaviour {

	//单例对象
	private static UI_StoreUI _inter = null;
	public static UI_StoreUI inter
	{
		get {
			return _inter;
		}
	}

	//当前索引
	public enum StorePage
	{
		DiamaondPage 	= 0x00,  	//钻石商店
		CoinPage 		= 0x01,  	//金币商店
		EnergyPage 		= 0x02,  	//体力商店
		GameBoosterPage = 0x03,  	//道具商店
		GiftPage		= 0x04, 	//礼包商店
	}

	//当前是否已经显示
	private static bool 	isShow = false;

	//当前显示的页码
	public static StorePage curPage;

	//道具商店的信息
	public GoodsListSetting puzzlePopPropsSetting;		
	//获取对应商店的信息
	public GoodsListSetting coinStoreSetting;			
	//获取对应商店的信息
	public GoodsListSetting diamondStoreSetting;

	//动态生成的商品
	private List<UI_StoreUI_GoodsObjectUI> showGoodsList = new List<UI_StoreUI_GoodsObjectUI>(); 	//当前正在显示的商品UI
	private List<UI_StoreUI_GoodsObjectUI> hideGoodsList = new List<UI_StoreUI_GoodsObjectUI>();	//当前隐藏的商品UI

	public UI_StoreUI_GoodsObjectUI dailyGoodsObjectUI;		//每日优惠的商品对象
	public UI_StoreUI_GoodsObjectUI goodsObjectUI;			//动态显示出来的商品对象
	public Transform 				goodsUIGrid;			//显示商品对象的格子

	public GUI_Button				closeButton;		//关闭本UI的按钮
	public Sprite 					diamondTexture;
	public Sprite 					coinTexture;
	public Sprite 					moneyTexture;

	//页面的根节点
	public GameObject 				storeUI;			//商店主页
	public GameObject 				buyEnegyUI;			//购买体力界面
	public GameObject 				freeBonusUI;		//免费奖励UI
	public GUI_Button 				watchVideoGetDiamondUI_WatchButton;	//看视频界面的看视频按钮
	public UnityEngine.UI.ScrollRect scrollRect;		//滚动界面
	private bool 					isGrayUI = false;

	private bool isBuyDailyDiamondGoods = false;		//当前购买的是每日的钻石商品还是通常的钻石商品

	private Cyvotor_TweenRuntime cyvotorTween;

	public GameObject background;

	void Awake()
	{
		// Set first so the static inter property works for every caller from here on; a second
		// instance would replace it.
		_inter = this;

		cyvotorTween = GetComponentInChildren<Cyvotor_TweenRuntime>();

		// The template itself becomes the first pooled row, so the first item shown reuses it
		// rather than a clone.
		this.hideGoodsList.Add(goodsObjectUI);
		goodsObjectUI.gameObject.SetActive(false);
		dailyGoodsObjectUI.payButton.GetComponent<GUI_Button>().SetNewListener(BuyButton_OnClick);
		goodsObjectUI.payButton.GetComponent<GUI_Button>().SetNewListener(BuyButton_OnClick);

		isShow = false;
		if(isShow) //如果当前是显示出来的
		{
			background.SetActive(true);
			isShow = false;
		}
		else
		{
			background.SetActive(false);
			isShow = true;
		}
	}

	void Start ()
	{
		closeButton.SetNewListener(closeButton_OnClick);
		watchVideoGetDiamondUI_WatchButton.SetNewListener(watchVideoGetDiamondUI_WatchButton_OnClick);
		Hide ();
	}

	void Update () 
	{
		// Hide only rewinds the tween, so the object is switched off here once the store is not
		// meant to show and the tween component is no longer enabled.
		if(!isShow && !cyvotorTween.enabled)
		{
			gameObject.SetActive(false);
		}

		// Keeps the daily offer row as the grid's first child after ShowPage reorders the pooled
		// rows by their list index.
		if(this.dailyGoodsObjectUI.transform.GetSiblingIndex() != 0)
		{
			this.dailyGoodsObjectUI.transform.SetSiblingIndex(0);
		}
		if(!isGrayUI)
		{
			// Skipped while a purchase has the page grayed; example: a buyDailyDiamondGoods count
			// of 0 grays the daily row and its button, any positive count restores them.
			if(PlayerDataManager.inter.playerNewDayData.buyDailyDiamondGoods <= 0)
			{
				dailyGoodsObjectUI.GetComponent<GUI_Materials>().SetGrayShader();
				dailyGoodsObjectUI.payButton.SetGrayShader();
			}
			else
			{
				dailyGoodsObjectUI.GetComponent<GUI_Materials>().CancelGrayShader();
				dailyGoodsObjectUI.payButton.CancelGrayShader();
			}
			if(PlayerDataManager.inter.canGetDiamondForVideo)
			{
				this.freeBonusUI.GetComponent<GUI_Materials>().CancelGrayShader();
			}
			else
			{
				this.freeBonusUI.GetComponent<GUI_Materials>().SetGrayShader();
			}
		}
	}

	//退出商店
	private void closeButton_OnClick( GameObject go )
	{
		Hide ();
	}

	//显示对应类型的商店
	//初始化对应类型的
	public static void ShowPage(StorePage page)
	{
		Show ();
		// Returns every row to the pool first, so rows from the previous page never linger.
		inter.ClearAllObjectUI();

		inter.buyEnegyUI.SetActive(false);
		inter.storeUI.SetActive(false);

		switch(page)
		{
		case StorePage.DiamaondPage:
			inter.ShowDiamaondPage();
			break;
			
		case StorePage.CoinPage:
			inter.ShowCoinPage ();
			break;
			
		case StorePage.EnergyPage:
			inter.ShowEnergyPage ();
			break;
			
		case StorePage.GameBoosterPage:
			inter.ShowPropsPage ();
			break;

		case StorePage.GiftPage:
			inter.ShowGiftPage ();
			break;
		}
		for(int i = 0; i < inter.showGoodsList.Count; ++i)
		{
			inter.showGoodsList[i].transform.SetSiblingIndex(i);
		}

		// In a ScrollRect, 1 is the top of the content, so each page opens scrolled to the top.
		inter.scrollRect.verticalNormalizedPosition = 1;
	}


	//显示钻石界面
	private void ShowDiamaondPage()
	{
		this.ShowGoodsListUI(diamondStoreSetting);
	}


	//显示金币界面
	private void ShowCoinPage()
	{
		this.ShowGoodsListUI(coinStoreSetting);
	}

	//显示道具界面
	private void ShowPropsPage()
	{
		this.ShowGoodsListUI(puzzlePopPropsSetting);
	}

	//显示对应类型的商品
	private void ShowGoodsListUI(GoodsListSetting goodsList)
	{
		storeUI.SetActive(true);

		// Only the first daily entry is shown; an empty dailyGoods list hides the daily row.
		if(goodsList.dailyGoods.Count > 0)
		{
			dailyGoodsObjectUI.gameObject.SetActive(true);
			dailyGoodsObjectUI.SetData(goodsList.dailyGoods[0]);
		}
		else
		{
			dailyGoodsObjectUI.gameObject.SetActive(false);
		}

		for(int i = 0; i < goodsList.goods.Count; ++i)
		{
			StoreGoods goods = goodsList.goods[i];
			UI_StoreUI_GoodsObjectUI objectUI = GetNewGoodsObjectUI();
			objectUI.SetData(goods);
			objectUI.transform.SetSiblingIndex(i+1);
		}
	}

	private void SetSiblingIndex()
	{
	}

	//显示购买体力界面
	private void ShowEnergyPage()
	{
		buyEnegyUI.SetActive(true);
	}


	private void watchVideoGetDiamondUI_WatchButton_OnClick( GameObject go )
	{
		if(!PlayerDataManager.inter.canGetDiamondForVideo){return;}
		ADManager.ShowVideo();
		PlayerDataManager.inter.GetDiamondForVideo();
	}

	//显示礼包界面
	private void ShowGiftPage()
	{
		this.buyEnegyUI.SetActive(false);
	}


	//商品显示出来，从隐藏的
	private UI_StoreUI_GoodsObjectUI GetNewGoodsObjectUI()
	{
		UI_StoreUI_GoodsObjectUI objectUI = null;
		// Reuses the most recently pooled row before creating any new one.
		if(hideGoodsList.Count > 0)
		{
			objectUI = hideGoodsList[hideGoodsList.Count-1];
			hideGoodsList.Remove(objectUI);
			objectUI.gameObject.SetActive(true);
		}
		else
		{
			// With the pool empty, a clone of the template is made under the grid and given the
			// buy listener, since only pooled rows already carry it.
			GameObject newObject = GameObject.Instantiate(goodsObjectUI.gameObject,goodsUIGrid);
			objectUI = newObject.GetComponent<UI_StoreUI_GoodsObjectUI>();
			objectUI.payButton.GetComponent<GUI_Button>().SetNewListener(BuyButton_OnClick);
		}

		showGoodsList.Add(objectUI);

		return objectUI;
	}

	//将全部的商品Object进行回收,全部的进行清空
	private void ClearAllObjectUI()
	{
		while(showGoodsList.Count > 0)
		{
			UI_StoreUI_GoodsObjectUI objectUI = showGoodsList[showGoodsList.Count-1];
			objectUI.gameObject.SetActive(false);
			showGoodsList.Remove(objectUI);
			hideGoodsList.Add(objectUI);
		}
	}

	private void BuyButton_OnClick( GameObject go )
	{
		// Only the daily row's own pay button counts as a daily purchase; every other row clears
		// the flag, which GetBuyGoods reads later.
		if(go == this.dailyGoodsObjectUI.payButton.gameObject)
		{
			this.isBuyDailyDiamondGoods = true;
		}
		else
		{
			this.isBuyDailyDiamondGoods = false;
		}
		// The page is grayed before the purchase starts and stays gray until a success, a failure
		// or a lack of diamonds restores it.
		SetGoodsGrayShader();
		// The button sits inside its row, so the row, and through it the StoreGoods last passed to
		// SetData, is found by walking up the parents.
		UI_StoreUI_GoodsObjectUI goodsObjectUI = go.transform.GetComponentInParent<UI_StoreUI_GoodsObjectUI>();
		DoBuyGoods(goodsObjectUI.getCurGoods);
	}

	private void DoBuyGoods(StoreGoods goods)
	{
		switch(goods.payType)
		{
		case BonusType.Diamond:
			// Example: 30 diamonds against a price of 50 opens the diamond page instead; the
			// colors are reset after ShowPage so the recycled rows lose their gray.
			if(PlayerDataManager.inter.diamond < goods.payCount)
			{
				ShowPage(StorePage.DiamaondPage);
				this.CancelGoodsGrayShader();
				return;
			}
			PlayerDataManager.inter.diamond -= (int)goods.payCount;
			PlayerDataManager.inter.Save();
			GetBuyGoods(goods.bonus);
			break;
		case BonusType.Money:
			// Paid through the store; unpaid shows the failed popup and gives the store back.
			Billing.BillingStore.Purchase(goods.goodsAndroidID, paid => {
				if(paid)
				{
					GetBuyGoods(goods.bonus);
					return;
				}
				UI_StoreUI_SuccessfulPurchaseUI.inter.OnPurchaseFailed(goods);
				this.CancelGoodsGrayShader();
			});
			break;
		}
	}

	/// <summary>
	/// Grants each bonus in order through the single-bonus overload, so each one saves and shows
	/// the popup in turn.
	/// </summary>
	public static void GetBuyGoods(List<BonusData> bonus)
	{
		foreach(var v in bonus)
		{
			GetBuyGoods(v);
		}
	}
	/// <summary>
	/// Static but works through inter, so the store singleton must have run Awake; the lives page
	/// calls this too.
	/// </summary>
	public static void GetBuyGoods(BonusData bonus)
	{
		PlayerDataManager.inter.GetGameBonus(bonus);
		if(inter.isBuyDailyDiamondGoods)
		{
			PlayerDataManager.inter.BuyDailyDiamondGoods();
			Debug.Log("BuyDailyDiamondGoods");
		}
		PlayerDataManager.inter.Save();
		
		UI_StoreUI_SuccessfulPurchaseUI.inter.OnSuccessfulPurchase(bonus);
		inter.CancelGoodsGrayShader();
	}

	//设置当前界面的商品灰色
	private void SetGoodsGrayShader()
	{
		isGrayUI = true;
		for(int i = 0; i < showGoodsList.Count; ++i)
		{
			showGoodsList[i].GetComponent<GUI_Materials>().SetGrayShader();
			showGoodsList[i].payButton.SetGrayShader();
		}

		this.dailyGoodsObjectUI.GetComponent<GUI_Materials>().SetGrayShader();
		this.freeBonusUI.GetComponent<GUI_Materials>().SetGrayShader();
		this.watchVideoGetDiamondUI_WatchButton.SetGrayShader();
	}

	//取消当前界面的商品灰色
	private void CancelGoodsGrayShader()
	{
		isGrayUI = false;
		for(int i = 0; i < showGoodsList.Count; ++i)
		{
			showGoodsList[i].GetComponent<GUI_Materials>().CancelGrayShader();
			showGoodsList[i].payButton.CancelGrayShader();
		}
		this.dailyGoodsObjectUI.GetComponent<GUI_Materials>().CancelGrayShader();
		this.freeBonusUI.GetComponent<GUI_Materials>().CancelGrayShader();
		this.watchVideoGetDiamondUI_WatchButton.CancelGrayShader();
	}

	/// <summary>
	/// The object is reactivated here because Update switches it off after a Hide.
	/// </summary>
	public static void Show()
	{
		inter.gameObject.SetActive(true);
		inter.cyvotorTween.Play();
		inter.background.SetActive(true);
		isShow = true;
	}
	public static void Hide()
	{
		inter.cyvotorTween.Rewind();
		isShow = false;
	}
}
