public partial class RuneSetInfo
{
    private System.Collections.Generic.List<Ability> _base_abil_list = new System.Collections.Generic.List<Ability>();
    public System.Collections.Generic.List<Ability> baseAbilList
    {
        get
        {
            return _base_abil_list;
        }
    }

    private System.Collections.Generic.List<GDS_ClientDefine.GDS_Skill> _rune_set_skills = new System.Collections.Generic.List<GDS_ClientDefine.GDS_Skill>();
    public System.Collections.Generic.List<GDS_ClientDefine.GDS_Skill> runeSetSkills 
    {
        get 
        {
            return _rune_set_skills; 
        }
    }

    private System.Collections.Generic.List<Ability> _rune_set_abil_list = new System.Collections.Generic.List<Ability>();
    public System.Collections.Generic.List<Ability> runeSetAbilList 
    { 
        get 
        { 
            return _rune_set_abil_list; 
        } 
    }

    /// <summary>
    /// Stays None with 0 unless Apply finds a full set and a row for the actor's class.
    /// </summary>
    private Ability _full_set_abil = new Ability();
    public Ability fullSetAbil
    {
        get
        {
            return _full_set_abil;
        }
    }

    /// <summary>
    /// True only when exactly four non-null runes are passed to Apply, whatever their sets.
    /// </summary>
    public bool isFullSet { get; private set; }

    /// <summary>
    /// Holds the number of worn runes per set id, and only positive set ids are counted.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> _runeSetCountDic = new System.Collections.Generic.Dictionary<int, int>();
    /// <summary>
    /// Holds an icon path per set skill id, filled alongside the skill list.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, string> _runeSetIconPathDic = new System.Collections.Generic.Dictionary<int, string>();
    /// <summary>
    /// Holds the summed value per ability type across passive set skills, which is turned into
    /// runeSetAbilList.
    /// </summary>
    private System.Collections.Generic.Dictionary<GDE_AbilityType, float> _abilTypeDic = new System.Collections.Generic.Dictionary<GDE_AbilityType, float>();

    /// <summary>
    /// Counts distinct set ids, not runes, so two sets of two runes each give 2.
    /// </summary>
    public int RuneSetCount
    {
        get
        {
            return _runeSetCountDic.Count;
        }
    }

    public void Clear()
    {
        isFullSet = false;

        _base_abil_list.Clear();
        _rune_set_skills.Clear();
        _rune_set_abil_list.Clear();
        _runeSetCountDic.Clear();
        _abilTypeDic.Clear();
        _runeSetIconPathDic.Clear();

        _full_set_abil.eAbilType = GDE_AbilityType.None;
        _full_set_abil.fAbilValue = 0.0f;
    }

    /// <summary>
    /// Rebuilds everything from scratch, so each call reflects only the runes passed. Runes of sets
    /// 3, 3, 3 and 7 give counts {3: 3, 7: 1}, a full set, only set 3's two-piece skill, and the
    /// class bonus.
    /// </summary>
    public void Apply(GDS_ClientDefine.GDS_Actor actor_script, RuneAbilityInfo[] equip_rune_array)
    {
        Clear();

        if (equip_rune_array != null)
        {
            System.Collections.Generic.List<Ability> _abil_list = new System.Collections.Generic.List<Ability>();
            
            int set_rune_count = 0;
            for (int rune_index = 0, size = equip_rune_array.Length; rune_index < size; rune_index++)
            {
                if (equip_rune_array[rune_index] != null)
                {
                    // FindRuneAbility fills the list passed by ref, and its entries are then
                    // appended to the base ability list.
                    AbilityFinder.FindRuneAbility(equip_rune_array[rune_index], ref _abil_list);

                    InitBaseAbilList(_abil_list);
                    AddRuneSetCountDic(equip_rune_array[rune_index].RuneSetID);

                    set_rune_count++;
                }
            }

            // Only non-null entries are counted, so a null in the array does not count toward the
            // four.
            if (set_rune_count == 4)
            {
                isFullSet = true;
            }
            else
            {
                isFullSet = false;
            }
        }
        // The order matters: the ability list is summed from the skill list, and the full set
        // bonus reads isFullSet.
        InitRuneSetSkillList();
        InitRuneSetAbilList();
        InitFullSetAbility(actor_script);
    }

    //Find Rune Set Skill Icon Path
    public string GetRuneSetIconPath(int _skill_id)
    {
        // An unknown skill id gives string.Empty.
        if (_runeSetIconPathDic != null && 0 < _runeSetIconPathDic.Count && _runeSetIconPathDic.ContainsKey(_skill_id) == true)
        {
            return _runeSetIconPathDic[_skill_id];
        }
        return string.Empty;
    }

