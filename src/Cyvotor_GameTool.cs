/*
 * Formats a count of seconds as zero-padded clock text, and sets or reads object layers. SetLayer
 * applies a layer to an object and, by recursion, to its whole child tree. GetGameObjectCamera
 * finds a camera whose culling mask covers an object's layer.
 */
using UnityEngine;
/// <summary>
/// 游戏相关的工具类
/// </summary>
public class Cyvotor_GameTool
{
    //转换时间格式
    public static string TimeString(int second)
    {
        // Defaults to the full hours:minutes:seconds form.
        return TimeString(second, 3);
    }

    public static string TimeString(int second, int strCount)
    {
        string h = "00";
        // Whole hours first; the remainder then gives minutes and seconds. For 3725: Hour 1,
        // Minute (3725-3600)/60 = 2, Second 5, giving "01:02:05".
        int Hour = second / 3600;
        if (Hour != 0)
        {
            // Single-digit values get a leading zero. Values of 100 or more keep all their digits,
            // so 360000 seconds gives "100:00:00".
            if (Hour.ToString().Length == 1)
            {
                h = "0" + Hour.ToString();
            }
            else
            {
                h = Hour.ToString();
            }
        }

        string m = "00";
        int Minute = (second - Hour * 3600) / 60;
        if (Minute != 0)
        {
            if (Minute.ToString().Length == 1)
            {
                m = "0" + Minute.ToString();
            }
            else
            {
                m = Minute.ToString();
            }
        }

        string s = "00";
        int Second = (second - Hour * 3600) - Minute * 60;
        if (Second != 0)
        {
            if (Second.ToString().Length == 1)
            {
                s = "0" + Second.ToString();
            }
            else
            {
                s = Second.ToString();
            }
        }

        // Shorter forms just drop the leading parts without folding them in, so 3725 with strCount
        // 2 gives "02:05".
        switch (strCount)
        {
            case 1:
                return s;
            case 2:
                return m + ":" + s;
            default://case 3
                return h + ":" + m + ":" + s;
        }
    }

    /// <summary>
    /// 设置图层
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layerName"></param>
    public static void SetLayer(GameObject go, string layerName)
    {

    }

    /// <summary>
    /// 设置图层
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layerID"></param>
    public static void SetLayer(GameObject go, int layerID)
    {
        SetLayer(go, layerID, true);
    }

    /// <summary>
    /// 设置图层
    /// </summary>
    /// <param name="go">设置的物体</param>
    /// <param name="layerID">图层id</param>
    /// <param name="setChildLayer">是否设置子物体</param>
    public static void SetLayer(GameObject go, int layerID, bool setChildLayer)
    {
        // Unity has only layers 0 to 31, so a higher id leaves the object unchanged.
        if (layerID > 31)
        {
            return;
        }

        go.layer = layerID;

        if (setChildLayer)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Transform child = go.transform.GetChild(i);
                // Recurses with setChildLayer true, so every descendant at any depth gets the
                // layer.
                SetLayer(child.gameObject, layerID, true);
            }
        }
    }

    public static Camera GetGameObjectCamera(GameObject obj) //獲得物體所在camera
    {
        if (Camera.allCameras.Length > 0)
        {
            for (int i = 0; i < Camera.allCameras.Length; i++)
            {
                Camera c = Camera.allCameras[i];
                int maskInt = c.cullingMask;
                int layerInt = obj.layer;
                // Scans all 32 mask bits, but only the bit at the object's layer index can match.
                // The first camera in Camera.allCameras order that renders that layer wins.
                for (int b = 0; b < 32; b++)
                {
                    int k = (maskInt >> b) & 1;
                    if (k == 1 && b == layerInt)
                    {
                        return c;
                    }
                }
            }

            // Reached when cameras exist but none renders the object's layer.
            return null;
        }
        return null;
    }

}
