using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a sprite sheet of countX by countY cells by moving the material's texture offset one cell
/// at a time.
/// </summary>
public class UVAnimationScript : MonoBehaviour {
    float time;
    public float scrollSpeed = 5;
    public int countX = 4;
    public int countY = 4;

    float offsetX = 0;
    float offsetY = 0;

    Vector2 singleTexSize;
    
    // Use this for initialization
    void Start () {
        // The texture scale is set to one cell, so each offset step shows exactly one frame.
        singleTexSize = new Vector2(1.0f / countX, 1.0f / countY);

        this.GetComponent<Renderer>().material.mainTextureScale = singleTexSize;

    }
	
	// Update is called once per frame
	void Update () {
        // scrollSpeed is the number of seconds between steps. time starts at 0, so the first step
        // comes once Time.time passes scrollSpeed.
        if (Time.time - time > scrollSpeed)
        {
            time = Time.time;
            offsetX += 1.0f / countX;
            // On a 4-wide sheet, x goes 0, 0.25, 0.5, 0.75. The next step would make 1, which is
            // past 0.75, so x goes back to 0 and y moves up one row. After the last row both
            // return to 0.
            if (offsetX > 1 - 1.0f / countX)
            {
                offsetX = 0;
                offsetY += 1.0f / countY;
            }
            if (offsetY > 1 - 1.0f / countY)
            {
                offsetX = 0;
                offsetY =0;
            }

            //实现连播
            this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
        }
    }
}
