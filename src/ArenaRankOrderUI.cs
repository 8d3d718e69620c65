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
	/// 1~3등은 전용 UI, 그 외 등수는 숫자로 출력
	/// </summary>
	public void SetRank(int _rank)
	{
		HideRank();

		switch (_rank)
		{
		case 1:		ranker1.SetActive(true);		break;
		case 2:		ranker2.SetActive(true);		break;
		case 3:		ranker3.SetActive(true);		break;
		default:
			rankerOther.SetActive(true);
			if (null != rankOrderText)
			{
				rankOrderText.text = _rank.ToString();
			}
			break;
		}
	}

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
