/*
 * Reward section for the actor piece event. Init shows the current mission state and subscribes to
 * eventwebMissionReward so the check and reward markers follow later changes. OnExcute removes the
 * subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class zemerEventReward : MonoBehaviour, ISpecialInterface
{
    [System.Serializable]
    public struct actorPieceEventUI
    {
        public GameObject actorpieceCheck;
        public GameObject actorPieceHaveRewardItem;
        public GameObject actorPieceClear;
    }

    public actorPieceEventUI actorPieceEventUi;

    public void OnEnter()
    {
        Init();
    }

    public void OnExcute()
    {
        WebMissionDataMgr.eventwebMissionReward -= OnChangeActorPieceEventProcessing;
    }

    /// <summary>
    /// The check shows until the reward is taken. The reward item marker shows only when the count
    /// is complete and the reward is not yet taken.
    /// </summary>
    private void OnChangeActorPieceEventProcessing(bool isCompleteCount, bool isReward)
    {
        UIMgr.SetActive(actorPieceEventUi.actorpieceCheck, !isReward);
        UIMgr.SetActive(actorPieceEventUi.actorPieceHaveRewardItem, isCompleteCount && !isReward);
    }

    /// <summary>
    /// Shows the last known state of the hero piece event and follows its changes until closed.
    /// </summary>
    public void Init()
    {
        // Removing first keeps a single subscription when Init runs again before OnExcute.
        WebMissionDataMgr.eventwebMissionReward -= OnChangeActorPieceEventProcessing;
        WebMissionDataMgr.eventwebMissionReward += OnChangeActorPieceEventProcessing;

        // The clear marker is set only here, so event changes do not update it.
        UIMgr.SetActive(actorPieceEventUi.actorPieceClear, WebMissionDataMgr.Instance.isReward);
        OnChangeActorPieceEventProcessing(WebMissionDataMgr.Instance.isCompleteCount, WebMissionDataMgr.Instance.isReward);
    }
}
