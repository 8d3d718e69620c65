/*
 * One row of the scenario map list. It shows the map name, a blind cover that also disables its
 * Button, and the first-clear reward while the map is uncleared. A click on an uncovered row
 * selects the map in AdventureDataMgr. The list sets the selected and last-played marks
 * separately.
 */
using UnityEngine;
using UnityEngine.UI;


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
    /// <summary>
    /// Button on the same object, fetched in Awake. Without one, only the _isBlind check in
    /// OnClickMap stops a covered row.
    /// </summary>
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

    /// <summary>
    /// 맵 한 줄: 이름, 첫 클리어 보상(깬 맵은 숨김), 가림.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Map _map, int _scenario_id, bool _is_blind, bool _is_clear)
    {
        _mapScript = _map;
        _curScenarioID = _scenario_id;
        _isBlind = _is_blind;
        IsClear = _is_clear;

        if (null != nameText)
            nameText.text = LocalizeMgr.GetLocalizeString(_map.InName);

        UIMgr.SetActive(blindImage, _is_blind);
        if (null != _button)
            _button.interactable = !_is_blind;

        // The reward is hidden for a cleared map or for a map whose reward ID is 0.
        if (_is_clear || 0 == _map.FirstClearRewardID)
            CloseRewardUI();
        else
            RewardSlot(_map.FirstClearRewardID, _map.FirstClearRewardType);
    }

    /// <summary>
    /// 가려지지 않은 맵을 누르면 그 맵을 고른다.
    /// </summary>
    public void OnClickMap()
    {
        if (false == _isBlind && null != _mapScript)
            AdventureDataMgr.Instance.SelectMap(_mapScript.ID);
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

        rewardItem.Clear();

        // Shows the reward's type and ID with a count of 0.
        Helper_Item.SetReward(rewardItem, rewardType, rewardID, 0);
    }

    /// <summary>
    /// Also hides the clear-grade display.
    /// </summary>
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

    private void Awake()
    {
        _button = GetComponent<Button>();
    }
}
