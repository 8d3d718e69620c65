/*
 * Declares the field list, placed under the stage or created by InitBattleFieldList when it is
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class BattleStage : MonoBehaviour
{
    #region Variables (unity specific)
    public List<BattleField> battleFieldList;
    #endregion
}
