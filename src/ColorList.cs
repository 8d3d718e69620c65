/*
 * Holds an indexed palette of colors; indices outside the array give white.
 */
using UnityEngine;

public class ColorList : MonoBehaviour
{
	public Color[] guildColor;

	public int count { get { return guildColor.Length; } }

	public Color GetColor(int _index)
	{
		if(0 <= _index && _index < guildColor.Length)
		{
			return guildColor[_index];
		}

		return Color.white;
	}
}
