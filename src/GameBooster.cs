/*
 * Holds one booster's inspector-set data and the count of it the player owns. That count persists
 * in PlayerPrefs under a key built from the booster type: Load reads it back and Save writes it
 * out. The setter never lets the count go below zero.
 */
using UnityEngine;

public class GameBooster : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    int m_boosterID;

    [HideInInspector]
    [SerializeField]
    GameBoosterType m_boosterType;

    [HideInInspector]
    [SerializeField]
    Sprite m_boosterIcon;

    [HideInInspector]
    [SerializeField]
    ItemEffect m_boosterEffect;

    [HideInInspector]
    [SerializeField]
    Cyvotor_MultiLanguage m_boosterName = new Cyvotor_MultiLanguage();

    /// <summary>
    /// Count used when nothing has been saved yet.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    int m_playerOwnCount = 2;

    public Cyvotor_MultiLanguage boosterName
    {
        get
        {
            return m_boosterName;
        }
    }
    public int boosterID
    {
        get
        {
            return m_boosterID;
        }
    }

    public GameBoosterType boosterType
    {
        get
        {
            return m_boosterType;
        }
    }

    public Sprite boosterIcon
    {
        get
        {
            return m_boosterIcon;
        }
    }

    public Texture2D boosterIconTexture
    {
        get
        {
            return m_boosterIcon == null ? null : m_boosterIcon.texture;
        }
    }

    public ItemEffect boosterEffect
    {
        get
        {
            return m_boosterEffect;
        }
    }
    public int playerOwnCount
    {
        get
        {
            return m_playerOwnCount;
        }
        set
        {
            // Negative values are clamped, so setting -3 stores 0.
            if (value >= 0)
            {
                m_playerOwnCount = value;
            } else
            {
                m_playerOwnCount = 0;
            }
        }
    }

    public void Save()
    {
        // The key depends only on the booster type, so two boosters with the same type read and
        // write the same saved count.
        PlayerPrefs.SetInt("GameBoosterOwnCount" + m_boosterType.ToString(), playerOwnCount);
    }

    public void Load()
    {
        // A missing key keeps the current count, the serialized default of 2.
        playerOwnCount = PlayerPrefs.GetInt("GameBoosterOwnCount" + m_boosterType.ToString(), playerOwnCount);
    }
}
