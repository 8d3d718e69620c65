/*
 * Accessory-set panel of the dictionary. It takes a set's accessories, keeps a grade index (1 to
 * 6) and an enchant level (1 to GameDB.AccessoryMaxLv), and fills four equip slots with the set's
 * accessories of one grade. The arrow buttons wrap the grade or level and refill the slots.
 * Clicking a filled slot opens the set and detail panels, highlights that slot and shows its
 * accessory in detail. While enabled, the panel's escape handler sits on GameMgr's escape stack
 * and deactivates the object.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using GDS_ClientDefine;

public partial class DictionaryAccessoryInfo : MonoBehaviour
{
    public DictionaryWindow dictionaryWindow;
    public DictionaryAccessorySetInfo accessorySetInfo;
    public DictionaryAccessoryDetailInfo accessoryDetailInfo;

    public UnityEngine.UI.Image AccessorySetInfo_Image;
    public UnityEngine.UI.Text text_AbilityType_One;
    public UnityEngine.UI.Text text_AbilityType_Two;
    public UnityEngine.UI.Text text_AbilityType_three;
    public ActorGradeUI _gradeUI;   // Gds_Accessory.AccGrade로 변경
    public UnityEngine.UI.Text Text_GdsName;

    /// <summary>
    /// The last set passed in is kept so that the level buttons can redraw the skill texts.
    /// </summary>
    private GDS_AccessorySet accessorySetSelectData;
    /// <summary>
    /// This is the type of the accessory last clicked. While the detail panel is visible,
    /// FindAccessoryGrade selects the slot of this type again.
    /// </summary>
    private GDE_AccessoryType accessoryType;

    /// <summary>목걸이, 귀걸이, 반지, 팔찌 순서로 생성해주어야 한다.</summary>
    public EquipAccSlotUI[] equipSlot = new EquipAccSlotUI[4];
    private List<GDS_Accessory> _accessoryDataList = new List<GDS_Accessory>();
    /// <summary>
    /// Maps the slot index (0 necklace, 1 earring, 2 ring, 3 bracelet) to that type's accessories,
    /// and is rebuilt for each new list.
    /// </summary>
    private Dictionary<int, List<GDS_Accessory>> _DicAccessoryData = new Dictionary<int, List<GDS_Accessory>>();
    private Dictionary<int, List<GDS_Accessory>> _DicGradeAccessoryData = new Dictionary<int, List<GDS_Accessory>>();

    /// <summary>
    /// Both start at 1. The arrow buttons keep the grade within 1 to 6 and the level within 1 to
    /// GameDB.AccessoryMaxLv.
    /// </summary>
    private int IndexGradeCount = 1;
    private int IndexLevelCount = 1;

    public void SetListItemCount(GDS_AccessorySet accessorySetInfo, List<GDS_Accessory> itemList)
    {
        if (accessorySetInfo != null)
        {
            this.SetAccessorySetInfoAbility(accessorySetInfo);
        }

        // The comparison is by reference: passing the same list object again skips the rebuild,
        // and a null list keeps the previous one.
        if (itemList != null && itemList != this._accessoryDataList)
        {
            this._accessoryDataList = itemList;
            SetAccessoryType_GdsAccessoryList();
        }
    }

    void SetAccessoryType_GdsAccessoryList()
    {
        // Clear must come first because Dictionary.Add throws on a key that already exists.
        this._DicAccessoryData.Clear();
        var dataCount=_accessoryDataList.Count;

        List<GDS_Accessory> _NecklaceList = new List<GDS_Accessory>();
        List<GDS_Accessory> _EarringList = new List<GDS_Accessory>();
        List<GDS_Accessory> _RingList = new List<GDS_Accessory>();
        List<GDS_Accessory> _BraceletList = new List<GDS_Accessory>();

        for (int i = 0; i < dataCount; i++)
        {
            // Accessories of any type other than the four are dropped.
            switch (_accessoryDataList[i].AccessoryType)
            {
                case GDE_AccessoryType.Necklace:
                    _NecklaceList.Add(_accessoryDataList[i]);
                    break;
                case GDE_AccessoryType.Earring:
                    _EarringList.Add(_accessoryDataList[i]);
                    break;
                case GDE_AccessoryType.Ring:
                    _RingList.Add(_accessoryDataList[i]);
                    break;
                case GDE_AccessoryType.Bracelet:
                    _BraceletList.Add(_accessoryDataList[i]);
                    break;
            }
        }

        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    _DicAccessoryData.Add(i, _NecklaceList);
                    break;
                case 1:
                    _DicAccessoryData.Add(i, _EarringList);
                    break;
                case 2:
                    _DicAccessoryData.Add(i, _RingList);
                    break;
                case 3:
                    _DicAccessoryData.Add(i, _BraceletList);
                    break;
            }
        }
        FindAccessoryGrade(IndexGradeCount);
    }

    /// <summary>
    /// index에 해당하는 Grade 악세서리 받아오기
    /// </summary>
    /// <param name="index"></param>
    public void FindAccessoryGrade(int index = 0)
    {
        var dataCount = this._accessoryDataList.Count;

        List<GDS_Accessory> _GradeList = new List<GDS_Accessory>();
        for (int i = 0; i < dataCount; i++)
        {
            // Filters the whole list by AccGrade equal to index, so the default argument 0 keeps
            // only accessories whose grade is 0.
            if (index == this._accessoryDataList[i].AccGrade)
            {
                _GradeList.Add(this._accessoryDataList[i]);
            }
        }

        var gradeDataCount = _GradeList.Count;

        for (var j = 0; j < 4; ++j)
        {
            for (var i = 0; i < gradeDataCount; ++i)
            {
                // Slot j only receives accessories whose type has integer value j. Slots with no
                // match keep what they held before, and when two accessories of one type share the
                // grade, the later one ends up in the slot.
                if (j == (int)_GradeList[i].AccessoryType)
                {
                    equipSlot[j].EquipItem(_GradeList[i], IndexLevelCount);
                    equipSlot[j].SetClickSlotEventFunc(OnClickHasAccessory);
                    equipSlot[j].SetClickImage(false);
                    // While the detail panel is visible, the slot of the last clicked type is
                    // highlighted again and the detail panel shows that slot's accessory at the
                    // current level.
                    if(this.accessoryDetailInfo.gameObject.activeSelf && this.accessoryType == _GradeList[i].AccessoryType)
                    {
                        SubWindow_AccessoryAcquireInfoWindow.SelectEquipIndex = j;
                        equipSlot[j].SetClickImage(true);
                        this.accessoryDetailInfo.Init(_GradeList[i], this.IndexLevelCount);
                        this.accessoryType = _GradeList[i].AccessoryType;
                    }
                }
            }
        }

        if (null != this._gradeUI)
        {
            // The grade UI shows IndexGradeCount, not the index argument.
            this._gradeUI.SetGrade(this.IndexGradeCount, 0, false);
        }
    }

    public void OnClickHasAccessory(EquipAccSlotUI _equipSlot)
    {
        // Empty slots and slots without sheet data ignore the click.
        if (_equipSlot == null)
            return;
        if (_equipSlot.itemGdsData == null)
            return;

        accessorySetInfo.Open();
        accessoryDetailInfo.Open();
        accessoryDetailInfo.Init(_equipSlot.itemGdsData, IndexLevelCount);

        for (var i = 0; i < equipSlot.Length; ++i)
        {
            if (equipSlot[i] != _equipSlot)
            {
                equipSlot[i].SetClickImage(false);
            }
        }
        _equipSlot.SetClickImage(true);
        // FindIndex with Equals gives the clicked slot's position, 0 to 3, which is stored in
        // SubWindow_AccessoryAcquireInfoWindow.SelectEquipIndex.
        SubWindow_AccessoryAcquireInfoWindow.SelectEquipIndex = equipSlot.ToList().FindIndex(x => x.Equals(_equipSlot));
        this.accessoryType = _equipSlot.itemGdsData.AccessoryType;
        // The refill uses the default argument 0, which filters for AccGrade 0.
        FindAccessoryGrade();
    }

    // 등급 [이전버튼]
    public void OnClick_DownIndex()
    {
        --IndexGradeCount;

        // Going down from grade 1 gives 0, which wraps to 6.
        if (1 > IndexGradeCount)
        {
            // 6 = 신화
            IndexGradeCount = 6;
        }

        FindAccessoryGrade(IndexGradeCount);
    }

    // 레벨 [다음버튼]
    public void OnClick_UpLevelIndex()
    {
        ++this.IndexLevelCount;

        // For example, if AccessoryMaxLv were 10, going up from level 10 gives 11, which wraps to
        // 1.
        if (GameDB.AccessoryMaxLv < this.IndexLevelCount)
        {
            this.IndexLevelCount = 1;
        }

        // The skill texts are redrawn for the stored set. If no set was stored, the method returns
        // right after storing null again.
        this.SetAccessorySetInfoAbility(this.accessorySetSelectData);
        FindAccessoryGrade(this.IndexGradeCount);
    }

    // 레벨 [이전버튼]
    public void OnClick_DownLevelIndex()
    {
        --this.IndexLevelCount;

        if (1 > IndexLevelCount)
        {
            this.IndexLevelCount = GameDB.AccessoryMaxLv;
        }

        this.SetAccessorySetInfoAbility(accessorySetSelectData);
        FindAccessoryGrade(IndexGradeCount);
    }

    // 등급 [다음버튼]
    public void OnClick_UpIndex()
    {
        ++IndexGradeCount;

        // Going up from grade 6 gives 7, which wraps to 1.
        if (6 < IndexGradeCount)
        {
            IndexGradeCount = 1;
        }

        FindAccessoryGrade(IndexGradeCount);
    }

    /// <summary>
    /// 악세 목록 닫기, 최기 image 상태로 초기화
    /// </summary>
    public void OnClick_Close()
    {
        // dictionaryWindow and accessoryDetailInfo must both be assigned, since neither is
        // null-checked.
        this.dictionaryWindow.SetActiveAccInfo(false);
        this.accessoryDetailInfo.CloseSetInfo();
    }

    private void OnEscapeProcess()
    {
        UIMgr.SetActive(gameObject, false);
    }

    void OnEnable()
    {
        // Pushing on enable and popping on disable tie the escape registration to the time this
        // object is active.
        GameMgr.PushEscapeFunc(OnEscapeProcess);
    }

    void OnDisable()
    {
        GameMgr.PopEscapeFunc(OnEscapeProcess);
    }

    /// <summary>
    /// The set's name and the skills its 2, 3 and 4 pieces give.
    /// </summary>
    public void SetAccessorySetInfoAbility(GDS_AccessorySet _accessory_set)
    {
        this.accessorySetSelectData = _accessory_set;
        if (null == _accessory_set)
            return;

        // The name's localize key is "ui_" followed by the set's IconPath.
        if (null != this.Text_GdsName)
            this.Text_GdsName.text = LocalizeMgr.GetLocalizeString("ui_" + _accessory_set.IconPath);

        this.SetSkillText(this.text_AbilityType_One, _accessory_set.Set2PassiveSkill);
        this.SetSkillText(this.text_AbilityType_Two, _accessory_set.Set3PassiveSkill);
        this.SetSkillText(this.text_AbilityType_three, _accessory_set.Set4PassiveSkill);
    }

    void SetSkillText(UnityEngine.UI.Text _text, int _skill_id)
    {
        if (null == _text)
            return;

        GDS_Skill skill = GameDataSheetManager.GetData<GDS_Skill>(_skill_id);
        // A skill id with no sheet row leaves the text empty.
        _text.text = (null != skill) ? LocalizeMgr.GetLocalizeString(skill.InName) : string.Empty;
    }
}
