/*
 * Wraps one serialized boolean. isTrue is virtual so subclasses can compute the answer
 * differently.
 */
using UnityEngine;

[System.Serializable]
public class BooleanBase
{
    [HideInInspector]
    [SerializeField]
    protected bool m_booleanValue;
    public bool booleanValue
    {
        get { return m_booleanValue; }
    }

    public virtual bool isTrue()
    {
        return m_booleanValue;
    }
}
