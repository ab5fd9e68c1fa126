/*
 * Shows floating score labels from a pool of Text objects under one globally reachable root. Show
 * converts a world position into this root's local space, 40 units higher. It then reuses a pooled
 * label or clones the template and starts its scale tween. Update returns labels whose tween has
 * stopped to the hidden pool. LabelShow repositions and replays a label the caller already holds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreHUDRoot : MonoBehaviour {

	private static ScoreHUDRoot _inter;
	public static ScoreHUDRoot inter
	{
		get
		{
			return _inter;
		}
	}
	public Text scoreLabel;
	private List<Text> hideLabelList = new List<Text>();
	private List<Text> showLabelList = new List<Text>();

	void Awake () 
	{
		// Set in Awake so other scripts can reach it through inter from their Start.
		_inter = this;
	}

	void Start ()
	{
		// The template label itself is the first pooled label and starts hidden.
		hideLabelList.Add (scoreLabel);
		scoreLabel.gameObject.SetActive (false);
	}
	
	void Update ()
	{
		//檢查顯示中的label
		for (int i = 0; i < showLabelList.Count; i++) {

			Text getText = showLabelList [i];

			// A label counts as finished once its scale tween component is no longer enabled.
			if (!getText.GetComponent<Cyvotor_ScaleTween> ().enabled) {

				getText.gameObject.SetActive (false);
				showLabelList.Remove (getText);
				hideLabelList.Add (getText);
			}

        }
	}

	//顯示label
	public Text Show(string showText, Vector3 showPosition)
	{
		Text showLabel = null;

		Vector3 copyShowPosition = transform.InverseTransformPoint(showPosition) + Vector3.up * 40;

		//在隱藏的label判斷是否有可用的
		for (int i = 0; i < hideLabelList.Count; i++) {

			Text getText = hideLabelList [i];

			if (!getText.gameObject.activeSelf) {
				showLabel = getText;

				if (!getText.gameObject.activeSelf) {
					getText.gameObject.SetActive (true);
				}
				break;
			} else if (copyShowPosition == getText.transform.localPosition) {
				showLabel = getText;

				if (!getText.gameObject.activeSelf) {
					getText.gameObject.SetActive (true);
				}

				break;
			}
		}

		//沒有可用的label就實例化一個新的
		if (showLabel == null) {
			GameObject newLabel = Instantiate(scoreLabel.gameObject, transform);
			showLabel = newLabel.GetComponent<Text> ();
		}

		hideLabelList.Remove (showLabel);
		showLabelList.Add (showLabel);
		showLabel.text = showText;
		showLabel.GetComponent<Cyvotor_ScaleTween> ().Play ();
		showLabel.transform.localPosition = copyShowPosition;

        return showLabel;
	}

    public void LabelShow(string showText, Vector3 showPosition, Text thisLabel)
    {

        Vector3 copyShowPosition = transform.InverseTransformPoint(showPosition) + Vector3.up * 40;
        
        thisLabel.text = showText;
        thisLabel.GetComponent<Cyvotor_ScaleTween>().Play();
        thisLabel.transform.localPosition = copyShowPosition;
    }
}
