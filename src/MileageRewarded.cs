/*
 * Holds the reward slot that subwindowMileage fills with the item just claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MileageRewarded : MonoBehaviour
{
    #region Inspecter

    public MileageRewardItem MileageRewardItems;

    #endregion
}
