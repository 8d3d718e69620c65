/*
 * Shows the number of explorations in progress when enabled, and shows FinishObject while the last
 * exploration-finish event said true; disabling hides it and removes the handler.
 */
using UnityEngine;

public partial class LobbyExploreCount : MonoBehaviour
{
    public ExploreCount optionSlider;
    [SerializeField]
    public GameObject FinishObject = null;

    private void OnEnable()
    {
        InitExplore();
        ExploreTeamDataMgr.eventExploreFinish += SetExploreFinish;
    }

    private void OnDisable()
    {
        SetExploreFinish(false);
        ExploreTeamDataMgr.eventExploreFinish -= SetExploreFinish;
    }

    private void SetExploreFinish(bool isOK)
    {
        if (null != FinishObject)
        {
            FinishObject.SetActive(isOK);
        }
    }

    [System.Serializable]
    public struct ExploreCount
    {
        public UnityEngine.UI.Text countText;
        public GameObject CountObject;
        public void SetCount(int count)
        {
            if (null != CountObject)
            {
                // The count object is hidden for a count of 0 or less.
                CountObject.SetActive(count > 0);
            }
            if (null != countText)
            {
                // The "#,##0" format groups thousands, so 12345 becomes "12,345" under a culture
                // that uses commas, and 0 shows "0".
                countText.text = count.ToString("#,##0");
            }
        }
    };

    /// <summary>
    /// The count of explorations under way.
    /// </summary>
    private void InitExplore()
    {
        optionSlider.SetCount(ExploreMissionMgr.Instance.exploreList.Count);
    }
}
