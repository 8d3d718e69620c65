/*
 * Drives one affect icon slot with a countdown label. The group fills it by value, through Init
 * with an index, paths and a duration. Init with an Affect instead keeps the affect, which Update
 * then polls each frame to refresh image and timer and to clear the slot once the affect dies.
 * When one second or less remains, a coroutine blinks the label's parent. _OnProcess records that
 * the coroutine runs, so it is started once and stopped by Clear or OnDisable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ActorAbilityIcon : MonoBehaviour {
	public UIAssetIcon		iconImage;
	public Text				countText;
	private int				_durationTime;
	private long			_intervalTicks;
	private bool			_isActiveStart;
	private GameObject		_countParentObj;
	private IEnumerator		_OnProcess = null;
	private bool			_isIconActive = true;
	private Affect affect = null;

	// 공격자 아이콘의 보여줄 지 여부?
	private bool _showAttackerIcon = false;
	
	
	/// <summary>
	/// The remaining time is rounded up to whole seconds, and the blink state only changes when
	/// that value differs from the last call. For example, 0.4 becomes 1 and starts blinking. 3.2
	/// becomes 4 and, if the label is hidden at that moment, stops the blink and shows it. A
	/// duration of zero or less clears the slot.
	/// </summary>
	public void Init(int _icon_index, string _icon_name, string _attacker_icon_path, float _duration) {
		if(null == _countParentObj) _countParentObj = countText.transform.parent.gameObject;

		int durationTime = Mathf.CeilToInt(_duration);
		if(_durationTime != durationTime) {
			_durationTime = durationTime;
			if(_durationTime <= 1.0f) {
				if(_OnProcess == null) { _OnProcess = Process_Active(); StartCoroutine(_OnProcess); }
			} else if(1.0f < _durationTime) {
				if(null != _countParentObj && !_countParentObj.activeSelf) {
					if(_OnProcess != null) { StopAllCoroutines(); _OnProcess = null; }
					_countParentObj.SetActive(true);
				}
			}
		}

		
		if(0f < _duration) {
            // An empty attacker path loads the affect's own icon as a condition icon; otherwise
            // the attacker's icon is loaded as a skill icon.
            iconImage.iconType = (_attacker_icon_path.CompareTo("") == 0) ? UIAssetIcon.IconType.Condition : UIAssetIcon.IconType.Skill;
			var useIconPath = (_attacker_icon_path.CompareTo("") == 0) ? _icon_name : _attacker_icon_path;
			iconImage.LoadImage(useIconPath, true);

			SetTimerText(_durationTime);
		} else {
			Clear();
		}
	}

	public void Init(Affect _affect) {
		if(null == _affect || _affect.IsAlive() == false) {
			return;
		}

		this.affect = _affect;

		if(null == _countParentObj) _countParentObj = countText.transform.parent.gameObject;

		_countParentObj.SetActive(true);


		this.SetImage();

		SetTimerText( affect.remainDurationTime );

	}

	/// <summary>
	/// Runs until stopped, toggling the label parent every 0.1 seconds. It does nothing if the
	/// parent was never cached.
	/// </summary>
	IEnumerator Process_Active() {
		if(null != _countParentObj) {
			while(true) {
				_countParentObj.SetActive(false);
				yield return new WaitForSeconds(0.1f);
				_countParentObj.SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	public void Init(string _icon_path) {
		if(null != iconImage) {
			iconImage.LoadImage(_icon_path, true);
		}
	}
	public void Clear() {
		if(null != iconImage) {
			iconImage.UnloadImage();
		}
		if(null != countText) {
			countText.gameObject.SetActive(false);
		}
		if(_OnProcess != null) { StopAllCoroutines(); _OnProcess = null; }
		if(null != affect) {
			this.affect = null;
		}
	}
	void OnDisable() {
		if(_OnProcess != null) { StopAllCoroutines(); _OnProcess = null; }
	}	

	void Update() {
		if(null != affect) {
			// 이펙트가 있고 Duration이 0이아닌 경우 처리함.
			if(affect.IsAlive()) {
				if( 1f >= affect.remainDurationTime && _OnProcess == null) { _OnProcess = Process_Active(); StartCoroutine(_OnProcess); }

				SetImage();							// remain Duration 에 따라 _showAttackerIcon 값이 변경되기 때문에 Update에서 계속 확인해준다.

				SetTimerText(affect.remainDurationTime);
			} else {
				Clear();
			}
		}
	}

	void SetImage(){

		if(null != affect) {
			// The attacker icon shows while more than 2 seconds remain on an affect longer than 5
			// seconds. It falls back to the affect icon when the attacker path is empty.
			this._showAttackerIcon = affect.affect_script.Duration > 5 && affect.remainDurationTime > 2f;

			string iconPath = "";
			UIAssetIcon.IconType _iconType = UIAssetIcon.IconType.Unknown;
			if(true == this._showAttackerIcon){
				_iconType = (string.IsNullOrEmpty(affect.AttckerIconPath)) ? UIAssetIcon.IconType.Condition : UIAssetIcon.IconType.Skill;
				iconPath = string.IsNullOrEmpty(affect.AttckerIconPath) ? affect.affect_script.IconPath : affect.AttckerIconPath;
			}
			else {
				_iconType = UIAssetIcon.IconType.Condition;
				iconPath = affect.affect_script.IconPath;
			}


			if( null != this.iconImage ){
				this.iconImage.iconType = _iconType;
				this.iconImage.LoadImage(iconPath, true);	
			}
		}		
		
	}

	void SetTimerText(int _duration_time) {
		if(!countText.gameObject.activeSelf) UIMgr.SetActive(countText.gameObject, true);
		countText.text = _duration_time.ToString();
	}
	/// <summary>
	/// Formats to one decimal, so 3.46 shows as 3.5; the int overload shows whole seconds.
	/// </summary>
	void SetTimerText(float _duration_time) {
		if(!countText.gameObject.activeSelf) UIMgr.SetActive(countText.gameObject, true);
		countText.text = _duration_time.ToString("f1");
	}
}
