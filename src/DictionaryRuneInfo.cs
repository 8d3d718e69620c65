/*
 * Rune set info panel. For the chosen set it shows the set's name and its 2- and 4-piece skills,
 * and puts one rune per rune type into four equip slots. The slots are filtered by a grade that
 * cycles from 1 to 6 and shown at an enchant level that cycles from 0 to 15. DictionaryRuneSetInfo
 * feeds it through SetListItemCount. FindRuneGrade is the one redraw step, run after a new set, a
 * grade or level change, a slot click, and by the detail panel when it closes. Clicking a filled
 * slot opens the set and detail panels with that rune.
 */
using UnityEngine;
using GDS_ClientDefine;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class DictionaryRuneInfo : MonoBehaviour
{

    public DictionaryWindow             dictionaryWindow;

    public DictionaryRuneSetInfo        runeSetInfo;
    public DictionaryRuneDetailInfo     runeDetailInfo;

    /// <summary>
    /// FindRuneGrade indexes this array by the rune type value 0 to 3, so all four entries must be
    /// assigned.
    /// </summary>
    public EquipSlotUI[]                equipSlot = new EquipSlotUI[4];
    // Sets
    private List<GDS_Rune> _runeDataList = new List<GDS_Rune>();
    /// <summary>
    /// Runes of the current set bucketed by type, keyed by the type's integer value.
    /// </summary>
    private Dictionary<int, List<GDS_Rune>> _DicRuneData = new Dictionary<int, List<GDS_Rune>>();          
    // Levels
    private Dictionary<int, List<GDS_Rune>> _DicGradeRuneData = new Dictionary<int, List<GDS_Rune>>();    

    /// <summary>
    /// Grade filter for the slots. It starts at 1, and the up/down buttons keep it within 1 to 6.
    /// </summary>
    private int IndexGradeCount = 1;                                                                // 등급 번호 인덱스
    /// <summary>
    /// Enchant level passed to the slots and the detail panel, kept within 0 to 15.
    /// </summary>
    private int IndexLevelCount = 0;

    public Image RuneSetInfo_Image;
    public Text text_AbilityType_One;
    public Text text_AbilityType_Two;

    public ActorGradeUI _gradeUI;
    public Text Text_GdsName;

    /// <summary>
    /// Last set handed in, kept so that level changes can redraw its texts.
    /// </summary>
    private GDS_RuneSet runeSetSelectData;
    /// <summary>
    /// Type of the rune last clicked. FindRuneGrade uses it to select that slot again on each
    /// redraw.
    /// </summary>
    private GDE_RuneType runeType;

    public void SetListItemCount(GDS_RuneSet runeSetInfo, List<GDS_Rune> itemList)
    {
        if (null != runeSetInfo)
        {
            SetRuneSetInfoAbility(runeSetInfo);
        }

        // Passing the same list instance again skips the rebuild, so the slots are not redrawn.
        if (null != itemList && itemList != _runeDataList)
        {
            _runeDataList = itemList;
            SetRuneType_GdsRuneList();
        }
    }

    void SetRuneType_GdsRuneList()
    {
        _DicRuneData.Clear();

        var count = _runeDataList.Count;
        List<GDS_Rune> _DicRunes_1 = new List<GDS_Rune>();
        List<GDS_Rune> _DicRunes_2 = new List<GDS_Rune>();
        List<GDS_Rune> _DicRunes_3 = new List<GDS_Rune>();
        List<GDS_Rune> _DicRunes_4 = new List<GDS_Rune>();

        // 딕셔너리 풀 돌려서 리스트 나누기
        for (int i = 0; i < count; i++)
        {
            switch (_runeDataList[i].RuneType)
            {
                case GDE_RuneType.Rune1:
                    _DicRunes_1.Add(_runeDataList[i]);
                    break;
                case GDE_RuneType.Rune2:
                    _DicRunes_2.Add(_runeDataList[i]);
                    break;
                case GDE_RuneType.Rune3:
                    _DicRunes_3.Add(_runeDataList[i]);
                    break;
                case GDE_RuneType.Rune4:
                    _DicRunes_4.Add(_runeDataList[i]);
                    break;
                default:
                        break;
            }
        }

        // Each bucket is added even when empty. The Clear at the top keeps Add from meeting a
        // duplicate key.
        for (int i = 0; i < 4; i++)
        {
            switch ((GDE_RuneType)i)
            {
                case GDE_RuneType.Rune1:
                    _DicRuneData.Add(i, _DicRunes_1);
                    break;
                case GDE_RuneType.Rune2:
                    _DicRuneData.Add(i, _DicRunes_2);
                    break;
                case GDE_RuneType.Rune3:
                    _DicRuneData.Add(i, _DicRunes_3);
                    break;
                case GDE_RuneType.Rune4:
                    _DicRuneData.Add(i, _DicRunes_4);
                    break;
                default:
                    break;
            }
        }

        // Redraws the slots for the new set at the current grade.
        FindRuneGrade(IndexGradeCount);
    }

    public void FindRuneGrade(int index = 0)
    {
        var count = _runeDataList.Count;
        List<GDS_Rune> FindedGradeRunes = new List<GDS_Rune>();

        for (int i = 0; i < count; i++)
        {
            if(IndexGradeCount == _runeDataList[i].RuneGrade)
            {
                FindedGradeRunes.Add(_runeDataList[i]);
            }
        }

        var gradeRuneCount = FindedGradeRunes.Count;

        for (int set = 0; set < 4; set++)
        {
            for (int R_list = 0; R_list < gradeRuneCount; R_list++)
            {
                if (set == (int)FindedGradeRunes[R_list].RuneType && (int)FindedGradeRunes[R_list].RuneBaseQuality == 0)
                {
                    // A rune goes to the slot whose index equals its type's integer value, and
                    // only runes with RuneBaseQuality 0 are placed. A type with no such rune at
                    // this grade leaves its slot as it was.
                    equipSlot[set].EquipItem(FindedGradeRunes[R_list], IndexLevelCount);
                    equipSlot[set].SetClickSlotEventFunc(OnClickHasItem);
                    equipSlot[set].SetClickImage(false);

                    // While the detail panel is open, the slot of the remembered type is
                    // highlighted and the detail is redrawn at the current level. This keeps the
                    // same piece in view after a grade or level change.
                    if(runeDetailInfo.gameObject.activeSelf && runeType == FindedGradeRunes[R_list].RuneType)
                    {
                        // 이 부분은 Lv이 변경될 시 같은 정보를 불러오기 위한 처리
                        SubWindow_RuneAcquireInfoWindow.SelectEquipIndex = set;
                        equipSlot[set].SetClickImage(true);
                        runeDetailInfo.Init(FindedGradeRunes[R_list], IndexLevelCount);
                        runeType = FindedGradeRunes[R_list].RuneType;
                    }
                }
            }
        }

        if (null != _gradeUI)
            _gradeUI.SetGrade(IndexGradeCount, 0, false);
    }

    public void OnClickHasItem(EquipSlotUI equipSlot)
    {
        if(null == equipSlot)
        {
            return;
        }

        if(equipSlot.itemGdsData == null)
        {
            return;
        }

        // Open activates the detail panel before FindRuneGrade runs. The clicked slot's highlight
        // is cleared here, and that redraw sets it again because runeType now matches.
        runeSetInfo.Open();
        runeDetailInfo.Open();
        runeDetailInfo.Init(equipSlot.itemGdsData, IndexLevelCount);
        equipSlot.SetClickImage(false);
        runeType = equipSlot.itemGdsData.RuneType;

        FindRuneGrade();
    }

    public void OnClick_DownIndex()
    {
        // Wraps below 1 back to 6: from grade 1, the down button shows grade 6.
        IndexGradeCount--;
        if (IndexGradeCount < 1)
        {
            IndexGradeCount = 6;
        }

        FindRuneGrade(IndexGradeCount);
    }

    public void OnClick_UpLevelIndex()
    {
        // From level 15, the up button wraps to 0.
        IndexLevelCount++;
        if (IndexLevelCount > 15)
        {
            IndexLevelCount = 0;
        }

        // Re-applies the stored set's name and skill texts. A null set is stored and then skipped.
        SetRuneSetInfoAbility(runeSetSelectData);

        FindRuneGrade(IndexLevelCount);
    }

    public void OnClick_DownLevelIndex()
    {
        IndexLevelCount--;
        if (IndexLevelCount < 0)
        {
            IndexLevelCount = 15;
        }

        SetRuneSetInfoAbility(runeSetSelectData);

        FindRuneGrade(IndexLevelCount);
    }

    public void OnClick_UpIndex()
    {
        IndexGradeCount++;
        if (IndexGradeCount > 6)
        {
            IndexGradeCount = 1;
        }

        FindRuneGrade(IndexGradeCount);
    }

    public void OnClick_Close()
    {
        // Hides this panel through the window, then hides the detail panel at once without its
        // close animation.
        dictionaryWindow.SetActiveRuneInfo(false);
        runeDetailInfo.CloseSetInfo();
    }

    void OnEscapeProcess()
    {
        UIMgr.SetActive(this.gameObject, false);
    }

    void OnEnable()
    {
        GameMgr.PushEscapeFunc(OnEscapeProcess);
    }
    void OnDisable()
    {
        GameMgr.PopEscapeFunc(OnEscapeProcess);
    }


    /// <summary>
    /// The set's name and the skills its 2 and 4 pieces give.
    /// </summary>
    void SetRuneSetInfoAbility(GDS_RuneSet _rune_set)
    {
        runeSetSelectData = _rune_set;
        if (null == _rune_set)
            return;

        // The name's locale key is "rune_" followed by the set's IconPath.
        if (null != Text_GdsName)
            Text_GdsName.text = LocalizeMgr.GetLocalizeString("rune_" + _rune_set.IconPath);

        SetSkillText(text_AbilityType_One, _rune_set.Set2PassiveSkill);
        SetSkillText(text_AbilityType_Two, _rune_set.Set4PassiveSkill);
    }

    void SetSkillText(Text _text, int _skill_id)
    {
        if (null == _text)
            return;

        GDS_Skill skill = GameDataSheetManager.GetData<GDS_Skill>(_skill_id);
        // A skill ID with no sheet row blanks the text.
        _text.text = (null != skill) ? LocalizeMgr.GetLocalizeString(skill.InName) : string.Empty;
    }
}
