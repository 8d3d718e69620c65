using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// One row in the map list: background, name, blind and selected overlays, a reward preview and the
/// clear grade.
/// </summary>
public class ScenarioMapListItem : MonoBehaviour
{
    public Image mapBGImage;
    public Text nameText;

    public GameObject blindImage;
    public GameObject SelectedImage;
    public GameObject lastStageImage;

    public RewardItem rewardItem;
    public ActorGradeUI mapClearGrade;

    public SpriteList rewardPrefabs;

    private GDS_ClientDefine.GDS_Map _mapScript;
    private Button _button; 
    private bool _isBlind = false;
    protected int _curScenarioID;

    public bool IsClear
    {
        get; set;
    }

    public GDS_ClientDefine.GDS_Map MapScript
    {
        get { return _mapScript; }
    }

    public void SetActiveSelectedImage(bool _active)
    {
        UIMgr.SetActive(SelectedImage, _active);
    }

    public void SetActiveLastImage(bool _active)
    {
        UIMgr.SetActive(lastStageImage, _active);
    }

    private void RewardSlot(int rewardID, GDE_RewardType rewardType)
    {
        if (null == rewardItem)
        {
            return;
        }

        // Clears first, so a reward from a reused row never shows through under the new one.
        rewardItem.Clear();

        // The last argument is passed as 0.
        Helper_Item.SetReward(rewardItem, rewardType, rewardID, 0);
    }

    private void CloseRewardUI()
    {
        if (null != rewardItem)
        {
            rewardItem.Clear();
        }

        if (null != mapClearGrade)
        {
            UIMgr.SetActive(mapClearGrade.gameObject, false);
        }
    }

    /// <summary>
    /// Cached from the same object, so the row prefab needs its Button on the root.
    /// </summary>
    private void Awake()
    {
        _button = GetComponent<Button>();
    }
}
