using UnityEngine;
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
}
