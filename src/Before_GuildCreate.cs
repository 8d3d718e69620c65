/*
 * Drives the guild creation form. Enabling the object resets the form and subscribes to the guild
 * manager's name-check and guild-info events; disabling removes them. The create button stays off
 * until a name check reports the name usable. The mark preview is drawn from the shared
 * GuildSub_MakeGuildMark.makeMark value, which Init clears and which is redrawn when a mark update
 * arrives. The two sliders are coupled through SetSlider: turning the join limit on forces
 * auto-accept to 0 and locks it.
 */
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
	/// Updates the character counter to the intro's current length. The counter is display only;
	/// the intro is validated in OnClickCreate.
	/// </summary>
	public void OnChangedIntro()
	{
		if (null != inputMessage) {
			SetMessageLength(inputMessage.text.Length);
		}
	}

	/// <summary>
	/// Both sliders share one handler, so a change to either reapplies the combined rule in
	/// OnClickLimitJoin.
	/// </summary>
	public void OnClickAutoAccept()
	{
		OnClickLimitJoin();
	}

	public void OnClickLimitJoin()
	{
		if (null != limitJoinSlider) {
			// A limit of exactly 1 wins: auto-accept is reset to 0 and locked. Otherwise both
			// current values are kept, and SetSlider just unlocks auto-accept and restores its
			// text color. Setting slider values inside SetSlider raises onValueChanged again and
			// lands back here, but the second pass finds the values already set, so the chain
			// stops.
			if (1f == limitJoinSlider.value) {
				SetSlider(0f, 1f);
			} else {
				if (null != autoAcceptSlider) {
					SetSlider(autoAcceptSlider.value, limitJoinSlider.value);
				}
			}
		}
	}

	void SetEventSlider()
	{
		if (null != autoAcceptSlider) {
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

	/// <summary>
	/// Starts a fresh form: empty inputs, free join, the default mark and the name not yet checked.
	/// </summary>
	void Init()
	{
		// Listeners are added only on the first Init, so repeated enables don't stack duplicate
		// handlers on the sliders.
		if (false == _isSetEventSlider) {
			_isSetEventSlider = true;
			SetEventSlider();
		}

		ClearInput();
		SetMessageLength(0);
		// Both 0 means auto-accept off and join not limited, with auto-accept left interactable.
		SetSlider(0f, 0f);

		// The shared mark is cleared before SetGuildMark, so the preview is drawn from the reset
		// value and not one left over from an earlier visit to the form.
		GuildSub_MakeGuildMark.makeMark.Clear();
		SetGuildMark();
		// The create button starts disabled every time the form opens, so a name has to be checked
		// again.
		SetActiveCreateText(false);
	}

	void SetMessageLength(int _length)
	{
		if (null != countText) {
			// For example, 37 characters shows "37/200".
			countText.text = string.Format("{0}/{1}", _length, IntroMaxLength);
		}
	}

	void SetGuildMark()
	{
		if (null != guildMark) {
			MarkIndex mark = GuildSub_MakeGuildMark.makeMark;
			guildMark.Init(mark.markIndex, mark.markColorIndex, mark.markBGIndex);
		}
	}

	/// <summary>
	/// A usable name enables the create button; a taken one keeps it off and says so.
	/// </summary>
	void OnCheckGuildName(bool _is_usable)
	{
		SetActiveCreateText(_is_usable);

		if (false == _is_usable) {
			Helper_MsgBox.ShowMsg("msgbox_guild_create_name_used");
		}
	}

	public void OnClickCheckName()
	{
		if (null != inputGuildName) {
			// The result comes back through GuildMgr.eventCheckGuildName and is handled by
			// OnCheckGuildName while the form is enabled.
			GuildMgr.Instance.TryGuildCheckName(inputGuildName.text);
		}
	}

	/// <summary>
	/// Creates the guild with the checked name, the intro, the join setting of the sliders and the
	/// mark made.
	/// </summary>
	public void OnClickCreate()
	{
		string err_local_key;
		string intro = (null != inputMessage) ? inputMessage.text : string.Empty;
		// An invalid intro stops here and shows the localized error named by err_local_key; no
		// request is sent.
		if (false == Helper_Guild.IsValid_GuildIntroMsg(intro, out err_local_key)) {
			SystemMessageManager.Instance.ShowMessageBox(LocalizeMgr.GetLocalizeString(err_local_key));
			return;
		}

		float auto_accept = (null != autoAcceptSlider) ? autoAcceptSlider.value : 0f;
		float limit_join = (null != limitJoinSlider) ? limitJoinSlider.value : 0f;
		// The two slider floats go through Helper_Guild.GetConvertJoinType, which maps them to the
		// join type sent with the request.
		GuildMgr.Instance.TryGuildCreate(inputGuildName.text, intro,
			Helper_Guild.GetConvertJoinType(auto_accept, limit_join), GuildSub_MakeGuildMark.makeMark);
	}

	const int IntroMaxLength = 200;
	/// <summary>
	/// Guards SetEventSlider so the slider listeners are added on the first Init only.
	/// </summary>
	bool _isSetEventSlider = false;

	/// <summary>
	/// Only mark updates redraw the preview here; other update kinds are ignored.
	/// </summary>
	void OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type)
	{
		if (_update_type == UpdateGuildInfoType.GuildMark) {
			SetGuildMark();
		}
	}

	void SetSlider(float _auto_value, float _limit_join)
	{
		// Only an exact 1 counts as limited, matching the check in OnClickLimitJoin.
		bool is_limit_join = 1f == _limit_join;

		if (null != limitJoinSlider) {
			limitJoinSlider.value = _limit_join;
		}

		if (null != autoAcceptSlider) {
			autoAcceptSlider.value = _auto_value;
			// Auto-accept is locked while joining is limited, and its label switches to
			// autoDisbleColor to show this.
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
		// createObj and createDisableObj are always set opposite to each other.
		UIMgr.SetActive(createObj, _is_create);
		UIMgr.SetActive(createDisableObj, !_is_create);
	}
#endregion
	void OnEnable()
	{
		// The reset runs on every enable, so leaving and returning to the tab discards a
		// half-filled form and its name check.
		Init();
		GuildMgr.eventUpdatedMyGuildInfo += OnUpdatedMyGuildInfo;
		GuildMgr.eventCheckGuildName += OnCheckGuildName;
	}

	void OnDisable()
	{
		// Unsubscribes, so a disabled form no longer reacts to name checks or mark updates.
		GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
		GuildMgr.eventCheckGuildName -= OnCheckGuildName;
	}
}
