/*
 * Holds one reward's settings in serialized fields that are read and written through properties: a
 * type, an optional GameBooster, an icon, and a count that is either fixed or drawn at random.
 * GameBonusData adds a probability value and extends the copy with it.
 */
using UnityEngine;

[System.Serializable]
public class BonusData
{
    [HideInInspector]
    [SerializeField]
    protected BonusType m_type;
    [HideInInspector]
    [SerializeField]
    protected GameBooster m_gameBooster;
    [HideInInspector]
    [SerializeField]
    protected Sprite m_bonusIcon;
    [HideInInspector]
    [SerializeField]
    protected int m_count = 0;
    [HideInInspector]
    [SerializeField]
    protected bool m_randomCount;
    [HideInInspector]
    [SerializeField]
    protected int m_minCount;
    [HideInInspector]
    [SerializeField]
    protected int m_maxCount;


    public BonusType type
    {
        get { return m_type; }
        set { m_type = value; }
    }
    public GameBooster gameBooster
    {
        get { return m_gameBooster; }
        set { m_gameBooster = value; }
    }
    public Sprite bonusIcon
    {
        get { return m_bonusIcon; }
        set { m_bonusIcon = value; }
    }
    public int minCount
    {
        get { return m_minCount; }
    }
    public int maxCount
    {
        get { return m_maxCount; }
    }
    public int count
    {
        get 
        {
            if (!m_randomCount)
			{
				return m_count;
            }
            else
			{
                // The int overload of Random.Range excludes the upper bound, so min 1 and max 4
                // gives 1, 2 or 3. Each read rolls again.
                return Random.Range(m_minCount, m_maxCount);
            }
        }
        set { m_count = value; }
    }    
    public Sprite getIcon
    {
        get
        {
            // The booster's icon is used only when the type is GameBooster and a booster is
            // assigned. Otherwise the stored icon is returned.
            if (type == BonusType.GameBooster && gameBooster != null)
                return gameBooster.boosterIcon;
            return bonusIcon;
        }
    }

    public virtual void CopyData(BonusData copyData)
    {
        m_type = copyData.type;
        m_gameBooster = copyData.gameBooster;
        m_bonusIcon = copyData.bonusIcon;
        // This reads through the count getter, so a random-count source hands over one rolled
        // value.
        m_count = copyData.count;
        m_minCount = copyData.minCount;
        m_maxCount = copyData.maxCount;
    }
}

[System.Serializable]
public class GameBonusData : BonusData
{
    [HideInInspector]
    [SerializeField]
	[Tooltip("Probability %")]
    private float m_probability = 10f;

    public float probability
    {
        get { return m_probability; }
    }

    /// <summary>
    /// This overload hides the base method rather than overriding it, so it is chosen only when the
    /// argument's static type is GameBonusData.
    /// </summary>
    public void CopyData(GameBonusData copyData)
    {
        base.CopyData(copyData);
        m_probability = copyData.probability;
    }
}
