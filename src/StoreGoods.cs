/*
 * Describes one store item for the Unity inspector: an ID, a localized name, a list of bonus
 * rewards, IDs for each platform store, and a price given as a bonus type, an amount and an icon.
 * Only the platform IDs are public fields; everything else is reached through read-only
 * properties.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class StoreGoods
{
    [SerializeField]
    private string m_goodsID;
    [SerializeField]
    private Cyvotor_MultiLanguage m_goodsName = new Cyvotor_MultiLanguage();

    [SerializeField]
    private List<BonusData> m_bonus = new List<BonusData>();


    [Header("StoreIDSetting")]
    public string goodsIOSID;
    public string goodsAndroidID;

    [Header("PaySetting")]
    [SerializeField]
    private BonusType m_payType = BonusType.Diamond;
    [SerializeField]
    private float m_payCount;
    [SerializeField]
    private Sprite m_payItemIcon;

    public StoreGoods()

    {
    }

    public BonusData firstBonus
    {
        get
        {
            // Gives null when no bonus is set up.
            if (m_bonus.Count > 0)
            {
                return m_bonus[0];
            }
            return null;
        }
    }

    public string goodsID
    {
        get { return m_goodsID; }
    }

    public string itemName
    {
        // The displayed name comes from the multi-language object's ToString.
        get { return m_goodsName.ToString(); }
    }

    public List<BonusData> bonus
    {
        get { return m_bonus; }
    }

    public BonusType payType
    {
        get { return m_payType; }
    }

    public float payCount
    {
        get { return m_payCount; }
    }

    public Sprite payItemIcon
    {
        get { return m_payItemIcon; }
    }
}
