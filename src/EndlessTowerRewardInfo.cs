using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clear reward panel with an item slot and team experience, experience and gold texts.
/// </summary>
public class EndlessTowerRewardInfo : MonoBehaviour {
	[SerializeField]	private GameObject	ClearImg;
    [SerializeField]	private RewardItem	reward_Slot;
    [SerializeField]	private Text    	reward_TeamExp;
    [SerializeField]	private Text    	reward_Exp;
    [SerializeField]	private Text    	reward_Gold;
}
