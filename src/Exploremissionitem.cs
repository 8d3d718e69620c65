/*
 * Fills one row of the list of explorations that can be started and opens the preparation window
 * when the row is chosen. Init stores the exploration and looks up its sheet data; if found, it
 * fills images, attributes, texts and rewards. It then collects the three recommended classes and
 * elements and checks whether a recommended team exists. OnClickExplore records the chosen id in
 * the mission manager before opening the preparation window, which reads the id from there.
 */
using System;
using System.Collections.Generic;
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;

public partial class Exploremissionitem : MonoBehaviour
{
	#region [ Varialble ]

	public Text _textMainDesc;
	public Text _TextRecBattleText;
	public Text _TextRewardExp;
	public Text _TextRecBattleCount;

	public ActorAttributeGroup AttributeGroup;
	public Button btn_Explore;

	public SpriteList scenarioBGPrefabs;

	public Image mapBGImage;
	public UIAssetIcon actorImage;

	public RewardItem _rewarditemslot;
	public RewardItem _rewardGolditemslot;
	public GameObject SelectExploreFinish;

	GDS_ClientDefine.GDS_Explore _gdsExplore;
	ProtoDefine.GameProtocol.DefExplore _defExplore;
	int DefSeqIndex = -1;
	int exploreDefID;
	bool isRecommandExplore = false;
	private GDE_RewardType _rewardType = GDE_RewardType.None;

	#endregion

	void SetGdsExploreImage()
	{
		if (null != actorImage)
		{
			actorImage.LoadImage(_gdsExplore.ActorIconPath, true);
		}

		if (null != mapBGImage)
		{
			mapBGImage.sprite = scenarioBGPrefabs.GetSprite(_gdsExplore.MapIconPath);
		}
	}

	// 도전 목표 정보 갱신 메소드
	void SetActorAttribute()
	{
		if (null != AttributeGroup)
		{
			AttributeGroup.SetAttributeType(_gdsExplore);
		}
	}

	void RewardGold(int GoldValue)
	{
		if (null != _rewardGolditemslot)
		{
			_rewardGolditemslot.SetRewardImage(GDE_RewardType.Gold, GoldValue);
		}
	}

	// 추천 직업군, 속성에 대한 리스트를 담아두는 공간
	private List<GDE_ActorClass> classLists = new List<GDE_ActorClass>();
	private List<GDE_ActorElement> elementLists = new List<GDE_ActorElement>();
	private List<ActorData> SuitableMaterials = new List<ActorData>();
	private readonly List<ActorData> _tempActorDatas = new List<ActorData>();

	// 미션 추천 리스트를 추가하는 메서드
	void AddClassGroup(GDS_ClientDefine.GDS_Explore gdsExplore, List<GDE_ActorClass> actorClassList)
	{
		if (gdsExplore != null && actorClassList != null)
		{
			// The list is cleared first, so repeated Init calls on a reused row keep exactly three
			// entries in sheet order.
			actorClassList.Clear();
			actorClassList.Add(gdsExplore.RecClass1);
			actorClassList.Add(gdsExplore.RecClass2);
			actorClassList.Add(gdsExplore.RecClass3);
		}
	}

	// 미션 탐색에서 추천 속성 리스트를 추가하는 메서드
	void AddClassElement(GDS_ClientDefine.GDS_Explore gdsExplore, List<GDE_ActorElement> actorElementList)
	{
		if (gdsExplore != null && actorElementList != null)
		{
			actorElementList.Clear();
			actorElementList.Add(gdsExplore.RecElement1);
			actorElementList.Add(gdsExplore.RecElement2);
			actorElementList.Add(gdsExplore.RecElement3);
		}
	}

	// 탐험가능목록에 화살표로 추천 탐색을 할 수 있는 조건에 맞는지 체크하고 추천탐색이 가능한 목록에는 화살표 이팩트를 표시함
	public void ExploreRecommandCheck()
	{
		// Without the arrow object no check runs, and the previous recommendation state stays.
		if (null == SelectExploreFinish)
		{
			return;
		}

		isRecommandExplore = false;
		SelectExploreFinish.SetActive(false);

		// These are reset before the search so a reused row never keeps the previous exploration's
		// candidates or arrow.
		SuitableMaterials.Clear();
		_tempActorDatas.Clear();

		// 탐험 추천액터 채움
		isRecommandExplore = false;
		SelectExploreFinish.SetActive(false);

		var recommandActors = Helper_Recommand.FindRecommandActorDatas(_gdsExplore);

		// 추천공식에 맞을 때까지 반복하다가 있으면 액터를 넣는다.
		if (Helper_Recommand.FindSearchConditions(_gdsExplore, recommandActors) && 0 < recommandActors.Count)
		{
			isRecommandExplore = true;

			SuitableMaterials.AddRange(recommandActors);

			// 화살표 이펙트
			SelectExploreFinish.SetActive(true);
		}
	}

	/// <summary>
	/// 떠날 수 있는 탐험 한 줄: 그림, 설명, 추천 전투력과 인원, 보상, 추천 속성.
	/// </summary>
	public void Init(ProtoDefine.GameProtocol.DefExplore _explore)
	{
		_defExplore = _explore;
		// _explore must not be null; exploreDefID is stored even when no sheet entry exists.
		exploreDefID = _explore.exploreId;
		_gdsExplore = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(exploreDefID);
		// A missing sheet entry leaves the row's earlier content as it was.
		if (null == _gdsExplore)
			return;

		SetGdsExploreImage();
		SetActorAttribute();

		if (null != _textMainDesc)
			_textMainDesc.text = LocalizeMgr.GetLocalizeString(_gdsExplore.InName);
		if (null != _TextRecBattleText)
			_TextRecBattleText.text = _gdsExplore.RecBattlePower.ToString();
		if (null != _TextRewardExp)
			_TextRewardExp.text = _gdsExplore.RewardExp.ToString();
		if (null != _TextRecBattleCount)
			_TextRecBattleCount.text = _gdsExplore.ReqActorCount.ToString();

		_rewardType = _gdsExplore.SuccessRewardType;
		if (null != _rewarditemslot)
		{
			_rewarditemslot.Clear();
			// The reward slot is cleared first and left empty when the reward type is None.
			if (GDE_RewardType.None != _rewardType)
				Helper_Item.SetReward(_rewarditemslot, _rewardType, _gdsExplore.SuccessReward, _gdsExplore.SuccessRewardCount);
		}
		RewardGold(_gdsExplore.RewardGold);

		AddClassGroup(_gdsExplore, classLists);
		AddClassElement(_gdsExplore, elementLists);
		ExploreRecommandCheck();
	}

	/// <summary>
	/// 탐험 고르기: 이 탐험으로 탐험 준비 창을 연다.
	/// </summary>
	public void OnClickExplore()
	{
		// A row without sheet data does nothing on click.
		if (null == _gdsExplore)
			return;

		// The id is set before opening so the preparation window reads this exploration.
		ExploreMissionMgr.Instance.selectedExploreId = exploreDefID;
		UIMgr.OpenWindow(WindowType.explorationPrepare);
	}
}
