/*
 * Holds star images and a needed-score label for other code to set; it does no work of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_ScoreTargetUI : MonoBehaviour
{
    public Image[] star;
    public Text needScore = null;
    void Start()
    {
    }
}
