/*
 * Stretches the middle background piece and raises the top piece to fit the level's row count,
 * once at start.
 */
using UnityEngine;

public class GameBackground : MonoBehaviour
{
    public Transform bottom;
    public Transform mid;
    public Transform top;

	// Use this for initialization
	void Start ()
    {
        SetHeight( GameController.getGameLevel.yCount);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void SetHeight(int rawCount)
    {
        // Only rows beyond 11 grow the background, floored at 1: 15 rows give 4, so mid scales to
        // 34 at y 1602 and top moves to 2982.
        int count = rawCount - 11; count = count < 1 ? 1 : count;

        float midHeight = (count * 8.5f);
        float moveDis = 54f;

        mid.localScale = new Vector3(mid.localScale.x, midHeight, mid.localScale.z);
        mid.localPosition = new Vector3(0, 1386 + (count * moveDis), 0); 
        top.localPosition = new Vector3(0, 2550 + (count * moveDis * 2), 0);

        Debug.Log(midHeight.ToString());
    }
}
