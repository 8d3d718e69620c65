/*
 * Sizes one row of the guild message list to fit its post. Init shows only the bubble for my own
 * post or only the one for others, lets that bubble fill itself and report its fitted height, then
 * sets the row height from that height; the row width is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildMessageListItem : MonoBehaviour {

	// ==================
	public GuildMessageUI otherMessageUI;
	public GuildMessageUI myMessageUI;

	[HideInInspector]public RectTransform rectTransform;

	public float interval = 50.0f;

	public void Init(GuildPostInfo _post_info) {
		if(null != _post_info) {
			SetActive(_post_info.isMy);

			float	_box_height = 0.0f;
			if(_post_info.isMy) {
				myMessageUI.Init(_post_info, out _box_height);
			} else {
				otherMessageUI.Init(_post_info, out _box_height);
			}
			SetSize(_box_height);
		}
	}

	void SetSize(float _box_height) {
		if(null != rectTransform) {
			Vector2	_size = rectTransform.sizeDelta;
			// Row height is the bubble plus the fixed gap, e.g. a 120 bubble with the default
			// interval of 50 gives a 170 row.
			_size.y = interval + _box_height;
			rectTransform.sizeDelta = _size;
		}
	}

	void SetActive(bool _is_my) {
		if(null != myMessageUI) {
			UIMgr.SetActive(myMessageUI.gameObject, _is_my);
		}

		if(null != otherMessageUI) {
			UIMgr.SetActive(otherMessageUI.gameObject, !_is_my);
		}
	}

	// ==================
	// Mono
	void Awake() {
		if(null == rectTransform) {
			rectTransform = GetComponent<RectTransform>();
		}
	}
}
