/*
 * Drives the continue step of the temple summon. Entering marks the gacha state as Continue and
 * restarts the start animation. Each update then waits for the temple controller to report that
 * the animation has ended, and moves to Finish once.
 */
#region Define

using UnityEngine;

#endregion // Define

public sealed class LobbyTempleFSM_Continue : FSMState<LobbyExtendArea_Temple>
{
	#region Singleton

	private static readonly LobbyTempleFSM_Continue instance = new LobbyTempleFSM_Continue();

	private LobbyTempleFSM_Continue()
	{
	}

	/// <summary>
	/// The instance.
	/// </summary>
	public static LobbyTempleFSM_Continue Instance
	{
		get
		{
			return instance;
		}
	}

	private float			_factor;
	private ItemInfo			_summonItemInfo;
	private bool			_IsChangeState;
	private GDS_ClientDefine.GDS_Shop			_summonData;

	/// <summary>
	/// 이어서 소환: 소환 애니메이션을 다시 시작한다.
	/// </summary>
	public override void Enter(LobbyExtendArea_Temple owner)
	{
		// The one shared instance keeps this flag between runs, so it is reset on each entry;
		// otherwise a second continue would never reach Finish.
		_IsChangeState = false;

		if (null != owner)
		{
			owner.gachaState = GachaState.Continue;
			owner.templeController.PlayAnimation(CachaAniState.gatcha_start);
		}
	}

	/// <summary>
	/// 애니메이션이 끝나면 Finish 로 넘어간다.
	/// </summary>
	public override void Execute(LobbyExtendArea_Temple owner, float _delta_time)
	{
		if (!_IsChangeState && owner.templeController.IsAnimationEnd())
		{
			// Set before the change so that Finish is requested only once while IsAnimationEnd
			// keeps returning true.
			_IsChangeState = true;
			// The owner's ChangeState also broadcasts the new gacha state and stops any running
			// camera coroutine.
			owner.ChangeState(LobbyTempleFSM_Finish.Instance);
		}
	}

	public override void Exit(LobbyExtendArea_Temple owner)
	{
		if (_summonData != null)
			_summonData = null;

		if (_summonItemInfo != null)
			_summonItemInfo = null;
	}

	#endregion // Singleton
}
