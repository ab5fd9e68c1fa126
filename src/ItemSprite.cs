/*
 * Wraps a serialized item sprite and exposes the sprite, its texture and an isNull flag. The
 * texture getter returns null instead of dereferencing a missing sprite, so callers can read it
 * without checking first.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 道具精靈圖類
/// </summary>
[System.Serializable]
public class ItemSprite
{
    /// <summary>道具的精靈圖</summary>
    [HideInInspector]
    [SerializeField]
    protected Sprite m_sprite;

    //------------------------------------------------------------------------------
    // 取回設置用參數
    //------------------------------------------------------------------------------

    /// <summary> 取回資料的精靈圖 </summary>
    public Sprite sprite { get { return m_sprite; } }
    /// <summary> 取回資料的精靈圖材質 </summary>
    public Texture2D texture { get { return m_sprite == null ? null : m_sprite.texture; } }
    /// <summary> 檢查此類是否沒有有效的設置道具精靈圖 </summary>
    public bool isNull
    {
        // Goes through the sprite property, so isNull is true exactly when no sprite is assigned
        // under Unity's object null comparison.
        get
        {
            // 有設置道具精靈圖則不為空
            if (sprite != null)
            {
                return false;
            }
            // 反之為空
            return true;
        }
    }
}
