/*
 * Shows the chosen arena opponent's account and team, from either a match-list entry or a battle
 * record, and lets the player return to the list. Closing by button and by escape both go through
 * OnEscapeProcess. That method returns the owner window to its match state with the match not
 * done, or hides this object when there is no owner. In revenge or friendship mode, closing is
 * blocked and no escape handler is registered.
 */
using UnityEngine;
using ProtoDefine;

public class ArenaPrepare_SelectedEnemy : MonoBehaviour
{
	public SingleArenaPrepareWindow owner;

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
    /// Only the team display is cleared; the account view keeps its data until the next Init.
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
        // Closing is allowed only when neither the revenge nor the friendship flag is set.
        if (SingleArenaPrepareWindow.isRevengeMode == false && SingleArenaPrepareWindow.isFriendshipBattle == false)
            OnEscapeProcess();
    }
    #endregion

    #region EscapeButton
    private void OnEnable()
    {
        // Push and pop stay paired only while both static flags keep the same values between
        // enable and disable.
        if (SingleArenaPrepareWindow.isRevengeMode || SingleArenaPrepareWindow.isFriendshipBattle)
            return;

		GameMgr.PushEscapeFunc(OnEscapeProcess);
	}

	private void OnDisable()
    {
        if (SingleArenaPrepareWindow.isRevengeMode || SingleArenaPrepareWindow.isFriendshipBattle)
            return;

        GameMgr.PopEscapeFunc(OnEscapeProcess);    
	}

	private void OnEscapeProcess()
    {
        // False resets isDoneMatch on the owner's animator as it goes back to the match state.
        if (null != owner)
            owner.ApplyMatchState(false);

        else
            gameObject.SetActive(false);
    }
    #endregion
}
