using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level, grade, class and ability board placed on an actor.
/// </summary>
public class ActorNameBoard : MonoBehaviour {

	public Text levelNameText;		// 공격력, 체력.
	public ActorGradeUI gradeUI;	// 등급.
	public ActorClassUI classUI;	// 직업.
	public Text abilityText;		// 플레이어의 특성 정보.

	public Color levelColor;		// 현재 배경(몬스터 or 플레이어)에 따른 폰트 색상.


	AlignUI_IconText _alignIconText;
	public float posZ = -2.0f;

	void Awake () {
		_alignIconText = GetComponent<AlignUI_IconText>();
	}

	/// <summary>
	/// Z is held at posZ so the board sits in front of the actor at any height.
	/// </summary>
	public void InitLocalInfo (Transform _parent, float _scale, float _posY) {
		transform.SetParent(_parent);
		transform.localScale = new Vector3(_scale, _scale, _scale);
		transform.localPosition = new Vector3(0.0f, _posY, posZ);
		transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// 플레이어의 특성 정보: 능력치 값
	/// </summary>
	public void SetAbility (GDE_AbilityType _abil_type, float _value) {
		if (null != abilityText) {
			abilityText.text = Mathf.RoundToInt(_value).ToString("#,##0");
		}
	}

}
