using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class AcquiringEnergy : MonoBehaviour , IPointerClickHandler
{
	private BattleStage _battleStage;
	public BattleSkillSlotGroupController skillSlotController = null;

	/// <summary>
	/// 지금 전투의 필드가 바뀌면 남은 에너지볼을 거둔다. 켜져 있는 동안 떨어지는 에너지볼은 여기에 모인다.
	/// </summary>
	void OnEnable()
	{
		EnergyBallHandler.energyAcqurie = this;
		_battleStage = BattleMgr.instance.GetCurrentStage();
		if(null != _battleStage)
		{
			_battleStage.eventChangedBattleField += OnChangedBattleField;
		}
	}

	void OnDisable()
	{
		if(this == EnergyBallHandler.energyAcqurie)
		{
			EnergyBallHandler.energyAcqurie = null;
		}
		if(null != _battleStage)
		{
			_battleStage.eventChangedBattleField -= OnChangedBattleField;
		}
	}

	/// <summary>
	/// On a field change, remaining energy is collected 1.5s later; inactive objects skip it
	/// because coroutines cannot start on them.
	/// </summary>
	void OnChangedBattleField(int cur, int max)
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		StartCoroutine(IE_TimerClear(1.5f));
	}

	IEnumerator IE_TimerClear(float value)
	{
		yield return new WaitForSeconds(value);

		OnClickEnergyGetValue(true);
	}

	private int Count = 0;
	private Camera uiCamera;
	private bool IsGet = false;
	private List<EnergyBall> EnergyValue = new List<EnergyBall>();

	public void AddSkillMountValue(EnergyBall _energyCs)
	{
		EnergyValue.Add(_energyCs);
	}

	public void InitSkillConteroller(BattleSkillSlotGroupController value)
	{
		if(skillSlotController == null)
		{
			skillSlotController = value;
		}
	}

	/// <summary>
	/// Ignored when empty or while a map-change collection is still flying: the map-change path
	/// locks further collection until its balls have arrived.
	/// </summary>
	public void OnClickEnergyGetValue(bool IsChangeMap = false)
	{			
		if(EnergyValue.Count<1||IsGet)
			return;
			
		if(IsChangeMap == true)
		{
			IsGet = IsChangeMap;
		}

		InitSlerp(IsChangeMap);
	}

	/// <summary>
	/// 모은 에너지볼을 모두 에너지 게이지로 날려 보내고 목록을 비운다.
	/// </summary>
	void InitSlerp(bool IsChangeMap)
	{
		Transform goal = (null != skillSlotController && null != skillSlotController.energyBallUI) ? skillSlotController.energyBallUI.transform : transform;
		for(int i = 0; i < EnergyValue.Count; ++i)
		{
			if(null != EnergyValue[i])
			{
				++Count;
				EnergyValue[i].StartSlerp(this, goal);
			}
		}
		EnergyValue.Clear();
	}

	/// <summary>
	/// 게이지에 닿은 에너지볼 : 그 에너지를 아군 팀 에너지에 더하고 볼을 지운다. 날던 볼이 모두 닿으면 다시 거둘 수 있다.
	/// </summary>
	public void OnArriveEnergyBall(EnergyBall _energyBall)
	{
		if(null != _battleStage)
		{
			_battleStage.Player_Energy += _energyBall.EnergyValue;
		}
		EnergyBallHandler.Remove(_energyBall.gameObject);

		if(--Count <= 0)
		{
			Count = 0;
			IsGet = false;
		}
	}

	#region 인터페이스 함수

	public void OnPointerClick(PointerEventData eventData)
	{
		OnClickEnergyGetValue();
	} 
	#endregion
}
