using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references for the player icon and name; it has no behaviour.
/// </summary>
public class UI_LevelUI_PlayerIconUI : MonoBehaviour
{
    public Image playerIcon;
    public Text playerName;

    // Update is called once per frame
    void Update ()
    {
	
	}
}
