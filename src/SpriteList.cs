using UnityEngine;

/// <summary>
/// 인스펙터에서 넣어 둔 스프라이트 목록 : 번호(보통 enum 값)나 이름으로 꺼낸다
/// </summary>
public class SpriteList : MonoBehaviour
{
	public Sprite[] sprites = new Sprite[0];

	public int count { get { return sprites.Length; } }

	/// <summary>
	/// An index out of range gives null instead of throwing.
	/// </summary>
	public Sprite GetSprite(int _index)
	{
		if(0 <= _index && _index < sprites.Length)
		{
			return sprites[_index];
		}

		return null;
	}

	public Sprite GetSprite(string _name)
	{
		return FindSpriteByName(_name);
	}

	/// <summary>
	/// The first sprite of that name, or null.
	/// </summary>
	public Sprite FindSpriteByName(string _name)
	{
		for(int i = 0; i < sprites.Length; ++i)
		{
			if(null != sprites[i] && sprites[i].name == _name)
			{
				return sprites[i];
			}
		}

		return null;
	}
}
