/*
 * Keeps the last awakened instance in a static field so its Camera can be read globally.
 */
using UnityEngine;

/// <summary>
/// 游戏中的单一相机
/// </summary>
public class GameItemCamera : MonoBehaviour
{
    private static GameItemCamera _inter;
    public static Camera mainCamera
    {
        get
        {
            return _inter.GetComponent<Camera>();
        }
    }

    void Awake()
    {
        _inter = this;
    }
}
