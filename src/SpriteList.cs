using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 인스펙터에서 넣어 둔 스프라이트 목록 : 번호(보통 enum 값)나 이름으로 꺼낸다
/// </summary>
public class SpriteList : MonoBehaviour
{
	public List<Sprite> sprites = new List<Sprite>();

	public int count
	{
		get { return null != sprites ? sprites.Count : 0; }
	}

	// 범위 밖이면 null
	public Sprite GetSprite(int _index)
	{
		if (0 <= _index && _index < count)
		{
			return sprites[_index];
		}
		return null;
	}

	public Sprite GetSprite(string _name)
	{
		return FindSpriteByName(_name);
	}

	public Sprite FindSpriteByName(string _name)
	{
		for (int i = 0; i < count; ++i)
		{
			if (null != sprites[i] && sprites[i].name == _name)
			{
				return sprites[i];
			}
		}
		return null;
	}
}
