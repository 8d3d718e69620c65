/*
 * Shows and hides the selection effect and tooltip for a friend actor in a scenario battle.
 * SetSelecUI switches both at once. Showing the tooltip starts a coroutine that hides it after
 * tooltipDelayTime seconds. Any earlier pending timer is stopped first, so a single countdown is
 * pending at a time.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Battle Scene Script
/// - friend actor in event scenario
/// </summary>
public partial class BattleScenarioFriendActor : MonoBehaviour
{
    public ActorSlot actorSlotUI;
    public GameObject selectEffect;
    public GameObject selectTooltip;

    /// <summary>
    /// Handle of the pending auto-hide coroutine, or null when none is running. It is kept so that
    /// a new show or a hide can stop the old timer.
    /// </summary>
    IEnumerator _process_delay;
    BattleActorData _friendData;
    public float tooltipDelayTime = 5.0f;

    bool _isSummonFriend = true;

    /// <summary>
    /// Field index 2 clears the summon flag, and every other index leaves it unchanged.
    /// </summary>
    void OnBattleFieldClear(int _field_index)
    {
        if (_field_index == 2)
            _isSummonFriend = false;
    }
    void SetSelecUI(bool _active)
    {
        SetActiveTooltip(_active);
        SetActiveEffect(_active);
    }

    void SetActiveEffect(bool _active)
    {
        UIMgr.SetActive(selectEffect, _active);
    }

    IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(tooltipDelayTime);
        SetActiveTooltip(false);
    }

    /// <summary>
    /// 친구 영웅 안내 말풍선: 켜면 tooltipDelayTime 뒤에 저절로 꺼진다.
    /// </summary>
    void SetActiveTooltip(bool _active)
    {
        UIMgr.SetActive(selectTooltip, _active);

        // Stopping the old timer first means that showing the tooltip again restarts the countdown
        // from zero instead of hiding it early.
        if (null != _process_delay)
        {
            StopCoroutine(_process_delay);
            _process_delay = null;
        }

        // StartCoroutine cannot run on an inactive object, so the timer is skipped when the object
        // is inactive, and the tooltip then stays shown with no countdown.
        if (_active && gameObject.activeInHierarchy)
        {
            _process_delay = OnProcess_Delay();
            StartCoroutine(_process_delay);
        }
    }
}
