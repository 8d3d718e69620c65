/*
 * One promotion ingredient slot. It remembers the required grade so Clear can restore the grade
 * hint after emptying actorSlot. Its Animator is fetched in Awake, switched on and off by
 * SetAniEnable, and fired by SetPlayAnimator.
 */
using UnityEngine;

public class PromotionIngredientSlot : MonoBehaviour
{
	public ActorSlotUI actorSlot;

	Animator _animator;
	int _needGrade;

	public void Init(int _need_grade, bool _active)
	{
		// Stored even for an inactive slot, but only an active slot shows the grade now.
		_needGrade = _need_grade;

		SetActive(_active);
		if (_active)
		{
			SetNeedGrade(_need_grade);
		}
	}

	public void SetNeedGrade(int _grade)
	{
		if (null != actorSlot)
		{
			actorSlot.SetNeedGrade(_grade);
		}
	}

	public void SetPlayAnimator()
	{
		// The Animator is enabled before the trigger is set, since the panel may have turned it
		// off.
		SetAniEnable(true);

		if (null != _animator)
		{
			_animator.SetTrigger("PlayAni");
		}
	}

	public void Clear()
	{
		if (null != actorSlot)
		{
			actorSlot.Clear();
		}

		SetNeedGrade(_needGrade);
	}

	public void SetAniEnable(bool _isEnable)
	{
		if (null != _animator)
		{
			_animator.enabled = _isEnable;
		}
	}

	private void SetActive(bool _active)
	{
		UIMgr.SetActive(gameObject, _active);
	}

	private void Awake()
	{
		_animator = GetComponent<Animator>();
	}
}
