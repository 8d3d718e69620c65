/*
 * Shows the grade and localized name of another player's hero. Init shows the view and fills both,
 * and Clear hides it. The pointer and drag handlers receive events but act on none of them; a
 * click during a drag returns early.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;


public partial class OtherPlayerActorView : MonoBehaviour , IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public ActorGradeUI actorGradeUI = null;
	public Text actorName = null;

	public void Init(GDS_ClientDefine.GDS_Actor _script, int _actor_level, int _awake_level, List<RuneAbilityInfo> _equip_list = null)
	{
		this.gameObject.SetActive(true);
		this.SetActorGrade(_script.Grade);
		// The name is a localization key, looked up in SetActorName.
		this.SetActorName(_script.InName);
	}

	public void Clear(bool _hide_rendertarget = true)
	{
		// 단순 UI 데이터만 초기화.
		this.gameObject.SetActive(false);
	}

	public void OnPointerClick(PointerEventData eventData) 
	{
		if (eventData.dragging)
		{
			return;
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	public void OnDrag(PointerEventData eventData)
	{
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
	}

	void SetActorName(string _name_key)
	{
		if (null != this.actorName)
		{
			// An unassigned name text skips the lookup.
			this.actorName.text = LocalizeMgr.GetLocalizeString(_name_key);
		}
	}

	void SetActorGrade(int grade)
	{
		if (null != this.actorGradeUI)
		{
			this.actorGradeUI.SetGrade(grade);
		}
	}
}
