/*
 * Craft panel of the rune workshop. RuneSetInfo holds the panel's UI references and the craft data
 * of the chosen set. SetRuneSetInfo gathers the craft rows whose result belongs to the set, sorts
 * them by id, and takes the row at runeGrade. It then fills the name, icon, options, jewel, dust
 * and gold prices, and the held amounts. SetRuneRandomGrade changes the grade and recomputes.
 * OnClickCraft sends the craft request only when every check passes and a row exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class subRuneMakeWindow : MonoBehaviour
{
    [Serializable]
    public partial struct RuneSetInfo
    {
        public GDS_ClientDefine.GDS_RuneSet _RuneSet;
        public UIAssetIcon RuneSetInfo_Image;
        public Text text_AbilityType_One;
        public Text text_AbilityType_Two;
        public Text text_runeCost;
        public LocalizeString text_name;

        //craft ingredient
        public List<RuneIngredientUI> runeIngredient;
        public GameObject[] RandomRuneGrade;

        /// <summary>
        /// Rebuilt on every SetRuneSetInfo and sorted by id. Index 0, 1, 2 are the Low, Middle,
        /// High rows.
        /// </summary>
        public List<GDS_ClientDefine.GDS_RuneCraft> CraftList;
        /// <summary>
        /// Null when the set has no row at the chosen grade.
        /// </summary>
        public GDS_ClientDefine.GDS_RuneCraft CraftRune;
        public TooltipData_TitleDesc _TooltipDataTitleDesc;

        /// <summary>
        /// Read when SetRuneSetInfo runs. These and the held counts below stay as they are until it
        /// runs again.
        /// </summary>
        public int PriceDustCount;
        public int PriceJewelCount;
        public int HasDustCount;
        public int HasJewelCount;

        /// <summary>
        /// 0 Low, 1 Middle, 2 High. It starts at 0, and Clear resets it to 0.
        /// </summary>
        int runeGrade;
        /// <summary>
        /// Gold price of the current row, or 0 when there is none.
        /// </summary>
        int runeworkCost;

        /// <summary>
        /// A grade outside the marker array leaves the markers unchanged, but the craft data is
        /// still recomputed.
        /// </summary>
        public void SetRuneRandomGrade(RuneWorkShopWindow.RuneGradeType Grade)
        {
            runeGrade = (int)Grade;

            //Grade
            if (runeGrade >= 0 && RandomRuneGrade.Length - 1 >= runeGrade)
            {
                for (int i = 0, imax = RandomRuneGrade.Length; i < imax; ++i)
                {
                    if (null != RandomRuneGrade[i])
                        RandomRuneGrade[i].SetActive((i == runeGrade));
                }
            }

            // Before the first set is chosen, there is nothing to recompute.
            if (_RuneSet != null)
            {
                SetRuneSetInfo(_RuneSet);
            }
        }

        /// <summary>
        /// Hides the markers and returns to Low. The set data stays.
        /// </summary>
        public void Clear()
        {
            GradeClear();
            runeGrade = 0;
        }

		public bool IsDustLack() {
			if (HasDustCount < PriceDustCount)
				return true;
			return false;
		}

		public bool IsJewelLack() {
			if (HasJewelCount < PriceJewelCount)
				return true;
			return false;
		}

		/// <summary>
		/// Only null counts. Once SetRuneSetInfo has run, the list exists even if it is empty.
		/// </summary>
		public bool IsCraftListLack() {
			if (null == CraftList)
				return true;
			else 
				return false;
		}

		/// <summary>
		/// True only when dust, jewels, the craft list and gold are all sufficient. OnClickCraft
		/// treats true as permission to craft.
		/// </summary>
		public bool IsUnableRuneCraft() {
			if (!IsDustLack() && !IsJewelLack() && !IsCraftListLack() && !IsRuneMakeCost())
				return true;
			return false;
		}

        void GradeClear()
        {
            for (int i = 0, imax = RandomRuneGrade.Length; i < imax; ++i)
            {
                if (null != RandomRuneGrade[i])
                    RandomRuneGrade[i].SetActive(false);
            }
        }

        void SetCost(int cost)
        {
            runeworkCost = cost;

            if (null != text_runeCost)
            {
                text_runeCost.text = Helper_Account.ConvertGoodsNumber(cost);
            }
        }

        /// <summary>
        /// Only the title is set. Index 2 gives "item_runejewel_2".
        /// </summary>
        public void SetTooltipData(int TooltipIndex)
        {
            _TooltipDataTitleDesc.title = string.Format("item_runejewel_{0}", TooltipIndex);
        }

        /// <summary>
        /// The craft of a set at the chosen grade: its two options, its jewel, dust and gold price
        /// against what the account holds.
        /// </summary>
        public void SetRuneSetInfo(GDS_ClientDefine.GDS_RuneSet _runeSet)
        {
            _RuneSet = _runeSet;

            CraftList = new List<GDS_ClientDefine.GDS_RuneCraft>();
            foreach (GDS_ClientDefine.GDS_RuneCraft craft in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneCraftMgr>().DataList.Values)
            {
                GDS_ClientDefine.GDS_Rune result = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(craft.ResultRune);
                if (null != result && result.RuneSet == _runeSet.ID)
                    CraftList.Add(craft);
            }
            CraftList.Sort((GDS_ClientDefine.GDS_RuneCraft _left, GDS_ClientDefine.GDS_RuneCraft _right) => _left.ID.CompareTo(_right.ID));

            // 등급 순서대로 : Low, Middle, High
            CraftRune = (runeGrade < CraftList.Count) ? CraftList[runeGrade] : null;

            if (null != RuneSetInfo_Image)
                RuneSetInfo_Image.LoadImage(_runeSet.IconPath);
            // The name key is built from the icon path.
            if (null != text_name)
                text_name.SetLocaleKey("rune_" + _runeSet.IconPath);
            if (null != text_AbilityType_One)
                text_AbilityType_One.text = LocalizeMgr.GetLocalizeString("skill_" + _runeSet.Set2PassiveSkill);
            if (null != text_AbilityType_Two)
                text_AbilityType_Two.text = LocalizeMgr.GetLocalizeString("skill_" + _runeSet.Set4PassiveSkill);

            PriceDustCount = (null != CraftRune) ? CraftRune.ReqRuneDustCount : 0;
            PriceJewelCount = (null != CraftRune) ? CraftRune.ReqRuneJewelCount : 0;
            // Dust held is read even when there is no row.
            HasDustCount = CurrencyMgr.Instance.GetCurrency(GDE_PriceType.RuneDust);
            HasJewelCount = (null != CraftRune) ? ItemInfoMgr.Instance.GetItemCount(CraftRune.ReqRuneJewel) : 0;
            SetCost((null != CraftRune) ? CraftRune.ReqGold : 0);

            if (null != runeIngredient && 0 < runeIngredient.Count)
            {
                GDS_ClientDefine.GDS_RuneJewel jewel = (null != CraftRune) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneJewel>(CraftRune.ReqRuneJewel) : null;
                // The first ingredient UI shows the jewel and the second the dust, each as held
                // against price.
                runeIngredient[0].SetIngrdient(null != jewel ? jewel.IconPath : null, HasJewelCount, PriceJewelCount);
                if (1 < runeIngredient.Count)
                    runeIngredient[1].SetIngrdient("item_rune_dust", HasDustCount, PriceDustCount);
            }
        }

        /// <summary>
        /// True while the gold for the craft is lacking.
        /// </summary>
        public bool IsRuneMakeCost()
        {
            // Reads gold live on each call, while dust and jewel counts are the values stored by
            // SetRuneSetInfo.
            return CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold) < runeworkCost;
        }
    }

    /// <summary>
    /// Public field of a struct type, so calls through it, here and in RuneWorkShopWindow, change
    /// this stored value in place.
    /// </summary>
    public RuneSetInfo _runeSetInfo;


    public void SetRuneSetInfo(GDS_ClientDefine.GDS_RuneSet _runeSet)
    {
        // A null set leaves the panel as it was.
        if (null != _runeSet)
        {
            _runeSetInfo.SetRuneSetInfo(_runeSet);
        }
    }

    public void SetTooltipData(int TooltipIndex)
    {
        _runeSetInfo.SetTooltipData(TooltipIndex);
    }

    public void Clear()
    {
        _runeSetInfo.Clear();
    }

    /// <summary>
    /// Crafts the chosen set at the chosen grade when everything it takes is there.
    /// </summary>
    public void OnClickCraft()
    {
        // When no row exists, all prices are 0 and the checks pass. The null test keeps a request
        // from being sent without a row.
        if (_runeSetInfo.IsUnableRuneCraft() && null != _runeSetInfo.CraftRune)
            RuneDataMgr.Instance.TryRuneCraft(_runeSetInfo.CraftRune.ID);
    }
}
