/*
 * Keeps the two option sliders consistent. While limitJoin is at 1, auto-accept is forced to 0, is
 * not interactable and its label takes autoDisbleColor. Otherwise both sliders keep their values
 * and auto-accept is usable. A change to either slider runs the same check.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSub_GuildOption : GuildSubWindow {

	// ================
	public Slider	autoAcceptSlider;
	public Slider	limitJoinSlider;
	
	public Text		autoText;
	public Color	autoColor;
	public Color	autoDisbleColor;

	void Awake() {
		SetEventSlider();
	}

	// ================
	// event slider
	void OnClickAutoAccept() {
		OnClickLimitJoin();
	}

	void OnClickLimitJoin() {
		if(null != limitJoinSlider) {
			// For example, moving limitJoin to 1 resets auto-accept to 0 and locks it. Moving
			// limitJoin back to 0 makes auto-accept usable again, still at 0.
			if(limitJoinSlider.value == 1.0f) {
				SetSlider(0.0f, 1.0f);
			} else {
				if(null != autoAcceptSlider) {
					SetSlider(autoAcceptSlider.value, limitJoinSlider.value);
				}
			}
		}
	}

	void SetEventSlider() {
		if(null != autoAcceptSlider) {
			autoAcceptSlider.onValueChanged.AddListener(delegate(float _value) {
				OnClickAutoAccept();
				});

		}
		if(null != limitJoinSlider) {
			limitJoinSlider.onValueChanged.AddListener(delegate(float _value) {
				OnClickLimitJoin();
			});
		}
	}

	void SetSlider(float _auto_value, float _limit_join) {
		bool	_disable = (1.0f == _limit_join);
		if(null != limitJoinSlider) {
			limitJoinSlider.value = _limit_join;
		}
		if(null != autoAcceptSlider) {
			autoAcceptSlider.value = _auto_value;
			autoAcceptSlider.interactable = !_disable;
		}

		if(null != autoText) {
			autoText.color = _disable ? autoDisbleColor : autoColor;
		}
	}
}
