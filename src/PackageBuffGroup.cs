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

    private GameObject _goldObj;
    private GameObject _expObj;

    /// <summary>
    /// Collects the buff lines; AppendEmpty adds a newline only when text is already present.
    /// </summary>
    private StringBuilder _strBuilder;
    private long _endTime;

    private void Awake()
    {
        // The gold and exp icons are taken as the parents of their value texts, so each text must
        // sit under its icon object.
        if (null == _goldObj && null != goldValText) _goldObj = goldValText.transform.parent.gameObject;
        if (null == _expObj && null != expValText) _expObj = expValText.transform.parent.gameObject;
    }

    private void OnDisable()
    {
        // Stopping coroutines on disable ends the minute timer, which is restarted through
        // StartMinutesTimer.
        StopAllCoroutines();
    }

    public void StartMinutesTimer()
    {
        // A non-positive end time means there is no timed buff, so no timer runs.
        if (0 < _endTime)
        {
            StartCoroutine(OnProcess_Minute(_endTime));
        }
    }

    private IEnumerator OnProcess_Minute(long _end_tick)
    {
        // Refreshes the buff display once a minute until the end time has passed.
        while (CheckEndTime(_end_tick))
        {
            yield return new WaitForSeconds(60f);

            Init();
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
        // The clear gold value is the starting amount for gold, while exp starts at 0, and each
        // source then adds its share.
        _gold_val = _clear_gold_val;
        _exp_val = 0;

        AppendValue_ItemDuration(ref _gold_val, ref _exp_val);
        AppendValue_Event(ref _gold_val, ref _exp_val);
        AppendValue_GuildBuff(ref _gold_val, ref _exp_val);
        AppendValue_ActorLeaderSkill(ref _gold_val, ref _exp_val);

        // The result is true when either total is positive, so buff values are shown.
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
