/*
 * Switches a reward icon's sprite between its not-received and received forms and toggles its
 * glow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionRewardIcon : MonoBehaviour
{
	public Image rewardImg;
	public List<Sprite>	rewardSpriteList;
	public GameObject	rewardLight;


	public void	SetReceiveReward(bool _receive)
	{
		// rewardSpriteList needs at least two entries: index 0 for not received and index 1 for
		// received.
		int	index	= _receive ? 1 : 0;

		this.rewardImg.sprite	= this.rewardSpriteList[index];
	}

	public void	SetEffectImage(bool _active)
	{
		if(null != this.rewardLight)
			this.rewardLight.SetActive(_active);
	}
}
