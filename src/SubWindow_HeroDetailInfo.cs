/*
 * Shows a hero's name, dialogue, story and ability values in one of several detail panels.
 * SubWindow_HeroDetailInfo reads the static info the caller set, hides every panel, and turns on
 * the first panel whose openWindowArray holds the requesting window type. It then calls the Init
 * overload that matches that type: owned hero data, a sheet script, or another player's battle
 * data. Ability values come from LobbyActorSimulator, opened with Begin, read, and closed with
 * End. While a panel is enabled, actor events redraw its abilities; while the window is open, the
 * selection and script events close it.
 */
using System.Collections;
using UnityEngine;


public partial class HeroDetailInfo : MonoBehaviour
{
    public WindowType[] openWindowArray;

    public LocalizeString nameText;
    public LocalizeString dialogueText;
    public LocalizeString storyText;
    
    public AbilityPreviewUI[] AbilityPreviewArray;
    
    /// <summary>
    /// Owned hero: texts come from its script, and only current ability values are shown.
    /// </summary>
    public void Init(ActorData _actor_data)
    {
        if (_actor_data == null)
        {
            return;
        }
        SetText(_actor_data.actorScript);
        SetAbilityCurrentArray(_actor_data);
    }

    public void Init(GDS_ClientDefine.GDS_Actor _actor_script)
    {
        if (_actor_script == null)
        {
            return;
        }
        SetText(_actor_script);
        SetAbilityPreviewArray(_actor_script, 0, 0, null, null, null);
    }

    /// <summary>
    /// Previews a level-up: each ability is read at actorLevel and again at actorNextLevel in one
    /// simulator session, and both values go to the preview.
    /// </summary>
    void SetAbilityPreviewArray(ActorData _actor_data)
    {
        if (LobbyActorSimulator.Begin(_actor_data.actorScript, _actor_data.actorLevel, _actor_data.transLevel, _actor_data.transCount, _actor_data.awakeInven.awakeSlots, _actor_data.RuneInven.EquipSlots, _actor_data.AccessoryInven.EquipSlots))
        {
            int nCount = AbilityPreviewArray.Length;
            for (int i = 0; i < nCount; ++i)
            {
                if (null == AbilityPreviewArray[i]) { continue; }
                // Level is set again for each entry because the previous pass left it at the next
                // level.
                LobbyActorSimulator.Level = _actor_data.actorLevel;
                float prevAbil = LobbyActorSimulator.GetPrevAbility(AbilityPreviewArray[i].prevAbilType);

                LobbyActorSimulator.Level = _actor_data.actorNextLevel;
                float nextAbil = LobbyActorSimulator.GetPrevAbility(AbilityPreviewArray[i].prevAbilType);

                AbilityPreviewArray[i].SetAbility(prevAbil, nextAbil);
            }
        }
        // End runs even when Begin fails, so the simulator is closed in both cases.
        LobbyActorSimulator.End();
    }

    /// <summary>
    /// Current values only: the level is set to actorLevel for each entry and a single value is
    /// passed.
    /// </summary>
    void SetAbilityCurrentArray(ActorData _actor_data)
    {
        if (LobbyActorSimulator.Begin(_actor_data.actorScript, _actor_data.actorLevel, _actor_data.transLevel, _actor_data.transCount,_actor_data.awakeInven.awakeSlots, _actor_data.RuneInven.EquipSlots, _actor_data.AccessoryInven.EquipSlots))
        {
            int nCount = AbilityPreviewArray.Length;
            for (int i = 0; i < nCount; ++i)
            {
                if (null == AbilityPreviewArray[i]) { continue; }
                LobbyActorSimulator.Level = _actor_data.actorLevel;
                float prevAbil = LobbyActorSimulator.GetPrevAbility(AbilityPreviewArray[i].prevAbilType);

                AbilityPreviewArray[i].SetAbility(prevAbil);
            }
        }
        LobbyActorSimulator.End();
    }

    /// <summary>
    /// A changed script is shown at level 1 with no transcendence and no equipment.
    /// </summary>
    void OnChangedActorScript(GDS_ClientDefine.GDS_Actor _actor_script)
    {
        if (_actor_script != null)
        {
            SetAbilityPreviewArray(_actor_script, 0, 0, null, null, null);
        }
    }
    
    /// <summary>
    /// A newly selected owned hero switches the panel to the level-up preview, not to current
    /// values.
    /// </summary>
    void OnChangedActorData(ActorData actorData)
    {
        if (actorData != null)
        {
            SetAbilityPreviewArray(actorData);
        }
    }

    /// <summary>
    /// Redraws the script at level 1 with no equipment, as the other script event does.
    /// </summary>
    void OnChangedActorScriptLevel(GDS_ClientDefine.GDS_Actor _actor_script, int _changed_level)
    {
        SetAbilityPreviewArray(_actor_script, 0, 0, null, null, null);
    }

    void OnEnable()
    {
        ActorDataMgr.eventSelectedActorData += OnChangedActorData;
        ActorDataMgr.eventChangedActorScript += OnChangedActorScript;
        ActorDataMgr.eventChangedActorScriptLevel += OnChangedActorScriptLevel;
    }

    void OnDisable()
    {
        ActorDataMgr.eventSelectedActorData -= OnChangedActorData;
        ActorDataMgr.eventChangedActorScript -= OnChangedActorScript;
        ActorDataMgr.eventChangedActorScriptLevel -= OnChangedActorScriptLevel;
    }

