/*
 * Holds per-stage state: the current field, the field count, the last dead actor, and the
 * elapsed-second records with their tick baseline.
 */
using UnityEngine;
using System.Collections.Generic;


public abstract partial class BattleStage : MonoBehaviour
{
    #region Variables
    private BattleField _curBattleField = null;
    private int _maxBattleFieldCount = 0;
    #endregion

    #region Reference variables.
    private Actor _dieActor = null;
    #endregion

    #region battleElapseTime
    public List<int> battleElapseSecList = new List<int>();
    private long _startTime;
    #endregion
}
