using UnityEngine;

public partial class LobbyUI_CollectionEventAlarm : MonoBehaviour, ISpecialInterface
{
    public GameObject NewAlarmObj;
    public GameObject ActorPieceAlarm;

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

    private void SetAlarmObj(bool isActive)
    {
        UIMgr.SetActive(NewAlarmObj, isActive);
    }

    private void SetActorPieceAlarm(bool isActive)
    {
        UIMgr.SetActive(ActorPieceAlarm, isActive);
    }
}