    /// <summary>
    /// Another player's hero: its texts and abilities with its equipment.
    /// </summary>
    public void Init(BattleActorData _battle_actor_data)
    {
        // If the sheet has no entry for the actor ID, the panel stays unchanged.
        GDS_ClientDefine.GDS_Actor actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_battle_actor_data.actorID);
        if (actor_script == null)
        {
            return;
        }
        SetText(actor_script);
        SetAbilityPreviewArray(actor_script, _battle_actor_data.actorLevel, _battle_actor_data.transCount, _battle_actor_data.GetAwakeArray(), _battle_actor_data.GetRuneArray(), _battle_actor_data.GetAccessoryArray());
    }

    /// <summary>
    /// The hero's name, its dialogue line and its story.
    /// </summary>
    void SetText(GDS_ClientDefine.GDS_Actor _actor_script)
    {
        if (null != nameText)
        {
            nameText.SetLocaleKey(_actor_script.InName);
        }
        if (null != dialogueText)
        {
            // Keys come from the script's InName; e.g. a name key X gives X_dialogue and X_story.
            dialogueText.SetLocaleKey(_actor_script.InName + "_dialogue");
        }
        if (null != storyText)
        {
            storyText.SetLocaleKey(_actor_script.InName + "_story");
        }
    }

    /// <summary>
    /// Abilities of a script at a level (0 = level 1) and transcendence count with the given
    /// equipment, current values only.
    /// </summary>
    void SetAbilityPreviewArray(GDS_ClientDefine.GDS_Actor _actor_script, int _level, int _trans_count, AwakeInfo[] _awake_array, RuneAbilityInfo[] _rune_array, AccessoryAbilityInfo[] _accessory_array)
    {
        // A level of 0 or below becomes 1; e.g. the dictionary path passes 0 and is shown at level
        // 1, and Helper_Actor derives the transcendence level from that.
        int level = (0 < _level) ? _level : 1;
        if (LobbyActorSimulator.Begin(_actor_script, level, Helper_Actor.GetTransLevel(_trans_count, level), _trans_count, _awake_array, _rune_array, _accessory_array))
        {
            int nCount = AbilityPreviewArray.Length;
            for (int i = 0; i < nCount; ++i)
            {
                if (null == AbilityPreviewArray[i]) { continue; }
                AbilityPreviewArray[i].SetAbility(LobbyActorSimulator.GetPrevAbility(AbilityPreviewArray[i].prevAbilType));
            }
        }
        LobbyActorSimulator.End();
    }
}

public partial class SubWindow_HeroDetailInfo : SubWindow
{
    /// <summary>
    /// Each SetData overload fills winType and one data source; InitDetailInfo reads only the
    /// source that matches winType.
    /// </summary>
    public struct HeroDetailIInfo
    {
        public WindowType winType;
        public BattleActorData battleActorData;
        public GDS_ClientDefine.GDS_Actor actorScript;
        public ActorData actorData;

        public void SetData(WindowType _win_type, BattleActorData _battle_actor_data)
        {
            winType = _win_type;
            battleActorData = _battle_actor_data;
        }

        public void SetData(WindowType _win_type, GDS_ClientDefine.GDS_Actor _actor_script)
        {
            winType = _win_type;
            actorScript = _actor_script;
        }

        public void SetData(WindowType _win_type, ActorData _ator_data)
        {
            winType = _win_type;
            actorData = _ator_data;
        }

        /// <summary>
        /// Resets the owned hero and the script; winType and battleActorData keep their values.
        /// </summary>
        public void Clear()
        {
            actorData = null;
            actorScript = null;
        }
    }

    /// <summary>
    /// Static, so the opener fills it before the window opens.
    /// </summary>
    public static HeroDetailIInfo info;

    public HeroDetailInfo[] detailInfoArray;

    protected override SubWindowType GetWindowType() { return SubWindowType.heroDetailInfo; }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        // Subscribed after Init, so selecting another hero or script while the window is open
        // closes it.
        ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
        ActorDataMgr.eventChangedActorScript += OnSelectedActorScript;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
        ActorDataMgr.eventChangedActorScript -= OnSelectedActorScript;

        yield return null;
    }

    void Init()
    {
        // Every panel is hidden first, so at most one is shown; if no panel matches, none is
        // shown.
        CloseDetailInfo();
        {
            HeroDetailInfo heroDetail;
            int nCount = detailInfoArray.Length;
            for (int i = 0; i < nCount; ++i)
            {
                heroDetail = detailInfoArray[i];
                if (null != heroDetail && IsActiveWindow(heroDetail))
                {
                    InitDetailInfo(heroDetail);
                    // The first matching panel wins; later panels that also list this type stay
                    // hidden.
                    return;
                }
            }
        }
    }

    void InitDetailInfo(HeroDetailInfo _detailInfo)
    {
        UIMgr.SetActive(_detailInfo.gameObject, true);

        // Other window types turn the panel on without filling it.
        switch (info.winType)
        {
            case WindowType.actorInfo:
                _detailInfo.Init(info.actorData);
                break;
            
            case WindowType.dictionary:
                _detailInfo.Init(info.actorScript);
                break;

            case WindowType.otherPlayerActor:
                _detailInfo.Init(info.battleActorData);
                break;
        }
    }

    void OnSelectedActorData(ActorData _data)
    {
        CloseWindow();
    }

    void OnSelectedActorScript(GDS_ClientDefine.GDS_Actor _data)
    {
        CloseWindow();
    }

    void CloseDetailInfo()
    {
        int nCount = detailInfoArray.Length;
        for (int i = 0; i < nCount; ++i)
        {
            if (null != detailInfoArray[i])
            {
                UIMgr.SetActive(detailInfoArray[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// A panel made for the window the detail was asked from.
    /// </summary>
    bool IsActiveWindow(HeroDetailInfo _detail_info)
    {
        // False when the panel has no list.
        return null != _detail_info.openWindowArray && 0 <= System.Array.IndexOf(_detail_info.openWindowArray, info.winType);
    }
}
