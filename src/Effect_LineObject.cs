/*
 * Shows one line between two points, with a marker object at each end. After hideTime (0.4
 * seconds) it disables itself and returns to the Effect_LineEffect pool.
 */
using UnityEngine;

public class Effect_LineObject : MonoBehaviour {
    public LineRenderer line;
    public GameObject startPoint;
    public GameObject endPoint;
    float time;

    float hideTime=0.4f;

    // Use this for initialization
    void Start () {
        time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Time is measured from the last SetLine, so a reused line always stays visible for the
        // full 0.4 seconds.
        if (Time.time - time >= hideTime)
        {
            this.gameObject.SetActive(false);
            Effect_LineEffect.inter.HideLine(this);
        }
    }

    public void SetLine(Vector3 startPosition, Vector3 endPosition)
    {
        // The timer restarts here because pooled objects do not run Start again when they are
        // reactivated.
        time = Time.time;
        line.positionCount = 2;
        line.SetPosition(0, startPosition);
        line.SetPosition(1, endPosition);
        startPoint.transform.position = startPosition;
        endPoint.transform.position = endPosition;
    }
}
