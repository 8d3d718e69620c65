/*
 * Shows the gold and exp bonus currently active for the account, with a tooltip that lists where
 * each part comes from. Init resets the text buffer and end time, then FindBuffVal adds up four
 * sources in a fixed order: running daily gem packages, running map events, the guild buff and the
 * team leader's skill. Each source appends a localized line, and timed sources pull _endTime
 * toward their earliest end. StartMinutesTimer then reruns Init once a minute until that end
 * passes, and OnDisable stops the timer.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public partial class PackageBuffGroup : MonoBehaviour
{
    public LocalizeString goldValText;
    public LocalizeString expValText;
    public GameObject buffEmpty;
    public TooltipData_TitleDesc buffTooltip;

    /// <summary>
    /// These are the parents of the gold and exp texts, toggled as whole rows and found once in
    /// Awake.
    /// </summary>
    private GameObject _goldObj;
    private GameObject _expObj;

    private StringBuilder _strBuilder;
    /// <summary>
    /// Holds the DateTime ticks of the earliest end among the timed sources found by the last Init;
    /// 0 means none was found.
    /// </summary>
    private long _endTime;

    private void Awake()
    {
        if (null == _goldObj && null != goldValText) _goldObj = goldValText.transform.parent.gameObject;
        if (null == _expObj && null != expValText) _expObj = expValText.transform.parent.gameObject;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Init must run first because it sets _endTime; when no timed source was found, nothing
    /// starts.
    /// </summary>
    public void StartMinutesTimer()
    {
        if (0 < _endTime)
        {
            StartCoroutine(OnProcess_Minute(_endTime));
        }
    }

    private IEnumerator OnProcess_Minute(long _end_tick)
    {
        // The loop keeps the tick it started with, even if Init changes _endTime. Example: with 90
        // s left, it waits 60 s and refreshes, sees 30 s left, then waits and refreshes again, so
        // the last refresh can land up to a minute after the end.
        while (CheckEndTime(_end_tick))
        {
            yield return new WaitForSeconds(60f);

            Init();
        }
    }

    /// <summary>
    /// Shows the gold and exp bonus the account has now (on top of _clear_gold_val), with the
    /// sources listed in the tooltip; the shortest lasting source restarts the minute timer.
    /// </summary>
    public void Init(int _clear_gold_val = 0)
    {
        // A fresh builder each pass makes the tooltip hold only the lines found this time.
        _strBuilder = new StringBuilder();
        _endTime = 0;
        // All rows are hidden first, and one of the two branches below turns the right ones back
        // on.
        CloseIcon();

        int goldVal, expVal;
        if (FindBuffVal(_clear_gold_val, out goldVal, out expVal))
        {
            // Example: a clear gold of 0 plus a running 10 gold event shows the gold row only.
            UIMgr.SetActive(_goldObj, 0 < goldVal);
            UIMgr.SetActive(_expObj, 0 < expVal);
            if (null != goldValText) goldValText.SetParam(goldVal.ToString());
            if (null != expValText) expValText.SetParam(expVal.ToString());
        }
        else
        {
            UIMgr.SetActive(buffEmpty, true);
        }

        if (null != buffTooltip)
        {
            // The tooltip is written even when it is empty, so lines from an earlier pass do not
            // remain.
            buffTooltip.SetData("ui_buff_title", _strBuilder.ToString(), false);
        }
    }

    /// <summary>
    /// True while the end tick lies ahead.
    /// </summary>
    private bool CheckEndTime(long _end_tick)
    {
        return System.DateTime.Now.Ticks < _end_tick;
    }

    private void SetEndTime(System.DateTime _end_date)
    {
        // Keeps the earliest end: ends of 15:00 and then 12:00 leave 12:00's ticks. A value of 0
        // counts as unset, so the first end is always taken.
        if (0 == _endTime || _end_date.Ticks < _endTime)
        {
            _endTime = _end_date.Ticks;
        }
    }

    private void AppendLine(string _local_key, int _value)
    {
        // A newline is added only when text is already present, so lines are separated without a
        // leading break.
        AppendEmpty();
        _strBuilder.Append(LocalizeMgr.GetLocalizeString(_local_key, _value.ToString()));
    }

    /// <summary>
    /// Daily gem packages still running add their exp or gold bonus.
    /// </summary>
    private void AppendValue_ItemDuration(ref int _gold_val, ref int _exp_val)
    {
        System.DateTime now = System.DateTime.Now;
        List<ItemDurationData> list = ShopMgr.Instance.itemDurationList;
        for (int i = 0; i < list.Count; ++i)
        {
            // Expired durations are skipped, and only shop rows of the daily gem package goods
            // type are looked up further.
            if (list[i].endDate <= now)
                continue;

            GDS_ClientDefine.GDS_Shop shop = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(list[i].itemID);
            GDS_ClientDefine.GDS_ShopDailyGemPackage package = (null != shop && GDE_ShopGoodsType.DailyGemPackage == shop.GoodsType)
                ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ShopDailyGemPackage>(shop.GoodsID) : null;
            if (null == package)
                continue;

            // Packages with another bonus type add nothing, list nothing and do not affect the end
            // time.
            if (GDE_PackageBonusType.BonusExp == package.PackageBonusType)
                _exp_val += package.PackageBonus;
            else if (GDE_PackageBonusType.BonusGold == package.PackageBonusType)
                _gold_val += package.PackageBonus;
            else
                continue;

            AppendLine(shop.InName, package.PackageBonus);
            SetEndTime(list[i].endDate);
        }
    }

    /// <summary>
    /// Running map exp and gold events add their value.
    /// </summary>
    private void AppendValue_Event(ref int _gold_val, ref int _exp_val)
    {
        System.DateTime now = System.DateTime.Now;
        List<GameEventData> list = GameEventMgr.Instance.gameEventList;
        for (int i = 0; i < list.Count; ++i)
        {
            GameEventData data = list[i];
            if (now < data.startTime || data.endTime <= now)
                continue;

            if (GDE_EventType.EventMapExpUp == data.eventType)
                _exp_val += data.eventValue;
            else if (GDE_EventType.EventMapGoldUp == data.eventType)
                _gold_val += data.eventValue;
            else
                continue;

            // The localize key is built from the enum name, for example ui_event_EventMapExpUp.
            AppendLine("ui_event_" + data.eventType, data.eventValue);
            SetEndTime(data.endTime);
        }
    }

    private void AppendValue_GuildBuff(ref int _gold_val, ref int _exp_val)
    {
        // The guild buff sets no end time, so it never shortens the timer.
        GDS_ClientDefine.GDS_GuildBuff buff = GameEventMgr.FindGuildBuff();
        if (null == buff)
            return;

        _gold_val += buff.BonusGold;
        _exp_val += buff.BonusExp;
        // Both bonuses are added, but the tooltip line shows only the larger one; for example,
        // gold 5 and exp 10 show 10.
        AppendLine(buff.InName, Mathf.Max(buff.BonusGold, buff.BonusExp));
    }

    /// <summary>
    /// The leader of the current team adds the reward gold ratio of its leader skill.
    /// </summary>
    private void AppendValue_ActorLeaderSkill(ref int _gold_val, ref int _exp_val)
    {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        if (null == team || null == team.actorArray)
            return;

        // Only the first actor that is team leader with its leader skill on is used. A missing
        // skill row, or any outcome for that actor, ends the search.
        for (int i = 0; i < team.actorArray.Length; ++i)
        {
            ActorData actor = team.actorArray[i];
            if (null == actor || !actor.IsTeamLeader || !actor.isLeaderSkill)
                continue;

            GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(actor.leaderSkill);
            if (null == skill)
                return;

            int value = 0;
            // Either passive slot may carry the gold ratio, and their rounded values add up; for
            // example, 4.6 and 2.2 give 5 + 2 = 7.
            if (GDE_AbilityType.RatioRewardGold == skill.PassiveAbilityType1) value += Mathf.RoundToInt(skill.PassiveAbility1);
            if (GDE_AbilityType.RatioRewardGold == skill.PassiveAbilityType2) value += Mathf.RoundToInt(skill.PassiveAbility2);
            if (0 < value)
            {
                _gold_val += value;
                AppendLine(skill.InName, value);
            }
            return;
        }
    }

    private void CloseIcon()
    {
        UIMgr.SetActive(_goldObj, false);
        UIMgr.SetActive(_expObj, false);
        UIMgr.SetActive(buffEmpty, false);
    }

    private bool FindBuffVal(int _clear_gold_val, out int _gold_val, out int _exp_val)
    {
        _gold_val = _clear_gold_val;
        _exp_val = 0;

        AppendValue_ItemDuration(ref _gold_val, ref _exp_val);
        AppendValue_Event(ref _gold_val, ref _exp_val);
        AppendValue_GuildBuff(ref _gold_val, ref _exp_val);
        AppendValue_ActorLeaderSkill(ref _gold_val, ref _exp_val);

        // Returns true when either total is positive, and that includes the clear gold passed in.
        return (0 < _gold_val || 0 < _exp_val) ? true : false;
    }

    private void AppendEmpty()
    {
        if (false == string.IsNullOrEmpty(_strBuilder.ToString()))
        {
            _strBuilder.Append("\n");
        }
    }
}
