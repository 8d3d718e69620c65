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

    /// <summary>
    /// The finish marker is cleared before unsubscribing so a stale finish flag does not show on
    /// the next enable.
    /// </summary>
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
        /// <summary>
        /// Zero or a negative count hides the count object; the text is still written with
        /// thousands separators, e.g. 12345 -&gt; "12,345".
        /// </summary>
        public void SetCount(int count)
        {
            if (null != CountObject)
            {
                CountObject.SetActive(count > 0);
            }
            if (null != countText)
            {
                countText.text = count.ToString("#,##0");
            }
        }
    };

    /// <summary>
    /// 진행 중인 탐험 수와 끝난 탐험이 있는지.
    /// </summary>
    private void InitExplore()
    {
        optionSlider.SetCount(ExploreMissionMgr.Instance.exploreList.Count);
        SetExploreFinish(0 < ExploreMissionMgr.Instance.GetFinishCount());
    }
}
