using UnityEngine;

public class GameTextureSetting : MonoBehaviour
{
    /// <summary>
    /// Read-only access to icon sprites assigned in the inspector.
    /// </summary>
    public Sprite coinSprite { get { return m_coinSprite; } }
    public Sprite gemSprite { get { return m_gemSprite; } }
    public Sprite livesSprite { get { return m_livesSprite; } }
    public Sprite spinWheel { get { return m_spinWheel; } }
    public Sprite money { get { return m_money; } }

    /// <summary>
    /// Each texture property gives the texture behind its sprite, or null when no sprite is
    /// assigned. Unity's null check on the sprite also catches a destroyed sprite, so reading an
    /// unset slot never throws.
    /// </summary>
    public Texture2D coinTexture { get { return m_coinSprite == null ? null : m_coinSprite.texture;  } }
    public Texture2D gemTexture { get { return m_gemSprite == null ? null : m_gemSprite.texture; } }
    public Texture2D livesTexture { get { return m_livesSprite == null ? null : m_livesSprite.texture; } }
    public Texture2D spinWheelTexture { get { return m_spinWheel == null ? null : m_spinWheel.texture; } }
    public Texture2D moneyTexture { get { return m_money == null ? null : m_money.texture; } }

    [SerializeField]
    private Sprite m_coinSprite;
    [SerializeField]
    private Sprite m_gemSprite;
    [SerializeField]
    private Sprite m_livesSprite;
    [SerializeField]
    private Sprite m_spinWheel;
    [SerializeField]
    private Sprite m_money;
}
