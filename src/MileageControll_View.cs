/*
 * Draws a mileage gauge and its rewards. The fill image and up to four stars come from where the
 * mileage sits between a minimum and a maximum. A localized text gets the mileage and the maximum,
 * and reward slots are filled from the mileage steps that TempleMgr returns. UpdateMilage is the
 * single public entry: it first hides the objects listed for clearing, then runs the gauge, star,
 * text and reward steps in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class MileageControll_View : MonoBehaviour, IMileageHandler
{
    #region Inspecter

    public Image ImageFillMount;
    public List<GameObject> StarHighLight;
    public LocalizeString TextMileage;
    public RewardItem RewardItem;
    public List<RewardItem> RewardItems;

    //초기화 시킬 오브젝트
    public List<GameObject> ClearObjects;
    public GameObject CurrentRewardState;

    /// <summary>
    /// Mileage type stored by the last UpdateMilage call.
    /// </summary>
    private eMileageType mileType;
    #endregion

    #region Function

    //마일리지 게이지 양
    void UpdateImageMountMileage(int nMileage, int minmileage, int maxmileage)
    {
        if (null != ImageFillMount)
        {
            ImageFillMount.fillAmount = ExtendMath.GetRatio(nMileage, minmileage, maxmileage);
        }
    }

    void ClearStart()
    {
        int n = StarHighLight.Count;
        for (int i = 0; i < n; i++)
        {
            UIMgr.SetActive(StarHighLight[i], false);
        }

    }
    // 마일리지 엄하는 스타 활성
    void UpdateStarHighLight(int nMileage, int minmileage, int maxmileage)
    {
        // All stars are hidden first, so a lower mileage than on the previous call leaves no stale
        // stars lit.
        ClearStart();

        int rateStartCount = 0;

        float fAmount = ExtendMath.GetRatio(nMileage, minmileage, maxmileage);

        // Quarter bands of the ratio: 0.6 falls in the second band and lights stars 0 and 1, below
        // 0.25 lights none, and 1.0 or more lights four. StarHighLight is indexed directly, so it
        // needs at least four entries when the gauge is full.
        if (fAmount >= 0.25f && fAmount < 0.50f)
        {
            rateStartCount = 1;
        }
        else if (fAmount >= 0.50f && fAmount < 0.75f)
        {
            rateStartCount = 2;
        }
        else if (fAmount >= 0.75f && fAmount < 1.00f)
        {
            rateStartCount = 3;
        }
        else if (fAmount >= 1.0f)
        {
            rateStartCount = 4;
        }

        for (int i = 0; i < rateStartCount; i++)
        {
            UIMgr.SetActive(StarHighLight[i], true);
        }
    }

    void ClearInitSetting()
    {
        int n = ClearObjects.Count;
        for (int i = 0; i < n; i++)
        {
            UIMgr.SetActive(ClearObjects[i], false);
        }
    }

    #endregion

    /// <summary>
    /// The gauge, its stars, "mileage/max" and the reward of the next step; a full gauge shows the
    /// reward state.
    /// </summary>
    public void UpdateMilage(int mileage, int minmileage, int maxmileage, eMileageType _mileType)
    {
        mileType = _mileType;
        ClearInitSetting();

        UpdateImageMountMileage(mileage, minmileage, maxmileage);
        UpdateStarHighLight(mileage, minmileage, maxmileage);

        if (null != TextMileage)
            TextMileage.SetParam(mileage.ToString(), maxmileage.ToString());

        List<GDS_ClientDefine.GDS_GachaMile> steps = TempleMgr.GetMileageSteps();
        // The next step is the first step, in list order, whose required mileage is above the
        // current one. At or past every step there is none, and RewardItem keeps what it showed
        // before.
        GDS_ClientDefine.GDS_GachaMile next = steps.Find(step => mileage < step.ReqMile);
        if (null != RewardItem && null != next)
            RewardItem.SetRewardItem(next.GachaItem);

        // Each slot shows the step at the same index; slots beyond the step count are hidden.
        for (int i = 0; null != RewardItems && i < RewardItems.Count; ++i)
        {
            UIMgr.SetActive(RewardItems[i].gameObject, i < steps.Count);
            if (i < steps.Count)
                RewardItems[i].SetRewardItem(steps[i].GachaItem);
        }

        // Shown only when the mileage has reached a positive maximum, so a zero maximum never
        // counts as full.
        UIMgr.SetActive(CurrentRewardState, 0 < maxmileage && maxmileage <= mileage);
    }
}
