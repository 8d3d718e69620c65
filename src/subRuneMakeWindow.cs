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

        public List<GDS_ClientDefine.GDS_RuneCraft> CraftList;
        public GDS_ClientDefine.GDS_RuneCraft CraftRune;
        public TooltipData_TitleDesc _TooltipDataTitleDesc;

        public int PriceDustCount;
        public int PriceJewelCount;
        public int HasDustCount;
        public int HasJewelCount;

        int runeGrade;
        int runeworkCost;

        public void SetRuneRandomGrade(RuneWorkShopWindow.RuneGradeType Grade)
        {
            // Outside the RandomRuneGrade bounds the grade is still stored, but the markers keep
            // their previous state.
            runeGrade = (int)Grade;

            //Grade
            if (runeGrade >= 0 && RandomRuneGrade.Length - 1 >= runeGrade)
            {
                for (int i = 0, imax = RandomRuneGrade.Length; i < imax; ++i)
                {
                    // Null markers are skipped, and at most one marker ends up active.
                    if (null != RandomRuneGrade[i])
                        RandomRuneGrade[i].SetActive((i == runeGrade));
                }
            }

            // Set info is refreshed after the grade changes so the display matches the new grade.
            if (_RuneSet != null)
            {
                SetRuneSetInfo(_RuneSet);
            }
        }

        /// <summary>
        /// Hides every grade marker and resets the grade to Low (0).
        /// </summary>
        public void Clear()
        {
            GradeClear();
            runeGrade = 0;
        }

		/// <summary>
		/// Strict comparison: owning exactly the price is enough.
		/// </summary>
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
		/// Only a null list counts as lacking; an empty list passes.
		/// </summary>
		public bool IsCraftListLack() {
			if (null == CraftList)
				return true;
			else 
				return false;
		}

		/// <summary>
		/// True only when dust, jewels and craft list are all sufficient and IsRuneMakeCost returns
		/// false.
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

        /// <summary>
        /// The cost is stored even when no text field is assigned.
        /// </summary>
        void SetCost(int cost)
        {
            runeworkCost = cost;

            if (null != text_runeCost)
            {
                text_runeCost.text = Helper_Account.ConvertGoodsNumber(cost);
            }
        }

        public void SetTooltipData(int TooltipIndex)
        {
            _TooltipDataTitleDesc.title = string.Format("item_runejewel_{0}", TooltipIndex);
        }
    }

    public RuneSetInfo _runeSetInfo;


    public void SetRuneSetInfo(GDS_ClientDefine.GDS_RuneSet _runeSet)
    {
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
}
