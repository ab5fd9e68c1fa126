/*
 * Two inspector-set store lists: daily offer goods and regular goods.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoodsListSetting : MonoBehaviour
{
    //每日特惠数据
    public List<StoreGoods> dailyGoods = new List<StoreGoods>();
    public List<StoreGoods> goods = new List<StoreGoods>();
}
