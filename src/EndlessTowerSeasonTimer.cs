using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class EndlessTowerSeasonTimer : MonoBehaviour {
	[SerializeField]
	private Text TimeText;
	[SerializeField]
	private Image TimeGauge;

	/// <summary>
	/// Fills the display once before the remaining-time coroutine starts.
	/// </summary>
	void OnEnable() {
		SetData();
		StartCoroutine(CheckRemainTime());
	}

	void OnDisable() {
		StopCoroutine(CheckRemainTime());
	}

	/// <summary>
	/// 남은 시간 (일, 시, 분)과 이번 달 중 지나간 만큼의 막대.
	/// </summary>
	void SetData() {
		long endTime = EndlessTowerDataMgr.Instance.seasonResetTime;
		long remain = System.Math.Max(0, endTime - GameTime.Time);
		System.TimeSpan span = System.TimeSpan.FromSeconds(remain);

		if(null != TimeText) {
			TimeText.text = string.Format("{0}d {1:D2}:{2:D2}", span.Days, span.Hours, span.Minutes);
		}
		if(null != TimeGauge && 0 < endTime) {
			long monthSec = endTime - System.DateTimeOffset.FromUnixTimeSeconds(endTime).AddMonths(-1).ToUnixTimeSeconds();
			TimeGauge.fillAmount = 1f - Mathf.Clamp01((float)remain / monthSec);
		}
	}

	/// <summary>
	/// 1초마다 남은 시간을 고치고, 시즌이 끝나면 월간 초기화를 한다.
	/// </summary>
	IEnumerator CheckRemainTime() {
		while(true) {
			EndlessTowerDataMgr.Instance.CheckResetMonthly();
			SetData();
			yield return new WaitForSeconds(1f);
		}
	}
}
