/*
 * Plays the "PlayAni" trigger on this object's Animator whenever the endless tower's prepare
 * animation starts, listening only while enabled and finding the Animator on first use.
 */
using UnityEngine;

public class EnvScroll_Elevator : MonoBehaviour
{
	public EnvScroll_Elevator()
	{}

	Animator	_ani;

	void OnEnable()
	{
		EndlessTowerDataMgr.eventStartPrepareAni += OnStartPrepareAni;
	}

	void OnDisable()
	{
		EndlessTowerDataMgr.eventStartPrepareAni -= OnStartPrepareAni;
	}

	void OnStartPrepareAni()
	{
		if ( null == _ani)
		{
			_ani = GetComponent<Animator>();
		}
		if ( null != _ani)
		{
			_ani.SetTrigger( "PlayAni"); 
		}

	}

}
