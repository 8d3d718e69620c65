using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public partial class MissionWindow : MainWindow
{
    #region System Define
    public ToggleGroupUI toggleGroup;

    //토클의 각 그룹
    public MissionItemGroup missionItemGroup;
    
    //미션 컴플리트 시 활성화 할 이미지
    public List<GameObject> completeImageList;     
    #endregion

    #region Member Variable
    /// <summary>
    /// -1 means no toggle is marked complete.
    /// </summary>
    private int _isCompleteIndex = -1;    
    #endregion

    #region Function
    #endregion

    protected override WindowType GetWindowType()
    {
        return WindowType.mission;
    }

    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        MissionMgr.eventReceiveReward += OnReceiveReward;
        ToggleGroupUI.eventClickToggle += missionItemGroup.OnClickToggle;
        yield return null;
    }

    /// <summary>
    /// Unhooks the reward and toggle handlers and resets the complete index so the next open starts
    /// clean.
    /// </summary>
    protected override IEnumerator OnProcess_Close()
    {
        MissionMgr.eventReceiveReward -= OnReceiveReward;
        ToggleGroupUI.eventClickToggle -= missionItemGroup.OnClickToggle;
        _isCompleteIndex = -1;
        yield return null;
    }

    void OnReceiveReward(GDE_MissionType _type)
    {
        UpdateToggleCompleteIcon();
    }
}
