using UnityEngine;

[System.Serializable]
public class Cyvotor_Curve 
{
    /// <summary>
    /// 螺旋曲线 t在 0 - 1之间
    /// </summary>
    /// <returns></returns>
    public static Vector2 GetSpiral2DPointAtTime(Vector2 startPoint, Vector2 endPoint, float spiralCount, float t)
    {
        Vector3 _linePoint = (endPoint - startPoint) * t + startPoint;

        float angle = spiralCount;
        float newAngle = angle - spiralCount * t;

        float x1 = (_linePoint.x - startPoint.x) * Mathf.Cos(newAngle) - (_linePoint.y - startPoint.y) * Mathf.Sin(newAngle) + startPoint.x;
        float y1 = (_linePoint.x - startPoint.x) * Mathf.Sin(newAngle) + (_linePoint.y - startPoint.y) * Mathf.Cos(newAngle) + startPoint.y;

        return new Vector2(x1, y1);
    }

	
	/// <summary>
	/// S曲线 t在 0 - 1之间（抛物线）
	/// </summary>
    /// <param name="startPoint"></param>
    /// <param name="endPoint">终点</param>
    /// <param name="height">取正数为上抛运动 负数为下抛运动</param>
    /// <param name="t"></param>
	/// <returns></returns>
    public static Vector3 GetParabola2DPointAtTime(Vector3 startPoint, Vector3 endPoint, float height, float t)
    {
        float x0 = startPoint.x;
        float y0 = startPoint.y;
        float x1 = endPoint.x;
        float y1 = endPoint.y;

        //求最高点。x2 = (x1-x0)/2 + x0;
        float disX = x1 - x0;
        // Start and end one above the other: no parabola in x, the point runs straight between them.
        if (disX == 0)
            return new Vector3(x0, y0 + (y1 - y0) * t, 0);
        // The raised point sits at mid x. It is the peak only when start and end y match.
        float x2 = x0 + disX / 2;

        float y2 = y0 + height;

        //求出a;
        float a = ((y0 - y1) * ((x0 * x0) - (x2 * x2)) - (y0 - y2) * ((x0 * x0) - (x1 * x1))) / ((x0 - x1) * ((x0 * x0) - (x2 * x2)) - (x0 - x2) * ((x0 * x0) - (x1 * x1)));

        //求出b;
        float b = ((y0 - y2) - a * (x0 - x2)) / ((x0 * x0) - (x2 * x2));

        //求出c;
        float c = y0 - b * x0 * x0 - a * x0;

        float tempX = startPoint.x + t * disX;
        float tempY = b * tempX * tempX + a * tempX + c;

        // z is always 0, whatever the input z.
        return new Vector3(tempX, tempY, 0);
    }


    /// <summary>
    /// 波动曲线（未实现，始终返回零向量）
    /// </summary>
    /// <param name="startPoint"></param>
    /// <param name="endPoint"></param>
    /// <param name="waveCount"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public static Vector3 GetWave2DPointAtTime(Vector3 startPoint, Vector3 endPoint, float waveCount, float t)
    {
        return Vector3.zero;
    }

}
