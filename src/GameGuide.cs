/*
 * Shows a series of guide step objects one at a time: Start shows step 0 and hides the rest, and
 * OnFinsingStep moves to the next index. Past the last step, it deactivates the guide and sets
 * isShowed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中获取玩家信息或者教学提示
/// </summary>
public class GameGuide:MonoBehaviour
{
    /// <summary>
    /// 引导已显示过
    /// </summary>
    public bool isShowed = false;
    /// <summary>
    /// 教学提步骤
    /// </summary>
    public GameObject[] steps;

    private int curStep;

    /// <summary>
    /// Advancing does not show the next step or hide the current one; ShowCurGameTip and
    /// HideCurGameTip do that.
    /// </summary>
    public void OnFinsingStep()
    {
        curStep++;
        if (curStep>=steps.Length)
        {
            this.gameObject.SetActive(false);
            isShowed = true;
        }
    }
		
	void Start () {
        ShowGameTip();
    }

    /// <summary>
    /// 显示游戏提示
    /// </summary>
    void ShowGameTip()
    {
        for (int i = 0; i < steps.Length; i++)
        {
            if (i == curStep)
            {
                steps[i].gameObject.SetActive(true);
            }
            else
            {
                steps[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Both methods ignore an index past the last step.
    /// </summary>
    public void ShowCurGameTip()
    {
        if (curStep <steps.Length)
        {
            steps[curStep].gameObject.SetActive(true);
        }
    }

    public void HideCurGameTip()
    {
        if (curStep <steps.Length)
        {
            steps[curStep].gameObject.SetActive(false);

        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
