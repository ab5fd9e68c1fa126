/*
 * Holds path points that the editor draws as a magenta iTween path gizmo. The object deactivates
 * itself on Awake, and Start draws a fixed three-point line.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GameLevelLineInfo : MonoBehaviour {

    public List<Vector3> linePoints = new List<Vector3>();

    void Awake()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        Vector3[] points = new Vector3[3] { Vector3.zero, Vector3.one, new Vector3(2, 5, 7) };
        iTween.DrawLine(points);
    }

    void OnDrawGizmos()
    {
        iTween.DrawPath(linePoints.ToArray(), Color.magenta);
    }
}
