#region Define

using UnityEngine;

#endregion // Define

public partial class LobbyTempleController : MonoBehaviour
{
	#region Inspector

	public LobbyActor_Normal lobbyActor;			// Actor.
	public Animation animTarget;					// Management State.
	public Camera camera;							// Lobby Camera

	#endregion // Inspector

	#region Variables

	// Current Animation.
	private AnimationState _curAnimation	= null;

	private bool			isLoadActor			= false;

	public float			nameBoardScale		= 0.7f;			// name board scale
	public float			nameBoardPosY		= 2.7f;			// name board position y

	#endregion // Variables

	#region Variables

	// Hide Pos
	private Vector3 _hidePos = new Vector3(-10.1f, -10, -5);

	// Show Pos.
	private Vector3 _showPos = new Vector3(-10.1f, 0, -5);

	// Temple Lobby Camera
	public Camera TempleLobbyCamera { get { return camera; } }

	#endregion // Variables

	#region Call Back

	/// <summary>
	/// 상태에 해당하는 애니메이션 실행.
	/// </summary>
	/// <param name="_state">State.</param>
	public void PlayAnimation(CachaAniState _state)
	{
		// Clip names must match the CachaAniState enum member names exactly.
		string anitName = _state.ToString();

		if (null != animTarget)
		{
			// A clip that is already playing is not restarted, so calling again with the same
			// state does nothing.
			if (!animTarget.IsPlaying(anitName))
			{
				_curAnimation = animTarget[anitName];

				if (null != _curAnimation)
				{
					_curAnimation.enabled = true;
					_curAnimation.weight = 1f;
					_curAnimation.speed = 1.0f;
					_curAnimation.blendMode = AnimationBlendMode.Blend;
					// The clip is reset to its start and full weight before the cross-fade, so it
					// always plays from the beginning.
					_curAnimation.normalizedTime = 0f;

					animTarget.CrossFade(anitName);
				}
			}
		}
	}

	/// <summary>
	/// Skips the animation.
	/// </summary>
	public void SkipAnimation()
	{
		if (null != animTarget)
		{
			animTarget.Stop();

			PlayAnimation(CachaAniState.gatcha_end);
		}
	}

	/// <summary>
	/// Determines whether this instance is animation end.
	/// </summary>
	/// <returns><c>true</c> if this instance is animation end; otherwise, <c>false</c>.</returns>
	public bool IsAnimationEnd()
	{
		if (null == animTarget || null == _curAnimation) return true;

		// Every end check also calls ActorAppear as a side effect.
		ActorAppear();

		// The clip counts as finished at 95% of its length, so callers can move on just before the
		// last frames.
		if (!animTarget.isPlaying || _curAnimation.normalizedTime >= 0.95f)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The summoned actor comes into view once it is loaded and the end animation plays.
	/// </summary>
	private void ActorAppear()
	{
		if (isLoadActor && null != _curAnimation && _curAnimation.name == CachaAniState.gatcha_end.ToString())
		{
			SetVisibleActor(true);
		}
	}

	/// <summary>
	/// Stops the animation.
	/// </summary>
	public void StopAnimation()
	{
		if (null != animTarget)
		{
			if (animTarget.isPlaying)
			{
				animTarget.Stop();

				string anitName = CachaAniState.gatcha_idle.ToString();
				animTarget.CrossFade(anitName);
			}
		}
	}

	/// <summary>
	/// Raises the idle event.
	/// </summary>
	public void ApplyIdle()
	{
		PlayAnimation(CachaAniState.gatcha_idle);
	}

	/// <summary>
	/// Raises the apply cacha event.
	/// </summary>
	public void ApplyCacha()
	{
		PlayAnimation(CachaAniState.gatcha_start);
	}

	/// <summary>
	/// Raises the apply finish event.
	/// </summary>
	public void ApplyFinish()
	{
		PlayAnimation(CachaAniState.gatcha_end);
	}

	/// <summary>
	/// Sets the visible actor.
	/// </summary>
	/// <param name="_is_on">If set to <c>true</c> is on.</param>
	public void SetVisibleActor(bool _is_on)
	{
		if (null != lobbyActor)
		{
			// The actor is hidden by moving it 10 units down rather than turning it off.
			lobbyActor.transform.localPosition = _is_on ? _showPos : _hidePos;
		}
	}

	/// <summary>
	/// Sets the actor.
	/// </summary>
	/// <param name="_actor_script">Actor script.</param>
	public void LoadActor(GDS_ClientDefine.GDS_Actor _actor_script)
	{
		if (null != lobbyActor)
		{
			isLoadActor = true;
			// The actor loads in the hidden position, and other code must call
			// SetVisibleActor(true) to show it.
			SetVisibleActor(false);
			lobbyActor.Init(_actor_script);
			lobbyActor.LoadNameBoard(nameBoardScale, nameBoardPosY);
		}
	}

	/// <summary>
	/// Unloads the actor.
	/// </summary>
	public void UnloadActor()
	{
		if (null != lobbyActor)
		{
			isLoadActor = false;
			lobbyActor.Clear();
		}
	}

	#endregion // Call Back
}
