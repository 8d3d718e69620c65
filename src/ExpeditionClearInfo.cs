/*
 * Shows expedition progress as a fill bar, a count label and reward icons that light once the bar
 * reaches them. Awake records each icon's horizontal position, and Init compares those positions
 * against the filled fraction of the bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionClearInfo : MonoBehaviour
{
	public Image clearBar;
	public Text numText;
	public List<ExpeditionRewardIcon>	rewardIconList;

	float _maxWidth	= 0f;

	/// <summary>
	/// Anchored x of each icon's parent, in the same order as rewardIconList, filled once in Awake.
	/// </summary>
	List<float> posXList = new List<float>();

	void Awake()
	{
		if(null != this.rewardIconList &&
		   0 < this.rewardIconList.Count)
		{
			this.posXList.Clear();

			int count	= this.rewardIconList.Count;
			for(int i = 0; i < count; ++i)
				this.posXList.Add(this.rewardIconList[i].transform.parent.GetComponent<RectTransform>().anchoredPosition.x);

			// The last icon's position is used as the full bar length, so the final reward lights
			// only at full progress.
			int	max_index	= count - 1;
				this._maxWidth	= this.posXList[max_index];
                
        }
	}

	private void	Clear()
	{
		for(int i = this.rewardIconList.Count, j = 0; j < i; ++j)
		{
			this.rewardIconList[j].SetReceiveReward(false);
			this.rewardIconList[j].SetEffectImage(false);
		}
	}

	/// <summary>
	/// 지금까지 온 전장 수와 그 비율만큼의 막대. 막대가 지난 보물은 받은 것으로 보인다.
	/// </summary>
	public void	Init()
	{
		this.Clear();

		BattleHandle_Expedition	handle	= (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
		int	clear_count	= Mathf.Clamp(handle.startBattleFieldID, 0, BattleHandle_Expedition.STAGE_MAX_COUNT);
		float	ratio	= (float)clear_count / BattleHandle_Expedition.STAGE_MAX_COUNT;

		if(null != this.clearBar)
			this.clearBar.fillAmount	= ratio;

		if(null != this.numText)
			this.numText.text	= string.Format("{0}/{1}", clear_count, BattleHandle_Expedition.STAGE_MAX_COUNT);

		for(int i = 0; i < this.rewardIconList.Count && i < this.posXList.Count; ++i)
		{
			// An icon counts as received when its position lies inside the filled part. With
			// positions 100, 200 and 300 and a ratio of 0.5, the threshold is 150, so only the
			// first icon lights. A non-positive _maxWidth lights none.
			bool	is_receive	= 0f < this._maxWidth && this.posXList[i] <= ratio * this._maxWidth;
			this.rewardIconList[i].SetReceiveReward(is_receive);
			this.rewardIconList[i].SetEffectImage(is_receive);
		}
	}
}
