/*
 * Fills one row of the tower ranking from a ranking entry: rank, hero icon and level, nickname and
 * cleared floor. It converts the clear date from Unix seconds to local time and lights exactly one
 * floor image. Each text and widget is optional and is skipped when not assigned.
 */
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

	enum FloorImg {        

		Normarl = 0,
		Boss_5 = 1,
		Boss_10 = 2
	}

	/// <summary>
	/// 순위 한 줄: 순위, 대표 영웅과 레벨, 이름, 깬 층 (보스 층 그림), 깬 날짜와 시각.
	/// </summary>
	public void Init(EndlessTowerRankingListData _data) {
		_curData = _data;

		if(null != rankOrderUI) { rankOrderUI.SetRank(_data.rank); }
		if(null != actorIconUI) { actorIconUI.LoadActorIcon(_data.heroId, false); }
		if(null != levelText) { levelText.text = _data.heroLv.ToString(); }
		if(null != nickName) { nickName.text = _data.nickName; }
		if(null != txt_floor) { txt_floor.text = _data.clearFloor.ToString(); }

		// clearDate is Unix seconds; LocalDateTime shifts it into the device's time zone before
		// formatting as a date and a 24-hour time.
		System.DateTime date = System.DateTimeOffset.FromUnixTimeSeconds(_data.clearDate).LocalDateTime;
		if(null != spendDay) { spendDay.text = date.ToString("yyyy.MM.dd"); }
		if(null != spendTime) { spendTime.text = date.ToString("HH:mm"); }

		GDS_EndlessTower tower = GameDataSheetManager.GetData<GDS_EndlessTower>(_data.clearFloor);
		// A floor missing from the sheet, or one that is not a boss, uses the normal image. Boss
		// floors divisible by 10 use Boss_10 and other boss floors use Boss_5, e.g. boss floor 15
		// gives Boss_5 and floor 20 gives Boss_10.
		FloorImg floorImg = (null == tower || false == tower.IsBoss) ? FloorImg.Normarl : (0 == _data.clearFloor % 10 ? FloorImg.Boss_10 : FloorImg.Boss_5);
		// Only the image at the chosen index stays on, so a reused row keeps no old image.
		for(int i = 0; null != img_Floor && i < img_Floor.Length; ++i) {
			UIMgr.SetActive(img_Floor[i], i == (int)floorImg);
		}
	}
}
