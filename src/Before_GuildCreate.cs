using UnityEngine;
using UnityEngine.UI;

public partial class Before_GuildCreate : MonoBehaviour
{
	#region GuildCreateSub
	public InputField	inputGuildName;
	public InputField inputMessage;
	public Text countText;
	public GuildMark guildMark;
	public Slider autoAcceptSlider;
	public Slider limitJoinSlider;

	public GameObject createObj;
	public GameObject createDisableObj;

	public Text autoText;
	public Color autoColor;
	public Color autoDisbleColor;

	/// <summary>
	/// Recounts the intro length on every edit so the shown count follows the text, including after
	/// ClearInput empties it.
	/// </summary>
	public void OnChangedIntro()
	{
		if (null != inputMessage) {
			SetMessageLength(inputMessage.text.Length);
		}
	}

	/// <summary>
	/// Both sliders share one handler, so the limit-join rule is applied whichever slider moved.
	/// </summary>
	public void OnClickAutoAccept()
	{
		OnClickLimitJoin();
	}

	public void OnClickLimitJoin()
	{
		if (null != limitJoinSlider) {
			// While join is limited (1), auto-accept is forced to 0 and locked; otherwise both
			// current values are kept and auto-accept is unlocked again.
			if (1f == limitJoinSlider.value) {
				SetSlider(0f, 1f);
			} else {
				if (null != autoAcceptSlider) {
					SetSlider(autoAcceptSlider.value, limitJoinSlider.value);
				}
			}
		}
	}

	/// <summary>
	/// Listeners are added, never removed, so calling this more than once would run each handler
	/// several times per change.
	/// </summary>
	void SetEventSlider()
	{
		if (null != autoAcceptSlider) {
			// Setting slider values inside SetSlider raises onValueChanged again; it settles
			// because the second pass writes the same values.
			autoAcceptSlider.onValueChanged.AddListener(delegate (float _value) {
				OnClickAutoAccept();
			});
		}

		if (null != limitJoinSlider) {
			limitJoinSlider.onValueChanged.AddListener(delegate (float _value) {
				OnClickLimitJoin();
			});
		}
	}

	void OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type)
	{
		if (_update_type == UpdateGuildInfoType.GuildMark) {
			SetGuildMark();
		}
	}

	/// <summary>
	/// A limit value of exactly 1 counts as limited; any other value leaves auto-accept usable.
	/// </summary>
	void SetSlider(float _auto_value, float _limit_join)
	{
		bool is_limit_join = 1f == _limit_join;

		if (null != limitJoinSlider) {
			limitJoinSlider.value = _limit_join;
		}

		if (null != autoAcceptSlider) {
			autoAcceptSlider.value = _auto_value;
			autoAcceptSlider.interactable = (!is_limit_join);
		}

		if (null != autoText) {
			autoText.color = (is_limit_join) ? autoDisbleColor : autoColor;
		}
	}

	void ClearInput()
	{
		if (null != inputGuildName) {
			inputGuildName.text = string.Empty;
		}

		if (null != inputMessage) {
			inputMessage.text = string.Empty;
		}
	}

	void SetActiveCreateText(bool _is_create)
	{
		UIMgr.SetActive(createObj, _is_create);
		UIMgr.SetActive(createDisableObj, !_is_create);
	}
#endregion
	/// <summary>
	/// Init runs before subscribing, so events raised during Init are not handled here.
	/// </summary>
	void OnEnable()
	{
		Init();
		GuildMgr.eventUpdatedMyGuildInfo += OnUpdatedMyGuildInfo;
		GuildMgr.eventCheckGuildName += OnCheckGuildName;
	}

	/// <summary>
	/// Unsubscribes on disable so a hidden create screen no longer reacts to guild events.
	/// </summary>
	void OnDisable()
	{
		GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
		GuildMgr.eventCheckGuildName -= OnCheckGuildName;
	}
}
