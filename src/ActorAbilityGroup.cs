/*
 * Shows icons for the owning actor's active skill affects. Init subscribes to the owner's
 * affect-change event, which only raises a dirty flag. Each Update also polls the owner's affect
 * list for a changed count or a whole-second change in remaining time. When the flag is set,
 * Update rebuilds _affectInfoList from living affects and pushes one entry per icon slot. Clear
 * and OnDisable unsubscribe and hide every slot, and Init goes through Clear before subscribing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorAbilityGroup : MonoBehaviour {
	public ActorAbilityIcon[]	iconImageArray;
	private Actor				_owner;
	private readonly List<SkillAffectInfo>	_affectInfoList = new List<SkillAffectInfo>();
	private bool					_dirty;
	/// <summary>
	/// Seconds after an affect starts during which its attacker's icon replaces its own. This only
	/// applies to affects lasting 5 seconds or more.
	/// </summary>
	public float atteckerIconTime = 2.0f;
	private float					_tempDurationTime = -1f;

	public void Init(Actor owner) {
		Clear();

		_owner = owner;
		if(null != _owner) {
			_owner.eventHandle.eventChangedSkillAffect += OnChangedAffect;
		}
	}
	public void Clear() {
		if(null != _owner) {
			_owner.eventHandle.eventChangedSkillAffect -= OnChangedAffect;
			_owner = null;
		}
		CloseActiveIconList();
		_affectInfoList.Clear();
	}
	void  OnChangedAffect(GDS_ClientDefine.GDS_SkillAffect _affect_script, uint affectSerialId, bool _is_added) {
		if(_affect_script == null) {
			return;
		}

		_dirty = true;
	}
	/// <summary>
	/// Non-boss actors show no icons while the combat affect icon option is off; bosses always show
	/// them. Entries past the end of the icon array are dropped by LoadImage.
	/// </summary>
	void ChangeAffectIconState() {
		if(null == _owner) {
			return;
		}

		if(_owner.isBossActor == false && !DataStorage.Option_Game.LoadCombatSkillEffectIcon()) {
			// 보스가 아닌 경우에 꺼져 있으면.
			CloseActiveIconList();
			return;
		}

		CloseActiveIconList();
		int count = _affectInfoList.Count;
		for(int i=0;i<count;i++){
			LoadImage(i, _affectInfoList[i].iconPath, _affectInfoList[i].attackerIconPath, _affectInfoList[i].remainDurationTime);
		}
	}

	public void LoadOnlyImage(int _index, string _icon_path) {
		if(iconImageArray != null && _index < iconImageArray.Length && null != iconImageArray[_index]) {
			UIMgr.SetActive(iconImageArray[_index].gameObject, true);
			iconImageArray[_index].Init(_icon_path);
		}
	}
	void LoadImage(int _index, string _icon_path, string _attacker_icon_path="", float _duration=0) {
		if(iconImageArray != null && _index < iconImageArray.Length && null != iconImageArray[_index]) {
			UIMgr.SetActive(iconImageArray[_index].gameObject, true);
			iconImageArray[_index].Init(_index, _icon_path, _attacker_icon_path, _duration);
		}
	}
	public void CloseActiveIconList() {
		if(iconImageArray != null) {
			for(int i=0,max=iconImageArray.Length;i<max;i++) {
				if(null != iconImageArray[i]) {
					iconImageArray[i].Clear();
					iconImageArray[i].gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds the list from scratch, skipping null, dead and condition-type None affects, so an
	/// entry's index can differ from its affect's index in the owner's list.
	/// </summary>
	void RefreshAffectList() {
		if(null != _owner) {
			_affectInfoList.Clear();
            List<Affect> affects = _owner.actorAffect.affectList;
			int affectCount = affects.Count;
			for(int i=0;i<affectCount;i++) {
				Affect affect = affects[i];
				if(null == affect || !affect.IsAlive() || affect.affect_script.AffectConditionType == GDE_ConditionType.None) {
					continue;
				}

				SkillAffectInfo affectIconInfo = new SkillAffectInfo();
				affectIconInfo.serialID = affect.SerialID;
				affectIconInfo.affectID = affect.affect_script.ID;

				// For hit-count shields the counter shows shield energy in place of time.
				if (affect.affect_script.AffectConditionType == GDE_ConditionType.Shield_All_HitCount) {
					affectIconInfo.remainDurationTime = affect._shield_energy;	
				}
				else {
					affectIconInfo.remainDurationTime = affect.remainDurationTime;
				}
				
				affectIconInfo.iconPath = affect.affect_script.IconPath;

				// Example with atteckerIconTime 2: a 10-second affect with 8.5 seconds left has
				// run 1.5 seconds, so the attacker icon is used. At 7 seconds left it has run 3,
				// and its own icon returns. Affects under 5 seconds never get the attacker icon.
				if (5f <= affect.affect_script.Duration)
				{
					float testAffectDurationTime = affect.affect_script.Duration - affect.remainDurationTime;
					if (this.atteckerIconTime < testAffectDurationTime)
					{
						affectIconInfo.attackerIconPath = "";
					}
					else
					{
						affectIconInfo.attackerIconPath = affect.AttckerIconPath;
					}					
				}
				else
				{
					affectIconInfo.attackerIconPath = string.Empty;
				}

				_affectInfoList.Add(affectIconInfo);
			}
		}
	}
	/// <summary>
	/// Only checks when no event has already marked the list dirty. Remaining times are truncated
	/// to whole seconds before comparing, so 3.9 to 3.1 counts as no change but 3.1 to 2.9 does.
	/// </summary>
	void CheckDirty() {
		if(_dirty == false) {
			if(null != _owner) {
                List<Affect> affects = _owner.actorAffect.affectList;
	
				int count = affects.Count;
				// 갯수가 달라졌으면 갱신
				if(_affectInfoList.Count != count) {
					_dirty = true;
					return;
				}
	
				// 남은시간이 변경되면 갱신
				for(int i=0;i<count;i++) {
					Affect affect = affects[i];
					if(null == affect || !affect.IsAlive() || affect.affect_script.AffectConditionType == GDE_ConditionType.None) {
						continue;
					}
					
					// AffectConditionType.Shield_All_HitCount 의 get;remainDurationTime 멤버는 항상 0f이다.
					float remainDurationTime = affect.affect_script.AffectConditionType == GDE_ConditionType.Shield_All_HitCount ? affect._shield_energy : affect.remainDurationTime;

					if((int)_affectInfoList[i].remainDurationTime != (int)remainDurationTime) {
						_dirty = true;
						return;
					}
				}
	
				// 달라진게 없으면 갱신 안해줌( 쿨타임이 줄어드는 경우 등등 )
			}
		}
	}
    /// <summary>
    /// The flag is cleared every frame after any rebuild, so several events between frames lead to
    /// one refresh.
    /// </summary>
    void Update() {

        CheckDirty();

        if (_dirty) {
            RefreshAffectList();
            ChangeAffectIconState();
        }

        _dirty = false;
    }
    /// <summary>
    /// Removing before adding keeps the handler from being registered twice when Init already
    /// subscribed.
    /// </summary>
    void OnEnable() {
        if(null != _owner) {
            _owner.eventHandle.eventChangedSkillAffect -= OnChangedAffect;
            _owner.eventHandle.eventChangedSkillAffect += OnChangedAffect;
            _dirty = true;
        }
        RefreshAffectList();
    }
    void OnDisable() {
        if(null != _owner) {
            _owner.eventHandle.eventChangedSkillAffect -= OnChangedAffect;
        }
        CloseActiveIconList();
        _affectInfoList.Clear();
    }   
}
