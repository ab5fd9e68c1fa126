/*
 * Shows a short popup with the result of a purchase, the bought item's icon and count on success
 * or the price icon on failure, and hides it 2.5 seconds after it was last shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StoreUI_SuccessfulPurchaseUI : MonoBehaviour {

	private static UI_StoreUI_SuccessfulPurchaseUI _inter;		//单例对象

	public static UI_StoreUI_SuccessfulPurchaseUI inter
	{
		get{
			return _inter;
		}
	}
	public GameObject 		background;
	public Cyvotor_ScaleTween	goodsTween;		//物体的动画
	public Image			goodsTexture;	//获得的物体的贴图
	public Text				getCount;		//获得物体的数量
	public GameObject		successfulUI;
	public GameObject 		failedUI;

	private bool			isShow = false; //当前是否显示
	private float			time = 0;		//当前经过的时间

	void Awake ()
	{
		_inter = this;
	}

	void Start ()
	{
		Hide();
	}

	void Update () 
	{
		// Example: shown at time 10.0, it hides on the first frame after 12.5; a new Show restarts
		// the timer.
		if(isShow  && Time.time - time > 2.5f)
		{
			Hide();
		}
	}

	//有成功购买的物品
	public void OnSuccessfulPurchase(BonusData bonus)
	{
		successfulUI.SetActive(true);
		failedUI.SetActive(false);
		goodsTexture.sprite = bonus.getIcon;
		getCount.text = bonus.count.ToString();
		Show ();
	}
	public void OnPurchaseFailed(StoreGoods goods)
	{
		successfulUI.SetActive(false);
		failedUI.SetActive(true);
		// The count label keeps whatever the last success wrote.
		goodsTexture.sprite = goods.payItemIcon;
		Show();
	}

	public static void Show()
	{
		inter.gameObject.SetActive(true);
		inter.time = Time.time;
		inter.isShow = true;
		inter.background.SetActive(true);
		inter.goodsTween.Play();
	}
	public static void Hide()
	{
		inter.isShow = false;
		inter.background.SetActive(false);
		inter.gameObject.SetActive(false);
	}
}
