using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 탐험 추천 속성 아이콘 UI : 추천 클래스나 속성 하나의 아이콘과, 탐험 팀이 그 추천을 채웠을 때의 체크
/// </summary>
public class ActorAttributeUI : MonoBehaviour
{
	public Image		attributeImage;			///< 클래스 또는 속성 아이콘
	public SpriteList	classSpriteList;		///< GDE_ActorClass 순서의 아이콘
	public SpriteList	elementSpriteList;		///< GDE_ActorElement 순서의 아이콘
	public GameObject	checkObj;				///< 추천을 채웠을 때의 체크

	private GDE_ActorClass		_actorClass		= GDE_ActorClass.None;
	private GDE_ActorElement	_actorElement	= GDE_ActorElement.None;
	private bool				_isCheck		= false;

	/// <summary>
	/// 추천 클래스를 보인다. 추천이 없으면(None) 숨기고 false
	/// </summary>
	public bool SetAttribute(GDE_ActorClass _actor_class)
	{
		_actorClass = _actor_class;
		_actorElement = GDE_ActorElement.None;
		return SetIcon(GDE_ActorClass.None != _actor_class, classSpriteList, (int)_actor_class);
	}

	/// <summary>
	/// 추천 속성을 보인다. 추천이 없으면(None) 숨기고 false
	/// </summary>
	public bool SetAttribute(GDE_ActorElement _actor_element)
	{
		_actorClass = GDE_ActorClass.None;
		_actorElement = _actor_element;
		return SetIcon(GDE_ActorElement.None != _actor_element, elementSpriteList, (int)_actor_element);
	}

	public GDE_ActorClass GetActorClass()
	{
		return _actorClass;
	}

	public GDE_ActorElement GetActorElement()
	{
		return _actorElement;
	}

	public bool GetCheckStage()
	{
		return _isCheck;
	}

	public void SetAttributeCheck(bool _is_check)
	{
		_isCheck = _is_check;
		UIMgr.SetActive(checkObj, _is_check);
	}

	public void AttrtibuteCheckClear()
	{
		SetAttributeCheck(false);
	}

	private bool SetIcon(bool _is_show, SpriteList _sprite_list, int _index)
	{
		AttrtibuteCheckClear();
		UIMgr.SetActive(gameObject, _is_show);

		if (_is_show && null != attributeImage && null != _sprite_list)
		{
			attributeImage.sprite = _sprite_list.GetSprite(_index);
		}
		return _is_show;
	}
}
