/*
 * Pools short-lived line effects behind a static instance that Awake sets. DrawLine takes a hidden
 * line, or clones the lineObject template if none is hidden, then records it as shown and places
 * its ends. HideLine disables a line and moves it back to the hidden list. Effect_LineObject calls
 * HideLine on itself when its timer runs out, so callers can leave lines to hide themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect_LineEffect : MonoBehaviour {

    static Effect_LineEffect _inter;
    public static Effect_LineEffect inter
    {
        get { return _inter; }
    }

    public Effect_LineObject lineObject;

    List<Effect_LineObject> hideLineObjects = new List<Effect_LineObject>();
    List<Effect_LineObject> showLineObjects = new List<Effect_LineObject>();

    private void Awake()
    {
        _inter = this;
    }

    // Use this for initialization
    void Start () {
        // The template itself is disabled and put into the hidden pool, so the first DrawLine
        // reuses it before any clone is made.
        lineObject.gameObject.SetActive(false);
        hideLineObjects.Add(lineObject);
    }

    public Effect_LineObject DrawLine(Vector3 startPosition,Vector3 endPosition)
    {
        Effect_LineObject effect_LineObject = null;
        // The first hidden entry is reused; a clone is made only when the hidden list is empty.
        if (hideLineObjects.Count > 0)
        {
            effect_LineObject = hideLineObjects[0];
            effect_LineObject.gameObject.SetActive(true);
            hideLineObjects.Remove(effect_LineObject);
        }
        if (effect_LineObject == null)
        {
            GameObject newLineGameObject= GameObject.Instantiate(lineObject.gameObject, this.transform);
            effect_LineObject = newLineGameObject.GetComponent<Effect_LineObject>();
        }
        showLineObjects.Add(effect_LineObject);
        effect_LineObject.SetLine(startPosition,endPosition);
        return effect_LineObject;
    }

    public void HideLine(Effect_LineObject hideObject)
    {
        if (hideObject == null)
        {
            return;
        }
        // A line already in the hidden list is skipped, so it can never be pooled twice and then
        // handed out to two callers at once.
        if (!hideLineObjects.Contains(hideObject))
        {
            hideObject.gameObject.SetActive(false);
            hideLineObjects.Add(hideObject);
            if (showLineObjects.Contains(hideObject))
            {
                showLineObjects.Remove(hideObject);
            }
        }
    }
}
