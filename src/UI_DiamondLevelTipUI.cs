/*
 * Shows a tip panel only on Line-type levels. Pressing OK plays its position tween, and once that
 * tween is no longer enabled, Update deactivates the panel.
 */
using UnityEngine;

public class UI_DiamondLevelTipUI : MonoBehaviour {

    public GUI_Button okButton;

    private bool isHide;
    private Cyvotor_PositionTween tweenPosition;

	// Use this for initialization
	void Start () {
        tweenPosition = GetComponent<Cyvotor_PositionTween>();
        okButton.SetNewListener(okButton_OnClick);

        if (GameController.inter.gameLevel.levelType != GameLevelType.Line)
            gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		if(isHide)
        {
            if (!tweenPosition.enabled)
                gameObject.SetActive(false);
        }
	}

    void okButton_OnClick(GameObject go)
    {
        tweenPosition.Play();
        // Update checks the tween only after this flag is set, so the panel stays until OK is
        // pressed.
        isHide = true;
    }
}
