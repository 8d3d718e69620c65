using System.Collections;
using UnityEngine;
using GDS_ClientDefine;

/// <summary>
/// Tooltip for one rune. Callers fill the static data field before the window opens.
/// </summary>
public class SubWindow_RuneInfoTooltip : SubWindow
{
    public RuneSetUI runeSetUI = null;
    public LocalizeString noticeText = null;

    private RectTransform _tooltipTransform = null;

    public Vector2 firstClearUIPos = Vector2.zero;
    public float delayTime = 3f;

    /// <summary>
    /// When this is false, a tap does not close the window. This lets a first-clear notice stay on
    /// screen for delayTime seconds.
    /// </summary>
    bool _isTouch = true;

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
    /// This is static, so it holds only one request at a time. It is cleared on close, so it has to
    /// be filled again before each open.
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

            // A first-clear tooltip can only be closed after the delay. A rune with RuneId 1 or
            // less can't be closed by touch at all.
            _isTouch = !data.isFirstClear && 1 < data.runeData.RuneId;
            if (data.isFirstClear)
            {
                StartCoroutine(OnProcess_Delay());
            }

            if (data.isFirstClear &&
                null != noticeText)
            {
                GDS_Map _map_script = Helper_Map.GetRuneDungeonMap();

                if (null != _map_script)
                {
                    _tooltipTransform = null != _tooltipTransform ? _tooltipTransform : GetComponent<RectTransform>();
                    // A rune with a FactionId above zero uses the rune-set name as the enemy name.
                    // Otherwise the name of the rune dungeon map is used.
                    bool _is_faction = data.runeData.FactionId > 0;
                    string _enemy_name = _is_faction ? CommonTextData.runeSetNameDic[data.runeData.AbilityInfo.Id] : _map_script.Name;
                    noticeText.SetLocaleKey(_is_faction ? "ui_rune_change_message_3_2" : "ui_rune_enchant_complete_desc_2", new string[] { _enemy_name });
                    // The first-clear layout moves the tooltip to firstClearUIPos. The window is
                    // not moved back on close.
                    _tooltipTransform.anchoredPosition = firstClearUIPos;

                    if (RuneDataMgr.Instance.SlotEmptyCount == 0)
                    {
                        //획득시 슬롯비었으면 가이드는 나오지 않음.
                        data.inName = GuideMessageTable.GetGuideTemplateTable.GetGuideTemplateEx(GuideMessageType.GuideMessageType_Error10491).GuideMessage;
                    }
                    else
                    {
                        data.inName = string.Empty;
                    }
                   
                }
            }
        }
        else
        {
            if (null != runeSetUI)
            {
                runeSetUI.Init(data.runeScript, data.runeAbilityInfo);
            }
        }

        yield return null;
    }

    override protected IEnumerator OnProcess_Close()
    {
        data.Clear();

        yield return null;
    }

    public void OnCloseWindow()
    {
        if(_isTouch)
        {
            CloseWindow();
        }
    }
	
    IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(delayTime);

        _isTouch = true;
    }
}
