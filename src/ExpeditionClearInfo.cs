using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionClearInfo : MonoBehaviour
{
	public Image clearBar;
	public Text numText;
	public List<ExpeditionRewardIcon>	rewardIconList;

	float _maxWidth	= 0f;

	List<float> posXList = new List<float>();

	/// <summary>
	/// Stores each icon parent's anchored X once. _maxWidth is the last icon's position, so icons
	/// must be ordered left to right.
	/// </summary>
	void Awake()
	{
		if(null != this.rewardIconList &&
		   0 < this.rewardIconList.Count)
		{
			this.posXList.Clear();

			int count	= this.rewardIconList.Count;
			for(int i = 0; i < count; ++i)
				this.posXList.Add(this.rewardIconList[i].transform.parent.GetComponent<RectTransform>().anchoredPosition.x);

			// Reached only when the list is non-empty, so max_index is at least 0.
			int	max_index	= count - 1;
				this._maxWidth	= this.posXList[max_index];
                
        }
	}

	private void	Clear()
	{
		// Resets every icon to not received and without effect.
		for(int i = this.rewardIconList.Count, j = 0; j < i; ++j)
		{
			this.rewardIconList[j].SetReceiveReward(false);
			this.rewardIconList[j].SetEffectImage(false);
		}
	}
}
