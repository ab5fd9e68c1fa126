/*
 * Draws a shot path with the line renderer, adding evenly spaced vertices along long segments, and
 * tints the line and marker image with one colour while moving the marker and trail particles to
 * the path's end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameShootingLine : MonoBehaviour
{
    public LineRenderer line;
    public Image point;
    public ParticleSystem trailParticles;
    public float dis = 256;
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void ShowLine(List<Vector3> path, Color lineColor)
    {
        // Paths with fewer than two points return early, leaving the line and the object's active
        // state unchanged.
        if (path.Count <= 1)
        {
            return;
        }
        gameObject.SetActive(true);
        // Count restarts at zero and grows by one before each SetPosition.
        line.positionCount = 0;
        int pos = 0;
        for (int i = 0; i < path.Count; i++)
        {
            Vector3 p0 = path[i];
            line.positionCount += 1;
            line.SetPosition(pos, p0);
            pos++;
            if (i < path.Count - 1)
            {
                Vector3 p1 = path[i + 1];
                // With dis 256, an 800-unit segment gives c = 3, adding points at 256 and 512;
                // segments under 512 add none.
                int c = Mathf.FloorToInt(Vector3.Distance(p0, p1) / dis);
                for (int j = 0; j < c - 1; j++)
                {
                    Vector3 p = p0 + (p1 - p0).normalized * (j + 1) * dis;
                    line.positionCount += 1;
                    line.SetPosition(pos, p);
                    pos++;
                }
            }
        }
        line.startColor = line.endColor = lineColor;
        point.color = lineColor;
        // The last path point is set as a local position for both objects.
        point.transform.localPosition = trailParticles.transform.localPosition = path[path.Count - 1];
    }
}
