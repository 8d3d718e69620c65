using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 등급(별) 표시 UI
///
/// - 등급 수만큼 별을 켠다
/// - 별 이미지는 starSpriteList 에서 고른다 (각성 단계, 세트 번호, 계급 ...)
/// </summary>
public class ActorGradeUI : MonoBehaviour
{
	public Image[]		stars;					///< 왼쪽부터 놓인 별 이미지
	public GameObject[]	emptyStars;				///< 빈 별 (별과 같은 순서)
	public SpriteList	starSpriteList;			///< 별 종류별 이미지

	public StarType		StarType = StarType.Actor;

	/// <summary>
	/// 등급 표시
	/// </summary>
	/// <param name="_grade"> 켤 별의 수 </param>
	/// <param name="_star_index"> 별 이미지 번호 (0 보다 작으면 이미지를 바꾸지 않는다) </param>
	/// <param name="_is_show_empty"> 켜지지 않은 자리에 빈 별을 보일지 </param>
	public void SetGrade(int _grade, int _star_index = 0, bool _is_show_empty = true)
	{
		Sprite star_sprite = (null != starSpriteList && 0 <= _star_index) ? starSpriteList.GetSprite(_star_index) : null;

		for (int i = 0, count = (null != stars) ? stars.Length : 0; i < count; ++i)
		{
			if (null == stars[i])
			{
				continue;
			}

			bool is_on = i < _grade;
			UIMgr.SetActive(stars[i].gameObject, is_on);

			if (is_on && null != star_sprite)
			{
				stars[i].sprite = star_sprite;
			}
		}

		for (int i = 0, count = (null != emptyStars) ? emptyStars.Length : 0; i < count; ++i)
		{
			UIMgr.SetActive(emptyStars[i], _is_show_empty && _grade <= i);
		}
	}

	/// <summary>
	/// 별을 모두 끈다
	/// </summary>
	public void Reset()
	{
		SetGrade(0, -1, false);
	}

	public void Clear()
	{
		Reset();
	}
}
