/*
 * One row of the boss floor list: it shows a floor number in two texts, one for the selected state
 * and one for the unselected state, and reports its floor to a handler when clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class EndlessTowerLevelListItem : MonoBehaviour {
    public Text levelText;
    public Text disableLevelText;
    public GameObject selectObj;

    private int _groupID;

    private event Action<int> _eventSelectedMap;
    /// <summary>
    /// Uses assignment rather than +=, so a row that is set up again holds only the newest handler.
    /// </summary>
    public void SetEvent(Action<int> _func) {
        _eventSelectedMap = _func;
    }

    public void OnClickLevel() {
        if (_eventSelectedMap != null) {
            _eventSelectedMap(_groupID);
        }
    }

    /// <summary>
    /// Selected shows selectObj and levelText and hides disableLevelText; unselected does the
    /// reverse.
    /// </summary>
    public void SetActiveSelect(bool _isActive) {

        UIMgr.SetActive(selectObj, _isActive);

        if (null != levelText) {
            UIMgr.SetActive(levelText.gameObject, _isActive);
        }
        
        if (null != disableLevelText) {
            UIMgr.SetActive(disableLevelText.gameObject, !_isActive);
        }
    }

    /// <summary>
    /// 보스 층 한 줄: 그 층이 누를 때 넘기는 값이 된다.
    /// </summary>
    public void Init(int _floor) {
        _groupID = _floor;

        if (null != levelText) {
            levelText.text = _floor.ToString();
        }
        if (null != disableLevelText) {
            disableLevelText.text = _floor.ToString();
        }
    }
}
