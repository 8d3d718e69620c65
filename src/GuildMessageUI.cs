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
}
