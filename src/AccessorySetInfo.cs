/*
 * Derives the set bonuses of a worn accessory loadout. Apply resets all state, gathers each
 * equipped accessory's abilities into baseAbilList and counts worn pieces per set id. It then
 * turns those counts into set skills and finally sums the passive abilities of those skills per
 * ability type into AccessorySetAbilList. The steps must run in this order because each reads what
 * the step before filled. Icon paths are recorded per skill id as skills are added.
 */
using GDS_ClientDefine;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class AccessorySetInfo
{
    private List<Ability> _base_abil_list = new List<Ability>();
    private List<GDS_Skill> _Accessory_set_skills = new List<GDS_Skill>();
    private List<Ability> _Accessory_set_abil_list = new List<Ability>();

    /// <summary> key : _Accessory_set_id ,  value : number of Accessory set parts </summary>
    private Dictionary<int, int> _AccessorySetCountDic = new Dictionary<int, int>();
    /// <summary>
    /// Maps a skill id to the icon path of the set that granted it. A later set with the same skill
    /// id overwrites the path.
    /// </summary>
    private Dictionary<int, string> _AccessorySetIconPathDic = new Dictionary<int, string>();
    /// <summary>
    /// Running per-type totals, used only while building AccessorySetAbilList.
    /// </summary>
    private Dictionary<GDE_AbilityType, float> _abilTypeDic = new Dictionary<GDE_AbilityType, float>();

    public List<Ability> baseAbilList
    {
        get { return _base_abil_list; }
    }

    public List<GDS_Skill> AccessorySetSkills
    {
        get { return _Accessory_set_skills; }
    }

    public List<Ability> AccessorySetAbilList
    {
        get { return _Accessory_set_abil_list; }
    }

    public void Clear()
    {
        _base_abil_list.Clear();
        _Accessory_set_skills.Clear();
        _Accessory_set_abil_list.Clear();
        _AccessorySetCountDic.Clear();
        _abilTypeDic.Clear();
        _AccessorySetIconPathDic.Clear();
    }    

    public void Apply(GDS_Actor actor_script, AccessoryAbilityInfo[] equip_Accessory_array)
    {
        // Clearing first keeps repeated Apply calls from stacking. A null array leaves every list
        // empty.
        this.Clear();
        if (equip_Accessory_array != null)
        {
            // One scratch list is reused for every accessory, and each pass's contents are
            // appended to baseAbilList.
            List<Ability> _abil_list = new List<Ability>();
            int _equip_count = 0;            
            for (int _i = 0, _imax = equip_Accessory_array.Length; _i < _imax; ++_i)
            {
                if (equip_Accessory_array[_i] != null)
                {
                    AbilityFinder.FindAccessoryAbility(equip_Accessory_array[_i], ref _abil_list);
                    InitBaseAbilList(_abil_list);
                    // Each worn piece adds one to its set's count. Set ids of 0 or less are not
                    // counted.
                    AddAccessorySetCountDic(equip_Accessory_array[_i].AccessorySetID);
                    ++_equip_count;
                }
            }
        }
        InitAccessorySetSkillList();
        InitAccessorySetAbilList();
    }

    /// <summary> 세트 Icon을 스킬reward id로 가져옴 </summary>
    /// <param name="_skill_id"> reward id </param>
    /// <returns> icon path </returns>
    public string GetAccessorySetIconPath(int _skill_id)
    {
        // Unknown skill ids give string.Empty.
        if (null != _AccessorySetIconPathDic && 0 < _AccessorySetIconPathDic.Count)
        {
            if (_AccessorySetIconPathDic.ContainsKey(_skill_id))
            {
                return _AccessorySetIconPathDic[_skill_id];
            }
        }

        return string.Empty;
    }

    private void InitBaseAbilList(List<Ability> _abil_list)
    {
        if (null != _abil_list && 0 < _abil_list.Count)
        {
            for (int _i = _abil_list.Count, _j = 0; _j < _i; _j++)
            {
                _base_abil_list.Add(_abil_list[_j]);
            }
        }
    }

    private void AddAccessorySetCountDic(int _Accessory_set_id)
    {
        if (0 < _Accessory_set_id && null != _AccessorySetCountDic)
        {
            if (_AccessorySetCountDic.ContainsKey(_Accessory_set_id))
            {
                ++_AccessorySetCountDic[_Accessory_set_id];
            }
            else
            {                
                _AccessorySetCountDic.Add(_Accessory_set_id, 1);
            }
        }
    }

    private void AddAccessorySetIconPath(int _skill_id, string _icon_path)
    {
        if (null != _AccessorySetIconPathDic)
        {
            if (_AccessorySetIconPathDic.ContainsKey(_skill_id))
            {
                _AccessorySetIconPathDic[_skill_id] = _icon_path;
            }
            else
            {
                _AccessorySetIconPathDic.Add(_skill_id, _icon_path);
            }
        }
    }

    private void InitAccessorySetAbilList()
    {
        if (null != _Accessory_set_skills && 0 < _Accessory_set_skills.Count)
        {
            GDS_Skill _skill_script = null;
            for (int _i = _Accessory_set_skills.Count, _j = 0; _j < _i; _j++)
            {
                _skill_script = _Accessory_set_skills[_j];
                // Only passive skills count, and each contributes two type and value pairs.
                if (null != _skill_script && GDE_SkillType.Passive == _skill_script.SkillType)
                {
                    IncreaseAbility(_skill_script.PassiveAbilityType1, _skill_script.PassiveAbility1);
                    IncreaseAbility(_skill_script.PassiveAbilityType2, _skill_script.PassiveAbility2);
                }
            }

            if (null != _abilTypeDic && 0 < _abilTypeDic.Count)
            {
                // Adds one Ability per type with its summed value. Two slots of the same type
                // worth 5 and 3 give a single entry of 8.
                foreach (var pair in _abilTypeDic)
                {
                    _Accessory_set_abil_list.Add(new Ability(pair.Key, pair.Value));
                }
            }

        }
    }

    private void IncreaseAbility(GDE_AbilityType eAbilType, float fValue)
    {
        // Only types whose integer value lies from 0 to 70 are summed. Any other type is dropped.
        if (71 > (int)eAbilType && 0 <= (int)eAbilType)
        {
            if (_abilTypeDic.ContainsKey(eAbilType))
            {
                _abilTypeDic[eAbilType] += fValue;
            }
            else
            {
                _abilTypeDic.Add(eAbilType, fValue);
            }
        }
    }

    /// <summary>
    /// Counts sets with two or more worn pieces. With three pieces of set 7 and one of set 9, the
    /// result is 1.
    /// </summary>
    public int ActiveSetCount()
    {
        int _active_set_count = 0;
        if (null != _AccessorySetCountDic && 0 < _AccessorySetCountDic.Count)
        {
            foreach (var pair in _AccessorySetCountDic)
            {
                if (2 <= pair.Value)
                {
                    ++_active_set_count;
                }
            }
        }

        return _active_set_count;
    }

    /// <summary>
    /// Each set gives its two, three and four piece skills as that many of its pieces are worn.
    /// </summary>
    private void InitAccessorySetSkillList()
    {
        // With counts {7: 3, 9: 1}, set 7 gets its two- and three-piece skills and set 9 gets
        // none. Set ids missing from the sheet are skipped.
        foreach (KeyValuePair<int, int> pair in _AccessorySetCountDic)
        {
            GDS_AccessorySet setScript = GameDataSheetManager.GetData<GDS_AccessorySet>(pair.Key);
            if (null == setScript)
                continue;

            if (2 <= pair.Value) AddAccessorySetSkill(setScript.Set2PassiveSkill, setScript.IconPath);
            if (3 <= pair.Value) AddAccessorySetSkill(setScript.Set3PassiveSkill, setScript.IconPath);
            if (4 <= pair.Value) AddAccessorySetSkill(setScript.Set4PassiveSkill, setScript.IconPath);
        }
    }

    private void AddAccessorySetSkill(int _skill_id, string _icon_path)
    {
        // Skill ids missing from the sheet add neither a skill nor an icon path. A skill granted
        // by two sets is listed twice, so its passive values are summed twice.
        GDS_Skill skillScript = GameDataSheetManager.GetData<GDS_Skill>(_skill_id);
        if (null != skillScript)
        {
            _Accessory_set_skills.Add(skillScript);
            AddAccessorySetIconPath(_skill_id, _icon_path);
        }
    }
}
