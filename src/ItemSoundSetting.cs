/*
 * Groups the audio settings an item uses at each stage of its life: click, swap, start of a drop,
 * pop, spawn, drop, moving to the collect point, and being collected by the player. All eight
 * fields are serialized but hidden from the default inspector. They are exposed only through
 * read-only properties, so nothing can reassign them through this class at run time.
 */
using UnityEngine;

/// <summary> 物件音效設置 類 </summary>
[System.Serializable]
public class ItemSoundSetting
{
    /// <summary>執行與道具點擊時使用的聲音</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_clickSound;

    /// <summary>與另一個道具交換時發出交換音效</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_swapSound;

    /// <summary>道具開始下降時使用的聲音</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_startDropSound;

    /// <summary>與道具爆發時使用的聲音</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_popSound;

    /// <summary>與道具生成時使用的聲音</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_spawnSound;

    /// <summary>與當道具掉落時使用的聲音</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_dropSound;

    /// <summary>道具走到收集位置時發出像玩家收集音效</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_toPlayerGetSound;

    /// <summary>道具收集到玩家身上收集音效</summary>
    [HideInInspector]
    [SerializeField]
    private Cyvotor_AudioSetting m_playerGetSound;

    /// <summary>
    /// Each getter returns the stored setting directly, and nothing here checks whether a sound was
    /// assigned, so callers handle an unassigned one themselves.
    /// </summary>
    public Cyvotor_AudioSetting clickSound { get { return m_clickSound; } }
    public Cyvotor_AudioSetting swapSound { get { return m_swapSound; } }
    public Cyvotor_AudioSetting startDropSound { get { return m_startDropSound; } }
    public Cyvotor_AudioSetting popSound { get { return m_popSound; } }
    public Cyvotor_AudioSetting spawnSound { get { return m_spawnSound; } }
    public Cyvotor_AudioSetting dropSound { get { return m_dropSound; } }
    public Cyvotor_AudioSetting toPlayerGetSound { get { return m_toPlayerGetSound; } }
    public Cyvotor_AudioSetting playerGetSound { get { return m_playerGetSound; } }
}
