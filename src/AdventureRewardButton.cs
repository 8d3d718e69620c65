/*
 * Holds the reward screen's buttons and three highlight effects. SetTutorial shows either the next
 * and map effects or the replay effect. While the component is enabled, opening any sub window
 * turns all three effects off, through the UIMgr events it subscribes to in OnEnable and drops in
 * OnDisable. SetInteractable switches every button in buttonArray at once.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class AdventureRewardButton : MonoBehaviour
{
    public GameObject nextEffectObj;
    public GameObject mapEffectObj;
    public UnityEngine.GameObject replayEffectObj;

    public UnityEngine.UI.Button[] buttonArray;

    private Button _nextButton;
    private int _curScenarioID;
    private int _curMapID;

    public void SetInteractable(bool _interactable)
    {
        if (null != buttonArray && 0 < buttonArray.Length)
        {
            // A null or empty array is skipped, and each element in a non-empty array is expected
            // to be assigned.
            for (int i = 0, count = buttonArray.Length; i < count; ++i)
            {
                buttonArray[i].interactable = _interactable;
            }
        }
    }

    private void OnOpenSubWindow(SubWindowType _sub_win)
    {
        UIMgr.SetActive(nextEffectObj, false);
        UIMgr.SetActive(mapEffectObj, false);
        UIMgr.SetActive(replayEffectObj, false);
    }

    /// <summary>
    /// 서브 윈도우가 닫혀도 효과는 꺼진 채 둔다 (효과는 SetTutorial 만 켠다).
    /// </summary>
    private void OnCloseSubWindow(SubWindowType _sub_win)
    {
    }

    private void OnEnable()
    {
        // The events are static on UIMgr, so pairing this with the removal in OnDisable stops them
        // from calling into a disabled component.
        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
        UIMgr.eventClosedSubWindow += OnCloseSubWindow;
    }

    private void OnDisable()
    {
        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
        UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
    }

    /// <summary>
    /// Tutorial 편의를 위해 Next, Map 버튼 활성화
    /// </summary>
    public void SetTutorial(bool _toLobby)
    {
        if (null != nextEffectObj)
        {
            // With _toLobby true, only the replay effect is shown; with false, only the next and
            // map effects are shown.
            nextEffectObj.SetActive(!_toLobby);
        }
        if (null != mapEffectObj)
        {
            mapEffectObj.SetActive(!_toLobby);
        }
        if (null != replayEffectObj)
        {
            replayEffectObj.SetActive(_toLobby);
        }
    }
}
