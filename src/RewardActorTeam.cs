/*
 * Shows the exp bars and level-up marks of the team's actors after a battle. SetActorExp drives
 * one exp bar per non-null actor in _actorDataArray, up to the number of slots. When a bar reports
 * that its motion ended, OnEndExpMotion finds that actor's slot, shows its level-up mark if its
 * level changed, and starts a coroutine at most once. After an optional delay, that coroutine
 * raises eventEndMotion. OnDisable unhooks the bars and lets the coroutine start again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class RewardActorTeam : MonoBehaviour
{
    public List<ActorSlotUI> actorSlotList;
    public List<ExpBarUI> actorExpList;
    public List<GameObject> actorLevelUPList;
    public List<GameObject> levelUPEffectList;

    private ActorData[] _actorDataArray;
    private IEnumerator _teamLevelUPFunc;

    public float delaySec = 1f;

    public void SetActorExp(float _trans_time)
    {
        if (null != _actorDataArray && 0 < _actorDataArray.Length)
        {
            // Bars are filled in the order of non-null actors, so a null entry leaves no gap. The
            // loop stops once the bar count reaches the slot count.
            int slotCount = actorSlotList.Count;
            int index = 0;

            for (int i = 0, count = _actorDataArray.Length; i < count; ++i)
            {
                ActorData actorData = _actorDataArray[i];
                if (null != actorData)
                {
                    // actorExpList is indexed by the compacted index, so it needs at least as many
                    // entries as the number of bars filled.
                    actorExpList[index].PlayNextState(actorData.actorLevel, actorData.actorExp, actorData.actorMinExp, actorData.actorMaxExp, _trans_time);

                    ++index;

                    if (slotCount <= index)
                    {
                        break;
                    }
                }
            }
        }
    }

    public event Action eventEndMotion;
    public void SetActiveLevelUPEffect(bool _active)
    {
        if (null != levelUPEffectList)
        {
            for (int i = 0, count = levelUPEffectList.Count; i < count; ++i)
            {
                UIMgr.SetActive(levelUPEffectList[i], _active);
            }
        }
    }

    private void UpdateSlotDeactive(int _slot_Index)
    {
        // Hides slots from _slot_Index to the end; for example, index 3 with 5 slots hides slots 3
        // and 4. An index of 0 leaves every slot as it is.
        if (0 < _slot_Index)
        {
            for (int i = actorSlotList.Count, index = _slot_Index; index < i; ++index)
            {
                actorSlotList[index].gameObject.SetActive(false);
            }
        }
    }

    private void OnEndExpMotion(UInt64 _serial_id)
    {
        float actorExpMotionTime = 0f;

        // idx is -1 when no slot holds that serial id. The slot index is also used in
        // _actorDataArray, so the slots and the actor array must be in the same order.
        int idx = actorSlotList.FindIndex(slotUI => (slotUI.slotData.actorData.actorSerialID == _serial_id));

        // The level-up mark is considered only when the actor array and both level-up lists have
        // the same length.
        if (0 <= idx && idx < actorLevelUPList.Count
            && _actorDataArray.Length == actorLevelUPList.Count
			&& _actorDataArray.Length == levelUPEffectList.Count)
        {
            if (_actorDataArray[idx].beforeLevel != _actorDataArray[idx].actorLevel)
            {
                UIMgr.SetActive(actorLevelUPList[idx], true);
                // A level change delays the end event by delaySec, so the mark is on screen before
                // it fires.
                actorExpMotionTime = delaySec;
            }
        }

        // Only the first bar to finish starts the coroutine, so only its delay counts; later bars
        // can still show their marks.
        if (null == _teamLevelUPFunc)
        {
            _teamLevelUPFunc = OnProcess_TeamLevelUP(actorExpMotionTime);
            StartCoroutine(_teamLevelUPFunc);
        }
    }

    private IEnumerator OnProcess_TeamLevelUP(float _delay_sec)
    {
        if (0f < _delay_sec)
        {
            yield return new WaitForSeconds(_delay_sec);
        }

        if (null != eventEndMotion)
        {
            eventEndMotion();
        }
    }

    private void OnDisable()
    {
        if (null != actorExpList && 0 < actorExpList.Count)
        {
            for (int i = 0, count = actorExpList.Count; i < count; ++i)
            {
                actorExpList[i].eventEndExpMotion -= OnEndExpMotion;
            }
        }

        // Cleared so that the next showing can raise the end event again.
        _teamLevelUPFunc = null;
    }
}
