/*
 * Returns the win or the lose sprite, chosen by the given flag.
 */
using UnityEngine;

public class WinAndLoseUI : MonoBehaviour
{
	public Sprite  winSprite;	
	public Sprite  loseSprite;

	public Sprite  GetSprite(bool _win)
	{
		if( _win )
		{
			return winSprite;
		}
		else
		{
			return loseSprite;
		}
	}
};
