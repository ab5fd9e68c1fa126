using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One goods row. Its pay button listener is set by UI_StoreUI.
/// </summary>
public class UI_StoreUI_GoodsObjectUI : MonoBehaviour {

	public Image				goodsIcon;			//商品的Sprite
	public Text					getCountLabel;	//可以得到的数量
	public Text					goodsNameText;		//商品名字
	public Text					payCountLabel;		//花费的数量
	public Image				payIcon;			//支付道具的Icon
	public GUI_Button			payButton;			//购买按钮

	private StoreGoods			curGoods;			//当前商品的信息

	public StoreGoods getCurGoods
	{
		get{
			return curGoods;
		}
	}

	//通过商品信息进行初始化
	public void SetData(StoreGoods storeGoods)
	{
		this.curGoods = storeGoods;
		BonusData firstBonus = storeGoods.firstBonus;
		// Without a first bonus, icon and count are cleared, because rows are pooled.
		if(firstBonus != null)
		{
			goodsIcon.sprite = firstBonus.getIcon;
			getCountLabel.text = "X" + firstBonus.count;
		}
		else
		{
			goodsIcon.sprite = null;
			getCountLabel.text = "";
		}

		goodsNameText.text = storeGoods.itemName;
		payCountLabel.text = storeGoods.payCount.ToString();
		payIcon.sprite = storeGoods.payItemIcon;
	}
}
