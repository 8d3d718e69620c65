/*
 * Shows or hides a reward row and sets its sprite and description, skipping any unset references.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionRewardItemUI : MonoBehaviour
{
	public Image	rewardImage;
	public Text		description;

	public void	SetVisible(bool _is_on)
	{
		this.gameObject.SetActive(_is_on);
	}

	public bool	IsVisible()
	{
		// activeInHierarchy is false while any parent is inactive, even after SetVisible(true).
		return	this.gameObject.activeInHierarchy;
	}

	public void	SetRewardSprite(Sprite _sprite)
	{
		if(null != this.rewardImage)
			this.rewardImage.sprite		= _sprite;
	}

	public void	SetDescription(string _desc)
	{
		if(null != this.description)
			this.description.text	= _desc;
	}
}
