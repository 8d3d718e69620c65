/*
 * Shows or hides the "clear" markers of three beginner gifts: attendance, the collection event and
 * scenario exploration. Every OnEnter recomputes them once through Init. OnExcute does nothing,
 * and the code subscribes to no events, so the markers only change on the next OnEnter.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class BeginerGiftReward : MonoBehaviour, ISpecialInterface
{
    [System.Serializable]
    public struct SeasonGiftClear
    {
        public GameObject giftAvailable;
        public GameObject Clear;
    }

    [System.Serializable]
    public struct EightGiftClear
    {
        public GameObject Clear;
    }

    [System.Serializable]
    public struct ExploreGiftClear
    {
        public GameObject Clear;
    }

    public SeasonGiftClear SeasonGift;
    public EightGiftClear giftClear;
    public ExploreGiftClear ExploreGift;

    /// <summary>
    /// The exploration gift counts as cleared once the last cleared scenario id is 6 or more.
    /// </summary>
    int maxScenarioID = 6;

    public void OnEnter()
    {
        Init(); 
    }

    private void AttendanceActive(bool isActive)
    {
        UIMgr.SetActive(giftClear.Clear, isActive);
    }

    /// <summary>
    /// The available and clear markers are always opposite.
    /// </summary>
    private void CollectionActive(bool isActive)
    {
        UIMgr.SetActive(SeasonGift.giftAvailable, !isActive);
        UIMgr.SetActive(SeasonGift.Clear, isActive);
    }

    private void ExplorationActive(bool isActive)
    {
        UIMgr.SetActive(ExploreGift.Clear, isActive);
    }

    public void OnExcute()
    {

    }

    /// <summary>
    /// Each gift shows clear once its goal is met: the beginner attendance run through, the
    /// collection event rewarded, the scenario up to maxScenarioID cleared.
    /// </summary>
    public void Init()
    {
        int attendanceDays = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Beginner_Check_AttendanceMgr>().DataList.Count;
        // A sheet with no rows never counts as cleared. With 7 rows, the marker shows once the
        // count reaches 7.
        AttendanceActive(0 < attendanceDays && attendanceDays <= GameEventMgr.Instance.beginnerAttendanceCount);
        CollectionActive(WebMissionDataMgr.Instance.isReward);
        ExplorationActive(maxScenarioID <= Helper_Beginner.GetLastClearScenarioId());
    }
}
