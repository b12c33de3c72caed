/*
 * Tracks whether a pooled object can be reused. An object counts as prepared only while State is
 * PREPARED and its GameObject is inactive. Release deactivates it and Reset reactivates it.
 */
using UnityEngine;

/// <summary>
/// light weight class as recycling component
/// </summary>
public class BMRecycler : MonoBehaviour
{
    #region Variables
    public RECYCLE_STATE State = RECYCLE_STATE.PREPARED;
    #endregion

    #region Properties
    public bool IsPrepared
    {
        get
        {
            return State == RECYCLE_STATE.PREPARED && IsRecycleable;
        }
    }
    public virtual bool IsRecycleable
    {
        get
        {
            return !gameObject.activeSelf;
        }
    }
    #endregion

    #region Life Cycle
    public virtual void Release ()
    {
        gameObject.SetActive (false);
    }
    public virtual void Reset ()
    {
        gameObject.SetActive (true);
    }
    #endregion
}
