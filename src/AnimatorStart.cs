/*
 * Fires the named Animator trigger delayTime seconds after each enable; the Animator is looked up
 * on first use, and nothing fires if there is none.
 */
using UnityEngine;
using System.Collections;

public class AnimatorStart : MonoBehaviour
{

	public float delayTime;
	private Animator _animator;

	public string triggerName = "PlayAni";
	
	void OnEnable()
	{
		StartCoroutine(OnProcess_Delay());
	}

	IEnumerator OnProcess_Delay()
	{
		yield return new WaitForSeconds(delayTime);
		if(null == _animator)
			_animator = GetComponent<Animator>();
		
		if(null != _animator)
			_animator.SetTrigger(triggerName);
	}
}
