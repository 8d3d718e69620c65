using System;
using UnityEngine;

/// <summary>
/// 캐릭터에 붙는 이펙트의 배치와, 캐릭터 상태(일시정지, 사망)를 이펙트들에 알리는 일을 맡는다
/// </summary>
public static class FXEffectMgr
{
	public static event Action<Transform, bool>	eventChangeActorPause;
	public static event Action<Transform>		eventActorDie;

	public static void OnPauseActor(Transform _ownerTR, bool _pause)
	{
		if (null != eventChangeActorPause)
		{
			eventChangeActorPause(_ownerTR, _pause);
		}
	}

	public static void OnDieActor(Transform _ownerTR)
	{
		if (null != eventActorDie)
		{
			eventActorDie(_ownerTR);
		}
	}

	/// <summary>
	/// 처음 배치 : ATTACH 는 본의 자식으로 붙이고, 그 밖에는 본 위치에 놓는다.
	/// 주인 크기를 물려받으면 모델 크기만큼 키운다
	/// </summary>
	public static void InitializeEffect(Transform _ownerTR, Transform _boneTR, Transform _effectTR, ref FireEffectInfo _fireInfo)
	{
		if (null == _effectTR)
		{
			return;
		}

		Transform targetTR = Helper_Effect.GetBoneTR(_ownerTR, _boneTR, _fireInfo.eBoneType);
		if (null == targetTR)
		{
			targetTR = _ownerTR;
		}

		if (EFFECT_ATTACH_TYPE.ATTACH == _fireInfo.eEffectAttachType && null != targetTR)
		{
			_effectTR.SetParent(targetTR, false);
			_effectTR.localPosition = _fireInfo.vEffectOffsetPos;
			_effectTR.localRotation = Quaternion.Euler(_fireInfo.vEffectOffsetRot);
		}
		else
		{
			SetPosition(_ownerTR, targetTR, _effectTR, ref _fireInfo);
		}

		if (_fireInfo.isInheritOwnerScale && 0.0f < _fireInfo.fModelScale)
		{
			_effectTR.localScale = Vector3.one * _fireInfo.fModelScale;
		}
	}

	/// <summary>
	/// 매 프레임 : UPDATE 만 본을 따라간다 (ATTACH 는 자식이라 저절로, ONCE_POSITION 은 처음 자리에 남는다)
	/// </summary>
	public static void UpdatePosition(Transform _ownerTR, Transform _boneTR, Transform _effectTR, ref FireEffectInfo _fireInfo)
	{
		if (null == _effectTR || EFFECT_ATTACH_TYPE.UPDATE != _fireInfo.eEffectAttachType)
		{
			return;
		}

		Transform targetTR = Helper_Effect.GetBoneTR(_ownerTR, _boneTR, _fireInfo.eBoneType);
		SetPosition(_ownerTR, (null != targetTR) ? targetTR : _ownerTR, _effectTR, ref _fireInfo);
	}

	// 본 위치 + 오프셋(주인이 왼쪽을 보면 x 반전), 방향은 붙는 방식과 방향 종류를 따른다
	private static void SetPosition(Transform _ownerTR, Transform _targetTR, Transform _effectTR, ref FireEffectInfo _fireInfo)
	{
		if (null == _targetTR)
		{
			return;
		}

		Vector3 ownerForward = (null != _ownerTR) ? _ownerTR.forward : Vector3.forward;
		_effectTR.position = Helper_Effect.AddOffsetPosition(ownerForward, _targetTR.position, _fireInfo.vEffectOffsetPos);

		Vector3 forward = Helper_Effect.GetForward(ownerForward, _targetTR.forward, _fireInfo.eEffectAttachType, _fireInfo.eEffectForwardType);
		if (Vector3.zero != forward)
		{
			_effectTR.rotation = Quaternion.LookRotation(forward) * Quaternion.Euler(_fireInfo.vEffectOffsetRot);
		}
	}
}
