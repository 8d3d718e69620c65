using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 투기장 계급별 등수를 출력하는 UI
/// </summary>
public class ArenaRankOrderUI : MonoBehaviour
{
	public GameObject ranker1;									// 1등 출력 UI
	public GameObject ranker2;									// 2등 출력 UI
	public GameObject ranker3;									// 3등 출력 UI
	public GameObject rankerOther;								// 그 외 등수 출력 UI
	public Text rankOrderText;									// 등수 출력 UI

	/// <summary>
	/// All four objects must be assigned; a missing one throws here, as no null check is made.
	/// </summary>
	void HideRank()
	{
		ranker1.SetActive(false);
		ranker2.SetActive(false);
		ranker3.SetActive(false);
		rankerOther.SetActive(false);
	}
}
