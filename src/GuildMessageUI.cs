using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Views and references that draw one chat message.
/// </summary>
public class GuildMessageUI : MonoBehaviour {

	public UIAssetIcon		actorIcon;
	public Text				levelAndNameText;
	public Text				messageText;
	public Text				messageTimeText;
	public Image			memberGrade;
	public SpriteList		memberGradeList;

	public GuildSpeechBoxAlign	speechBoxAlign;
	public GameObject			deleteObj;

	/// <summary>
	/// The post this view last showed.
	/// </summary>
	GuildPostInfo		_postInfo;

	/// <summary>
	/// Fills the bubble from the post; _box_height is the bubble's height after it fits the text.
	/// </summary>
	public void Init(GuildPostInfo _post_info, out float _box_height) {
		_postInfo = _post_info;
		_box_height = 0.0f;

		if(null != actorIcon) {
			actorIcon.LoadActorIcon(_postInfo.heroID, false);
		}

		if(null != levelAndNameText) {
			levelAndNameText.text = string.Format("Lv.{0} {1}", _postInfo.accountLv, _postInfo.nickName);
		}

		if(null != messageText) {
			messageText.text = _postInfo.value3;
		}

		if(null != messageTimeText) {
			messageTimeText.text = Helper_Guild.GetLogTimeText(_postInfo.writeTime);
		}

		SetMemberGrade(_postInfo.writerSerialID);

		// Only the writer or a member who may manage members deletes a post.
		if(null != deleteObj) {
			UIMgr.SetActive(deleteObj, _postInfo.isMy || Helper_Guild.HasAuthority_AcceptJoin());
		}

		if(null != speechBoxAlign && null != messageText) {
			speechBoxAlign.Align(messageText.preferredWidth, messageText.preferredHeight);
			_box_height = speechBoxAlign.height;
		}
	}

	/// <summary>
	/// The writer's grade in my guild; a writer who left shows no grade.
	/// </summary>
	void SetMemberGrade(ulong _writer_serial) {
		if(null == memberGrade || null == memberGradeList) {
			return;
		}

		GuildMember	_writer = null;
		MyGuildInfo	_my_guild = GuildMgr.Instance.myGuildInfo;
		bool		_is_member = null != _my_guild && _my_guild.members.TryGetValue(_writer_serial, out _writer);

		UIMgr.SetActive(memberGrade.gameObject, _is_member);
		if(_is_member) {
			memberGrade.sprite = memberGradeList.GetSprite((int)_writer.memberGrade);
		}
	}
}
