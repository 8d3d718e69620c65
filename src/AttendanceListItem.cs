using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AttendanceListItem : MonoBehaviour
{
    public Animator clearAni;  
    public GameObject todayEffectImage;

    public RewardItem rewardItem;
    public Text dayText;
    
    //--------------------------------
    private GDS_ClientDefine.GDS_Check_Attendance _attendanceScript = null;

    //--------------------------------

    private IEnumerator OnProcess_Ani()
    {
        // The clear animation starts half a second after this coroutine begins.
        yield return new WaitForSeconds(0.5f);
        clearAni.enabled = true;
    }

    /// <summary>
    /// One day's reward (the sheet names no count: a day gives one of its item or hero); a checked
    /// day shows cleared, today's new check plays its clear after a moment.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Check_Attendance _script, int _day, bool _is_clear, bool _is_today)
    {
        _attendanceScript = _script;

        if (null != rewardItem)
        {
            rewardItem.Clear();
            Helper_Item.SetReward(rewardItem, _script.RewardType, _script.Reward, 1, true);
        }

        if (null != dayText)
            dayText.text = _day.ToString();

        UIMgr.SetActive(todayEffectImage, _is_today);

        if (null != clearAni)
        {
            clearAni.enabled = _is_clear && !_is_today;
            if (_is_today && gameObject.activeInHierarchy)
                StartCoroutine(OnProcess_Ani());
        }
    }
}
