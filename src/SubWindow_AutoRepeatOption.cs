/*
 * Repeat-battle options pop-up. It loads the three saved options for the current battle's map type
 * into the toggles; OK writes them back and closes. Scenario, daily, special dungeon and ancient
 * god raid maps each keep their own stored set, and only these four types load or save anything.
 * OK and Cancel report true or false through the static eventRepeatBattle, and closing drops all
 * its listeners.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System;

public partial class SubWindow_AutoRepeatOption : SubWindow
{
    /// <summary>
    /// Set to null on close, so listeners attached for one opening do not carry over to the next.
    /// </summary>
    public static event Action<bool> eventRepeatBattle;

    public Text title_Text;
    public Text desc_Text;

    public Toggle actorMaxLevel;
    public Toggle popup;
    public Toggle sellRune;

    /// <summary>
    /// Fixed map type of the battle that is current at open; None when there is no battle handle.
    /// </summary>
    private GDE_MapType _mapType;  

    /// <summary>
    /// Option values shared by loading, the toggles and saving.
    /// </summary>
    private bool _popup;
    private bool _sell_rune;
    private bool _actor_maxlevel;

    protected override void InitWindow()
    {
    }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.repeatBattleOption;
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        if(null != eventRepeatBattle)
        {
            eventRepeatBattle = null;
        }

        yield return null;
    }

    /// <summary>
    /// 현재 전투(battle handle)의 맵 종류로 저장된 반복 전투 옵션을 읽어 토글에 보인다.
    /// </summary>
    private void Init()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        _mapType = (null != handle) ? handle.fixedMapType : GDE_MapType.None;

        SetOption();
    }

    private void SetOption()
    {
        // None and End skip both the load and the toggle refresh.
        if(_mapType == GDE_MapType.None ||
            _mapType == GDE_MapType.End)
        {
            return;
        }

        switch(_mapType)
        {
            case GDE_MapType.Scenario: DataStorage.Battle.LoadRepeatBattleOption_Scenario(out _popup, out _sell_rune, out _actor_maxlevel); break;
            case GDE_MapType.Daily: DataStorage.Battle.LoadRepeatBattleOption_Daily(out _popup, out _sell_rune, out _actor_maxlevel); break;
            case GDE_MapType.SpecialDungeon: DataStorage.Battle.LoadRepeatBattleOption_SpecialDungeon(out _popup, out _sell_rune, out _actor_maxlevel); break;
            case GDE_MapType.AncientGodRaid: DataStorage.Battle.LoadRepeatBattleOption_AncientDungeon(out _popup, out _sell_rune, out _actor_maxlevel); break;
        }

        SetToggle();
    }

    private void SaveOption()
    {
        if(_mapType == GDE_MapType.None ||
            _mapType == GDE_MapType.End)
        {
            return;
        }

        // The toggles are read only here, at save time, so toggle changes count only once OK is
        // pressed.
        GetToggleOption();

        switch(_mapType)
        {
            case GDE_MapType.Scenario: DataStorage.Battle.SaveRepeatBattleOption_Scenario(_popup, _sell_rune, _actor_maxlevel); break;
            case GDE_MapType.Daily: DataStorage.Battle.SaveRepeatBattleOption_Daily(_popup, _sell_rune, _actor_maxlevel); break;
            case GDE_MapType.SpecialDungeon: DataStorage.Battle.SaveRepeatBattleOption_SpecialDungeon(_popup, _sell_rune, _actor_maxlevel); break;
            case GDE_MapType.AncientGodRaid: DataStorage.Battle.SaveRepeatBattleOption_AncientDungeon(_popup, _sell_rune, _actor_maxlevel); break;

        }        
    }

    private void SetToggle()
    {
        if(null != actorMaxLevel)
        {
            actorMaxLevel.isOn = _actor_maxlevel;
        }

        if(null != popup)
        {
            popup.isOn = _popup;
        }

        if(null != sellRune)
        {
            sellRune.isOn = _sell_rune;
        }
    }

    private void GetToggleOption()
    {
        if(null != actorMaxLevel)
        {
            _actor_maxlevel = actorMaxLevel.isOn;
        }

        if(null != popup)
        {
            _popup = popup.isOn;
        }

        if(null != sellRune)
        {
            _sell_rune = sellRune.isOn;
        }
    }

    public void OnClickOK()
    {
        if(null != eventRepeatBattle)
        {
            // The listener is told before the options are saved.
            eventRepeatBattle(true);
        }

        CloseSaveOption();
    }

    public void OnClickCancel()
    {
        if(null != eventRepeatBattle)
        {
            eventRepeatBattle(false);
        }

        // Cancel closes without saving, so the stored options stay as they were.
        CloseWindow();
    }

    private void CloseSaveOption()
    {
        SaveOption();

        CloseWindow();
    }
}
