using UnityEngine;

public partial class LobbyUI_CollectionEventAlarm : MonoBehaviour, ISpecialInterface
{
    public GameObject NewAlarmObj;
    public GameObject ActorPieceAlarm;

    /// <summary>
    /// Opening starts with the markers hidden and follows the mission reward event.
    /// </summary>
    public void OnEnter()
    {
        Init();
        WebMissionDataMgr.eventwebMissionReward += OnChangeActorPieceEventProcessing;
    }

    /// <summary>
    /// Closing removes the reward handler from the static mission event.
    /// </summary>
    public void OnExcute()
    {
        WebMissionDataMgr.eventwebMissionReward -= OnChangeActorPieceEventProcessing;
    }

    /// <summary>
    /// Both markers start hidden each time the panel is set up.
    /// </summary>
    public void Init()
    {
        SetAlarmObj(false);
        SetActorPieceAlarm(false);
    }

    /// <summary>
    /// A completed count whose reward is not yet taken shows both markers.
    /// </summary>
    private void OnChangeActorPieceEventProcessing(bool isCompleteCount, bool isReward)
    {
        bool isAlarm = isCompleteCount && !isReward;
        SetAlarmObj(isAlarm);
        SetActorPieceAlarm(isAlarm);
    }

    private void SetAlarmObj(bool isActive)
    {
        UIMgr.SetActive(NewAlarmObj, isActive);
    }

    private void SetActorPieceAlarm(bool isActive)
    {
        UIMgr.SetActive(ActorPieceAlarm, isActive);
    }
}
