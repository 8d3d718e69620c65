/*
 * Shows rune details from the static data field; the opener sets it before showing the tooltip and
 * Close clears it. A normal rune goes through its RuneData, while a fixed-rune entry uses the
 * ability info and the rune sheet row. A first-clear tooltip names the last played map in a
 * notice, moves to firstClearUIPos and ignores close touches until delayTime seconds pass.
 */
using System.Collections;
using UnityEngine;
using GDS_ClientDefine;

public class SubWindow_RuneInfoTooltip : SubWindow
{
    public RuneSetUI runeSetUI = null;
    public LocalizeString noticeText = null;

    private RectTransform _tooltipTransform = null;

    public Vector2 firstClearUIPos = Vector2.zero;
    public float delayTime = 3f;

    bool _isTouch = true;

    /// <summary>
    /// Each SetData clears every field first, so flags such as isFirstClear or inName must be set
    /// after calling it.
    /// </summary>
    public struct RuneInfoData
    {
        public RuneData runeData;
        public GDS_Rune runeScript;
        public RuneAbilityInfo runeAbilityInfo;
        public bool isFirstClear;
        public bool isFixedRuneInfo;
        public string inName;

        public void SetData(RuneData _rune_data)
        {
            Clear();
            runeData = _rune_data;
        }

        public void SetData(GDS_Rune _rune_script, RuneAbilityInfo _rune_abilty_info = null, bool _is_fixed_rune = false)
        {
            Clear();
            runeScript = _rune_script;
            runeAbilityInfo = _rune_abilty_info;
            isFixedRuneInfo = _is_fixed_rune;
        }

        public void Clear()
        {
            runeData = null;
            runeScript = null;
            runeAbilityInfo = null;
            isFirstClear = false;
            isFixedRuneInfo = false;
            inName = string.Empty;
        }
    }
    /// <summary>
    /// Static and a struct, so it must be changed through this field, not a copy of it.
    /// </summary>
    public static RuneInfoData data;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.runeTooltip;
    }

    override protected void InitWindow()
    {
    }

    override protected IEnumerator OnProcess_Open()
    {
        if (!data.isFixedRuneInfo)
        {
            if (null != runeSetUI)
            {
                runeSetUI.Init(data.runeData,true);
            }

            // A first-clear tooltip can only be closed after the delay. A rune with id 1 or less
            // can't be closed by touch at all.
            _isTouch = !data.isFirstClear && 1 < data.runeData.runeID;
            if (data.isFirstClear)
            {
                StartCoroutine(OnProcess_Delay());
            }

            if (data.isFirstClear &&
                null != noticeText)
            {
                // The notice names the map the rune was won on, the last one played.
                GDS_Map _map_script = GameDataSheetManager.GetData<GDS_Map>(AdventureDataMgr.Instance.lastMapId);

                if (null != _map_script)
                {
                    // The RectTransform is fetched once and reused.
                    _tooltipTransform = null != _tooltipTransform ? _tooltipTransform : GetComponent<RectTransform>();
                    noticeText.SetLocaleKey("ui_rune_enchant_complete_desc_2", new string[] { LocalizeMgr.GetLocalizeString(_map_script.InName) });
                    _tooltipTransform.anchoredPosition = firstClearUIPos;
                    data.inName = string.Empty;
                }
            }
        }
        else
        {
            if (null != runeSetUI)
            {
                runeSetUI.Init(data.runeAbilityInfo, data.runeScript);
            }
        }

        yield return null;
    }

    override protected IEnumerator OnProcess_Close()
    {
        // After this clear the opener has to fill data again before the next open.
        data.Clear();

        yield return null;
    }

    /// <summary>
    /// Touches are ignored while _isTouch is false.
    /// </summary>
    public void OnCloseWindow()
    {
        if(_isTouch)
        {
            CloseWindow();
        }
    }
	
    /// <summary>
    /// Runs once per first-clear open and then re-enables touch closing.
    /// </summary>
    IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(delayTime);

        _isTouch = true;
    }
}
