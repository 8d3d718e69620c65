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
	/// 지금 전투의 필드가 바뀌면 남은 에너지볼을 거둔다.
	/// </summary>
	void OnEnable()
	{
		_battleStage = BattleMgr.instance.GetCurrentStage();
		if(null != _battleStage)
		{
			_battleStage.eventChangedBattleField += OnChangedBattleField;
		}
	}

	void OnDisable()
	{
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
	/// Ignored when empty or already collected. Only the map-change path locks further collection.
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
	/// 모은 에너지볼을 모두 거둔다 : 볼을 없애고 목록을 비운다.
	/// </summary>
	void InitSlerp(bool IsChangeMap)
	{
		for(int i = 0; i < EnergyValue.Count; ++i)
		{
			if(null != EnergyValue[i])
			{
				EnergyBallHandler.Remove(EnergyValue[i].gameObject);
			}
		}
		EnergyValue.Clear();
	}

	#region 인터페이스 함수

	public void OnPointerClick(PointerEventData eventData)
	{
		OnClickEnergyGetValue();
	} 
	#endregion
}
