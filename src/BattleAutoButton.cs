/*
 * Drives the battle's auto-battle button. A click toggles auto battle on the current battle handle
 * when that battle allows it, and the animator's "on" bool mirrors the new state. StopAni detaches
 * the button and shuts down both animations and every child particle system, inactive ones
 * included.
 */
using UnityEngine;
using UnityEngine.UI;


public class BattleAutoButton : MonoBehaviour
{
	public Animator anim;
	public Animator repeatAnim;

	public Text repeatBattleCount;
	public GameObject lockAutoImage;
	public GameObject lockObject;
	public GameObject battleScaleButton;
	public Button battleAutoButton;

	public void StopAni()
	{
		if ( null != anim && null != repeatAnim)
		{
			// The button is moved to the scene root before its effects are stopped; each particle
			// system is stopped, cleared and deactivated so none keeps emitting or showing old
			// particles.
			transform.SetParent(null);

			anim.SetBool("on" , false);
			repeatAnim.SetBool("on" , false);

			ParticleSystem []affect_particles = GetComponentsInChildren<ParticleSystem>(true);
			if (affect_particles != null)
			{
				for (int j = 0; j < affect_particles.Length; j++)
				{
					affect_particles[j].Stop();
					affect_particles[j].Clear();
					affect_particles[j].gameObject.SetActive(false);
				}
			}
		}
	}

	GameObject	_lockAutoParentObject;

	void Awake()
	{
		// lockAutoImage must be assigned in the inspector, because its parent is read here.
		_lockAutoParentObject = lockAutoImage.transform.parent.gameObject;
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// 자동 전투 버튼: 지금 전투가 허락하면 자동 전투를 켜고 끈다 (고른 값은 저장된다).
	/// </summary>
	public void OnClickAuto()
	{
		BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
		if (null == handle || false == handle.battleControl.IsUsableAutoBattleControl())
			return;

		handle.battleControl.SetUser_AutoBattle(!handle.battleControl.isAutoBattle);
		if (null != anim)
			anim.SetBool("on", handle.battleControl.isAutoBattle);
	}

	void SetRepeatBattleAnimation (bool _is_on)
	{
		if (null != repeatAnim && null != anim)
		{
			// Exactly one of the two animators stays visible: the repeat one when repeat battle is
			// on, the plain auto one otherwise.
			UIMgr.SetActive(anim.gameObject, !_is_on);

			anim.SetBool("on" , !_is_on);
			repeatAnim.SetBool("on", _is_on);
			UIMgr.SetActive(repeatAnim.gameObject, _is_on);
		}
	}
}
