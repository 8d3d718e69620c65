/*
 * Binds an HP bar to one actor. Init drops any earlier actor's HP subscription, subscribes to the
 * new actor's HP changes and paints the current values at once. Each change sets the slider to the
 * HP ratio and moves the fill bar to the current HP.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------------
// BossHPBarUI
//------------------------------------------------------------------------------------
public class BossHPBarUI : MonoBehaviour
{
	//------------------------
	// UI
	public Image hpBarImage = null;
	
	public Slider _HpSlider = null;

	public FillBarUI _fillBarUI = null;

	private Actor _owner = null;
	private int ACTOR_HP_STANDARD = 1000;

	//==================================================
	// BossHPBarUI functions
	//==================================================
	public void Init(Actor _target)
	{
		// Clearing first unhooks the previous owner, so re-initialising with another boss leaves
		// only one subscription.
		Clear();
		
		_owner = _target;
		
		RegisteEvent();
		
		UpdateHPBar();
	}

	public void AddActor(Actor _actor)
	{
		if (null != _fillBarUI)
		{
			// Both values are the maximum HP, so the fill bar starts full for this actor.
			_fillBarUI.Init(_actor.actorStatus.GetMaxHP(), _actor.actorStatus.GetMaxHP());
		}
	}
	
	public void Clear()
	{
		// Unsubscribes before dropping _owner, since UnRegisteEvent needs _owner to reach the
		// event.
		UnRegisteEvent();

		_owner = null;
	}
	
	//==================================================
	// private functions
	//==================================================
	private void RegisteEvent()
	{
		if (null != _owner && null != _owner.eventHandle)
		{
			_owner.eventHandle.eventChangedHP += OnChangedHP;
		}
	}
	
	private void UnRegisteEvent()
	{
		if (null != _owner && null != _owner.eventHandle)
		{
			_owner.eventHandle.eventChangedHP -= OnChangedHP;
		}
	}

	private void UpdateHPBar()
	{
		if (null != _owner)
		{
			int curHP = _owner.actorStatus.GetCurHP();
			int maxHP = _owner.actorStatus.GetMaxHP();
			
			if (null != _fillBarUI)
			{
				_fillBarUI.Init(curHP, maxHP);
			}

			// Replays the current values through the change handler so the slider is right before
			// the first event arrives.
			OnChangedHP(_owner, curHP, maxHP);
		}
	}
	
	private void OnChangedHP(Actor _owner, int _curHP, int _maxHP)
	{
		// The slider value comes from GetRatio over 0 to _maxHP, passed through Clamp01.
		float hpRate = _curHP.GetRatio(0, _maxHP).Clamp01();
			
		if (null != _HpSlider)
		{
			_HpSlider.value = hpRate;
		}

		if (null != _fillBarUI)
		{
			_fillBarUI.SetCurValue(_curHP, false);
		}
	}
	//==================================================
}
