/*
 * Holds one reward item display, set in the inspector, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MileageRewardItem : MonoBehaviour
{
    #region Inspecter

    public RewardItem RewardItem;

    #endregion
}
