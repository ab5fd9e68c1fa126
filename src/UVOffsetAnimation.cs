/*
 * Scrolls the renderer's main texture offset at xSpeed and ySpeed units per second, restarting
 * from zero on each enable.
 */
using UnityEngine;

/// <summary>
/// 持续偏移材质的主纹理
/// </summary>
public class UVOffsetAnimation : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    private Renderer m_renderer;

    private void Awake()
    {
        m_renderer = GetComponent<Renderer>();
    }

    private void Update()
    {
        Vector2 uv = m_renderer.material.mainTextureOffset;

        uv.x = uv.x + xSpeed * Time.deltaTime;
        uv.y = uv.y + ySpeed * Time.deltaTime;

        m_renderer.material.SetTextureOffset("_MainTex", uv);
    }

    /// <summary>
    /// Each enable begins the scroll from the texture's origin.
    /// </summary>
    private void OnEnable()
    {
        m_renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
    }
}
