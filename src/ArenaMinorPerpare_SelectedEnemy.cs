/*
 * Shows the chosen minor-arena opponent's account and team, filled from either a match-list entry
 * or a battle record. The player can back out of this view to the list. Outside revenge mode the
 * escape handler is pushed on enable and popped on disable. Both the close button and escape go
 * through OnEscapeProcess, which sends the owner window back to its match state with the match not
 * done, or just hides this object when no owner is set.
 */
using UnityEngine;
using ProtoDefine;

public class ArenaMinorPerpare_SelectedEnemy : MonoBehaviour
{
	public SingleArenaMinorPerpareWindow owner;

	/// <summary> 계정 정보 </summary>
    public PVPUI_AccountInfo enemyAccount;
	/// <summary> Actor 배치 그룹 </summary>
    public ActorDeploymentGroupUI actorGroupUI;

    #region Data Init
    public void Init(ArenaMatchListData _match_data, BattleActorDataGroup _actor_group)
    {
        if (null != enemyAccount)
            enemyAccount.Init(_match_data);

        if (null != actorGroupUI)
            actorGroupUI.Init(_actor_group);
    }

    public void Init(ArenaRecordListData _record_data, BattleActorDataGroup _actor_group)
    {
        if (null != enemyAccount)
            enemyAccount.Init(_record_data);

        if (null != actorGroupUI)
            actorGroupUI.Init(_actor_group);
    }

    /// <summary>
    /// Only the team display is reset; the account view keeps its last values until the next Init.
    /// </summary>
    public void Clear()
    {
        if (null != actorGroupUI)
            actorGroupUI.Clear();
    }
    #endregion

    #region Touch Events
    public void OnClickClose()
    {
        // In revenge mode the close button does nothing.
        if (SingleArenaMinorPerpareWindow.isRevengeMode == false)
            OnEscapeProcess();
    }
    #endregion

    #region EscapeButton
    private void OnEnable()
    {
        // The push here and the pop in OnDisable only stay paired while isRevengeMode keeps the
        // same value between enable and disable.
        if (SingleArenaMinorPerpareWindow.isRevengeMode)
            return;

		GameMgr.PushEscapeFunc (OnEscapeProcess);
    }

    private void OnDisable()
    {
        if (SingleArenaMinorPerpareWindow.isRevengeMode)
            return;

        GameMgr.PopEscapeFunc (OnEscapeProcess);
    }

    private void OnEscapeProcess()
    {
        // Passing false clears isDoneMatch on the owner's animator before returning it to the
        // match state.
        if (null != owner)
            owner.ApplyMatchState(false);

        else
            gameObject.SetActive(false);
    }
    #endregion
}
