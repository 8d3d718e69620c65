/*
 * One team slot in the UI: a card plus grade, level, name and an optional combat-power label for a
 * single actor. Init rebuilds the card and the info only when it is given a different actor
 * object, then shows the info. Clear empties the card and forgets the actor. The combat-power view
 * flag outlives actor changes and is applied again on each rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class BattleTeamSlot : MonoBehaviour
{
	public GameObject slotBackGround;
	public ActorCardSlotUI actorCardSlot;
	public ActorGradeUI actorGrade;
	public Text levelText;
	public Text nameText;
	public Text combatPowerText;

	private GameObject _combatTextObj = null;
	/// <summary>
	/// Compared by reference in Init to decide whether the slot must be rebuilt.
	/// </summary>
	private ActorData _actorData = null;

	private bool _isCombatPowerView = false;

	public void Init(ActorData _actor_data)
	{
		// Passing the same object again skips the rebuild and only shows the info again, so
		// changed fields on that object are not redrawn.
		if (_actorData != _actor_data)
		{
			_actorData = _actor_data;
			actorCardSlot.Init(_actor_data, false, false);
			actorCardSlot.SetTeamAllActive(false);

			InitActorInfo();
			SetCombatPowerView(_isCombatPowerView);
		}

		SetActiveInfoUI(true);
	}

	public void SetCardUI(bool _card_active, bool _bg_active)
	{
		actorCardSlot.SetCardUI(_card_active);
		UIMgr.SetActive(slotBackGround, _bg_active);
		// The grade's parent is shown only while the background is hidden, so the two never show
		// together.
		if (null != actorGrade) UIMgr.SetActive(actorGrade.transform.parent.gameObject, !_bg_active);
	}

	public void SetCombatPowerView(bool _on)
	{
		_isCombatPowerView = _on;
		if (null != combatPowerText)
		{
			if (_on)
			{
				// The text is written only when the view turns on. When it turns off, the old text
				// stays but is hidden.
				combatPowerText.text = _actorData != null ? _actorData.combatPower.ToString() : string.Empty;
			}
			// _combatTextObj is the label's parent, cached in Awake; the whole parent is toggled.
			UIMgr.SetActive(_combatTextObj, _on);
		}

		if (null != actorCardSlot && null != _actorData)
		{
			actorCardSlot.SetCombatPowerViewImage(_actorData.combatPower, _on);
		}
	}

	public void SetActiveInfoUI(bool _active)
	{
		if (null != actorGrade) UIMgr.SetActive(actorGrade.gameObject, _active);
		if (null != levelText) UIMgr.SetActive(levelText.gameObject, _active);
		if (null != nameText) UIMgr.SetActive(nameText.gameObject, _active);
	}

	public void Clear()
	{
		actorCardSlot.Clear();
		// Forgetting the actor makes the next Init rebuild, even when it is given the same actor
		// again.
		_actorData = null;
	}

	public bool IsActorData()
	{
		return ((null == _actorData) ? false : true);
	}

	private void Awake()
	{
		if (combatPowerText != null && combatPowerText.transform.parent.gameObject != null)
		{
			_combatTextObj = combatPowerText.transform.parent.gameObject;
		}
	}

	private void InitActorInfo()
	{
		// With no actor, the grade, level and name keep whatever they last showed.
		if (_actorData == null)
			return;

		if (null != actorGrade) actorGrade.SetGrade(_actorData.actorGrade, _actorData.awakenLevel, false);
		if (null != levelText) levelText.text = _actorData.actorLevel.ToString();
		if (null != nameText) nameText.text = LocalizeMgr.GetLocalizeString(_actorData.actorName);
	}
}
