/*
 * Floating health bar attached to an actor, which also carries shield, cast progress and affect
 * icons. Init parents the bar under the actor, subscribes to HP and shield events and hands the
 * actor to the ability group. Those events then update fills and visibility. A SkillCasting built
 * in Awake drives the cast bar through three callbacks. Visibility changes go through SetVisible,
 * which respects the special skill UI and the HP bar timer option.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActorHPBar : MonoBehaviour {
	public Image		hpBarImage;
	public Sprite		playerHPBarSprite;
	public Sprite		enemyHPBarSprite;
	public GameObject	shieldBarParent;
	public Image		shieldBarImage;
	public ActorAbilityGroup	abilityGroup;

	public Text ActorLeveLText;
	public Image ActorTypeImage;

	public SpriteList baseTypeSpritePrefab;

	Actor				_owner;					// 참조
	Transform			_transform;
	float				_showTime;

	public Image powerbar;
	GameObject	powerBar_parent_GO = null;
    private SkillCasting _casting;

    #region Cast Progress Bar

    public SkillCasting casting => _casting;

    #endregion Cast Progress bar

    /// <summary>
    /// Awake must already have run, since _casting is created there. Initialising again with the
    /// same actor skips setup but still reapplies visibility and hides the shield.
    /// </summary>
    public void Init(Actor actor) {
		if(_owner != actor) {
			Clear();
            _casting.Init();
			_owner = actor;
			if(null != _owner) {
				_transform.SetParent(actor.actorTransform);
				// The negative X scale mirrors the bar under the actor's transform.
				_transform.localScale = new Vector3(-1f, 1f, 1f);
				_transform.localEulerAngles = Vector3.zero;
				UpdatePosition();
				_owner.eventHandle.eventChangedHP += OnChangedHP;
				_owner.eventHandle.eventChangedShieldEnergy += OnChangedShield;
				if(null != abilityGroup) abilityGroup.Init(_owner);
				UpdateHPBarSprite();

				this.ActorTypeImage.sprite = baseTypeSpritePrefab.GetSprite((int)_owner.actorScript.ElementType);
				this.ActorLeveLText.text = _owner.actorLevel.ToString();



				if (null != this.powerbar)
				{
					this.powerbar.fillAmount = 0f;
					this.powerbar.transform.parent.gameObject.SetActive(false);
				}

                ActorStatus actorStatus = _owner.actorStatus;
                if (null != actorStatus)
                {
                    // Current HP is passed as both values, so the bar starts full whenever HP is
                    // positive and empty otherwise.
                    this.SetHPBar(actorStatus.GetCurHP(), actorStatus.GetCurHP());
                }
			}
		}
		SetVisible(true != DataStorage.Option_Game.LoadHPBarTimer() , false );
		SetVisible_Shield(false);
	}
	public void Clear() {
		if(null != _owner) {
			SetVisible_Shield(false);
			_owner.eventHandle.eventChangedHP -= OnChangedHP;
			_owner.eventHandle.eventChangedShieldEnergy -= OnChangedShield;
			_owner = null;
		}
	}

	public void Reset() {
		UpdateHPBarSprite();
	}

	public void UpdatePosition() {
		if(null == _owner) {
			return;
		}

		// Prefers the head-top bone, offset in world space. Without that bone, the bar sits
		// actorHeight plus the offset above the actor's origin.
		Transform bone = _owner.actorModel.GetBone(BONE_TYPE.Bip001_HeadTop);
		if(null != bone) {
			Vector3 pos = bone.position;
			pos.y += GameDB.HPBarOffset + _owner.actorModel.GetHpbarHeightOffset();
			_transform.position = pos;
		} else {
			_transform.localPosition = new Vector3(0f, _owner.actorModel.actorHeight + GameDB.HPBarOffset, 0f);
		}
	}
	void UpdateHPBarSprite() {
		if(null != hpBarImage && null != _owner) {
			hpBarImage.sprite = GetHPBarSprite(_owner.actorType);
		}
	}
	Sprite GetHPBarSprite(ActorType type) {
		if(type == ActorType.Player) return playerHPBarSprite;
		return enemyHPBarSprite;
	}
	void Awake() {
		_transform = transform;

		if (null != this.powerbar && null != this.powerbar.transform.parent)
			powerBar_parent_GO = this.powerbar.transform.parent.gameObject;

        if (null != this)
            _casting = new SkillCasting(this, ActiveCastingBarUI, DeactiveCastingBarUI, UpdateCastingBarUI);
    }
	void OnEnable() {
		if(null != abilityGroup) {
			abilityGroup.Init(_owner);
		}
	}
	void LateUpdate() {
        if (null != Camera.main) {
            Vector3 target = Camera.main.transform.forward * -1f;
            _transform.LookAt(_transform.position + target);
        }
	}
	/// <summary>
	/// HP of zero or less hides the bar. A positive value shows it; for example, 45 of 180 fills
	/// 0.25.
	/// </summary>
	void OnChangedHP(Actor owner, int curHP, int maxHP) {

		if(0 < curHP) {
			SetVisible(true, false);
			SetHPBar(curHP, maxHP);
		}else {
			SetVisible(false);
		}
	}
	void SetHPBar(int _curHP, int _maxHP) {
		if(null != hpBarImage) {
			float fillAmount = 0f;
			if(0 < _maxHP) fillAmount = (float) _curHP / (float) _maxHP;
	
			hpBarImage.fillAmount = ExtendMath.Clamp01(fillAmount);
		}
	}

	/// <summary>
	/// A normal shield with zero current or maximum value hides the shield bar; otherwise 30 of 120
	/// fills 0.25. An absolute-absorb shield is hidden at zero and is otherwise always drawn full.
	/// </summary>
	void OnChangedShield(Actor owner, int curValue, int maxValue, bool absAbsorb) {
		if(null != shieldBarImage) {
			if(false == absAbsorb)
			{  // 쉴드값이 제거 된 경우 처리.
				if( 0 == curValue || 0 == maxValue ) {
					SetVisible_Shield(false);
					return;  // 비활성화 처리.
				}
			}

			// 절대흡수형 쉴드 
			bool result = (absAbsorb && (0f == curValue || 0f == maxValue)) ? false : true ;
			
			SetVisible_Shield(result);
			float fillAmount = 0f;
			
			if(absAbsorb) {
				fillAmount = 1f;
			} else if(0 < maxValue) {
				fillAmount = (float) curValue / (float) maxValue;
			}	
			shieldBarImage.fillAmount = ExtendMath.Clamp01(fillAmount);
		}
	}
	public void SetVisibleForce(bool visible)
	{
		this.SetVisible(visible, true);
	}
	/// <summary>
	/// Unless forced, nothing changes while the special skill UI is active. With the timer option
	/// on, show requests are ignored while the actor is not playing. Showing extends _showTime to
	/// at least 5 seconds, and hiding also hides the shield bar.
	/// </summary>
	public void SetVisible(bool visible, bool force = false) {
		// (1) 강제 처리 여부 확인 && (2) 스페셜 스킬 컨트롤러 활성여부 확인 
		if (force == false && SpecialSkillUIController.Instance.IsActivated == true)
			return;
		
		if(null != _owner) {
			if(DataStorage.Option_Game.LoadHPBarTimer()) {// true이면 timerbar일 때
				if(visible && false == _owner.IsPlaying) {// 실행중이 아닐 때
					// 보이지 않는 상태로 유지
					return;
				}
			}

			if(visible && _showTime < 5.0f) _showTime = 5.0f;		// 활성화시 보이는 시간 연장
			if(visible != gameObject.activeSelf) {
				if(!visible && null != shieldBarParent) {
					SetVisible_Shield(false);
				}
				UIMgr.SetActive(gameObject, visible);
			}
		} else {
			UIMgr.SetActive(gameObject, false);
		}
	}
	/// <summary>
	/// Showing the shield first shows the whole bar; if that was blocked, the shield is left as it
	/// is. Hiding does not call back into SetVisible, so the two methods do not loop.
	/// </summary>
	void SetVisible_Shield(bool visible) {
		if(null != shieldBarParent) {
			if(visible) {
				SetVisible(true, false); if(!gameObject.activeSelf) return;
			}
			UIMgr.SetActive(shieldBarParent, visible);
		}
	}

	/// <summary>
	/// Called by SkillCasting when a cast starts. The bar's show time is set to the cast delay.
	/// </summary>
	void ActiveCastingBarUI(float fDelayTime)
	{
		if( null != powerbar && null != this.powerBar_parent_GO )
		{
			this.powerBar_parent_GO.SetActive(true);
			powerbar.fillAmount = 0.0f;
			this.SetVisible(true, false );
			this._showTime = fDelayTime;
		}
	}
	void DeactiveCastingBarUI()
	{
		if( null != powerbar && null != this.powerBar_parent_GO ) 
		{
			this.powerBar_parent_GO.SetActive(false);
			powerbar.fillAmount = 0.0f;
		}
	}

	/// <summary>
	/// Receives the cast's normalized progress and writes it straight to the fill.
	/// </summary>
	void UpdateCastingBarUI(float fNormalTime)
	{
		this.powerbar.fillAmount = fNormalTime;
	}

}
