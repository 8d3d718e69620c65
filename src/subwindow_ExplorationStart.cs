/*
 * Sub-window with three lists of actor slots, actor group objects and a start animator. Its type
 * is directionExploreStart. Opening ends at once, and closing waits one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 탐색 미션, 시작
/// </summary>
public class subwindow_ExplorationStart : SubWindow 
{
	public List<GameObject> actorGroupList;

	public List<ActorSlotUI> _ActorDatas_1;
	public List<ActorSlotUI> _ActorDatas_2;
	public List<ActorSlotUI> _ActorDatas_3;



	public Animator _directionPlayStart;
	protected override void InitWindow ()
	{

	}

	protected override IEnumerator OnProcess_Open ()
	{
		yield break;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		yield return null;
	}



	protected override SubWindowType GetWindowType ()
	{
		return SubWindowType.directionExploreStart;
	}
}
