using UnityEngine;

public partial class TeamSelectToggle : MonoBehaviour
{
    public ToggleGroupUI toggleGroup;

    public bool isDeploy;//배치중인지
	
	private int _toggleIndex = 0;
    private int _tempIndex = -1;


    void OnChangedDeployTeam(bool _is_Deploy)
    {
        isDeploy = _is_Deploy;
    }

    void OnClickNonToggle(int index)
    {
        SetToggleList(index);
    }

    void SetToggleList(int _cur_index)
    {
        toggleGroup.SetToggleOnIndex(_cur_index);
    }

    /// <summary>
    /// The handlers are detached on disable so static events keep no reference to a disabled
    /// toggle.
    /// </summary>
    void OnDisable()
    {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        BattleTeamMgr.eventChangedDeployTeam -= OnChangedDeployTeam;
        BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
    }

    void Awake()
    {
    }

    void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _team_index)
    {
        if (null != toggleGroup)
        {
            // External team index changes go through SetToggleOnIndex, which skips locked toggles
            // and an index that is already selected.
            toggleGroup.SetToggleOnIndex(_team_index);
        }
    }

    void OnEnable()
    {
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        BattleTeamMgr.eventChangedDeployTeam += OnChangedDeployTeam;
        BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
        // the current team's tab is on as the tabs show
        OnChangedBattleTeamIndex(BattleTeamMgr.Instance.currentTeamType, BattleTeamMgr.Instance.currentTeamIndex);
    }

    /// <summary>
    /// A team tab makes that team of the current type the current team; while deploying the tab
    /// does not change and the previous one stays on.
    /// </summary>
    void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _group_ui)
    {
        if (_group_ui != toggleGroup || _prev_index == _cur_index)
            return;

        if (isDeploy)
        {
            // the group records the pressed tab after this event: the previous one is put back on after it
            _tempIndex = _prev_index;
            return;
        }

        _toggleIndex = _cur_index;
        BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamMgr.Instance.currentTeamType, _cur_index);
    }

    void LateUpdate()
    {
        if (0 <= _tempIndex)
        {
            OnClickNonToggle(_tempIndex);
            _tempIndex = -1;
        }
    }
}
