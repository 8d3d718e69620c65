using UnityEngine;
using UnityEngine.UI;
using GDS_EndlessTower = GDS_ClientDefine.GDS_EndlessTower;

public class EndlessTowerRankListItem : MonoBehaviour {

	public ArenaRankOrderUI rankOrderUI;

	public UIAssetIcon actorIconUI;
	public Text levelText;
	public Text nickName;

	[SerializeField]
	private Text spendDay;
	[SerializeField]
	private Text spendTime;

	[SerializeField]
	private Text txt_floor;
	[SerializeField]
	private GameObject[] img_Floor;

	private EndlessTowerRankingListData _curData = null;

	/// <summary>
	/// Floor image kinds: normal, fifth-floor boss and tenth-floor boss, numbered from 0 without
	/// gaps.
	/// </summary>
	enum FloorImg {        

		Normarl = 0,
		Boss_5 = 1,
		Boss_10 = 2
	}
}