    private void InitBaseAbilList(System.Collections.Generic.List<Ability> _abil_list)
    {
        if (_abil_list != null && 0 < _abil_list.Count)
        {
            for (int ability_index = 0, size = _abil_list.Count; ability_index < size; ability_index++)
            {
                _base_abil_list.Add(_abil_list[ability_index]);
            }
        }
    }

    private void AddRuneSetCountDic(int _rune_set_id)
    {
        // Set ids of 0 or less are not counted, so such runes add no set skill.
        if (0 < _rune_set_id && _runeSetCountDic != null)
        {
            if (_runeSetCountDic.ContainsKey(_rune_set_id))
            {
                _runeSetCountDic[_rune_set_id]++;
            }
            else
            {
                _runeSetCountDic.Add(_rune_set_id, 1);
            }
        }
    }

    //Add Rune Set Skill Icon Path
    private void AddRuneSetIconPath(int _skill_id, string _icon_path)
    {
        if (_runeSetIconPathDic != null)
        {
            if (_runeSetIconPathDic.ContainsKey(_skill_id))
            {
                // When two sets share a skill id, the later set's icon path wins.
                _runeSetIconPathDic[_skill_id] = _icon_path;
            }
            else
            {
                _runeSetIconPathDic.Add(_skill_id, _icon_path);
            }
        }
    }

    private void InitRuneSetAbilList()
    {
        if (_rune_set_skills != null && 0 < _rune_set_skills.Count)
        {
            GDS_ClientDefine.GDS_Skill cur_skill_script = null;

            for (int skill_index = 0, size = _rune_set_skills.Count; skill_index < size; skill_index++)
            {
                cur_skill_script = _rune_set_skills[skill_index];
                if (cur_skill_script != null)
                {
                    // Only passive skills contribute, each through its two passive ability slots.
                    if (cur_skill_script.SkillType == GDE_SkillType.Passive)
                    {
                        IncreaseAbility(cur_skill_script.PassiveAbilityType1, cur_skill_script.PassiveAbility1);
                        IncreaseAbility(cur_skill_script.PassiveAbilityType2, cur_skill_script.PassiveAbility2);
                    }
                }
            }

            if (_abilTypeDic != null && 0 < _abilTypeDic.Count)
            {
                // Runs only when at least one set skill exists and adds one Ability entry per
                // summed type.
                var iter = _abilTypeDic.GetEnumerator();
                while( iter.MoveNext())
                {
                    _rune_set_abil_list.Add(new Ability(iter.Current.Key, iter.Current.Value));
                }
            }
        }
    }

    private void IncreaseAbility(GDE_AbilityType eAbilType, float fValue)
    {
        // Types outside [AddAttackPower, End) are ignored. Matching types add up, so values 5 and
        // 3 of the same type give 8.
        if ((int)GDE_AbilityType.AddAttackPower <= (int)eAbilType && (int)eAbilType < (int)GDE_AbilityType.End)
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
    /// Each set with two runes worn gives its two piece skill, with four its four piece skill too.
    /// </summary>
    private void InitRuneSetSkillList()
    {
        foreach (System.Collections.Generic.KeyValuePair<int, int> pair in _runeSetCountDic)
        {
            GDS_ClientDefine.GDS_RuneSet set_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneSet>(pair.Key);
            if (set_script == null)
                continue;

            // A count of three still grants only the two-piece skill; four or more grant both
            // skills.
            if (2 <= pair.Value)
                AddRuneSetSkill(set_script.Set2PassiveSkill, set_script.IconPath);
            if (4 <= pair.Value)
                AddRuneSetSkill(set_script.Set4PassiveSkill, set_script.IconPath);
        }
    }

    private void AddRuneSetSkill(int _skill_id, string _icon_path)
    {
        // A skill id with no table row adds neither a skill nor an icon path.
        GDS_ClientDefine.GDS_Skill skill_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id);
        if (skill_script != null)
        {
            _rune_set_skills.Add(skill_script);
            AddRuneSetIconPath(_skill_id, _icon_path);
        }
    }

    /// <summary>
    /// A full set (four runes worn) gives the bonus ability of the actor's class.
    /// </summary>
    private void InitFullSetAbility(GDS_ClientDefine.GDS_Actor actor_script)
    {
        if (!isFullSet || actor_script == null)
            return;

        GDS_ClientDefine.GDS_ActorClass class_script;
        // Looks up the class row by the actor's class type; a missing row leaves the bonus at None
        // and 0.
        if (GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ActorClassMgr>().DataList.TryGetValue(actor_script.ClassType, out class_script))
        {
            _full_set_abil.eAbilType = class_script.FullRuneBonusAbilityType;
            _full_set_abil.fAbilValue = class_script.FullRuneBonusAbility;
        }
    }
}
