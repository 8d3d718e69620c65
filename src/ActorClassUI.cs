using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 클래스 아이콘 UI : 클래스 아이콘과 속성 테두리
/// </summary>
public class ActorClassUI : MonoBehaviour
{
	public Image		classImage;				///< 클래스 아이콘
	public Image		elementImage;			///< 속성 테두리
	public SpriteList	classSpriteList;		///< GDE_ActorClass 순서의 아이콘
	public SpriteList	elementSpriteList;		///< GDE_ActorElement 순서의 테두리

	/// <summary>
	/// Each image is updated only when it and its sprite list are both assigned, so one can be set
	/// without the other.
	/// </summary>
	public void SetClassImage(GDE_ActorClass _actor_class, GDE_ActorElement _actor_element)
	{
		if (null != classImage && null != classSpriteList)
		{
			classImage.sprite = classSpriteList.GetSprite((int)_actor_class);
		}

		if (null != elementImage && null != elementSpriteList)
		{
			elementImage.sprite = elementSpriteList.GetSprite((int)_actor_element);
		}
	}

	public void UnloadClassImage()
	{
		if (null != classImage)
		{
			classImage.sprite = null;
		}

		if (null != elementImage)
		{
			elementImage.sprite = null;
		}
	}
}
