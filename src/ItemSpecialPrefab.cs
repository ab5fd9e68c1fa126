using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具特殊功能預置物
/// </summary>
public class ItemSpecialPrefab : MonoBehaviour
{
    /// <summary> 初始化重置狀態 </summary>
    public void Init()
    {

    }
}
