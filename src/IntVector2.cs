/*
 * Mutable integer coordinate pair that Unity serializes through hidden fields. New returns a
 * separate instance, so changes to the copy leave the original untouched.
 */
using UnityEngine;
using System;

/// <summary>
/// 整型坐标
/// </summary>
[Serializable]
public class IntVector2
{
    [HideInInspector]
    [SerializeField]
    private int m_x;
    [HideInInspector]
    [SerializeField]
    private int m_y;

    /// <summary>
    /// 坐标
    /// </summary>
    public IntVector2()
    {
        m_x = 0;
        m_y = 0;
    }

    /// <summary>
    /// 坐标
    /// </summary>
    /// <param name="newX">坐标x</param>
    /// <param name="newY">坐标y</param>
    public IntVector2(int newX, int newY)
    {
        m_x = newX;
        m_y = newY;
    }

    public int x
    {
        get { return m_x; }
        set { m_x = value; }
    }

    public int y
    {
        get { return m_y; }
        set { m_y = value; }
    }

    public IntVector2 New()
    {
        return new IntVector2(this.x, this.y);
    }
}
