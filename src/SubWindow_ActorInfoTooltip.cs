/*
 * A tooltip sub-window that shows a hero from the static data field, which callers fill through
 * one of the ActorInfoData setters before opening. Opening runs Init, which takes either the
 * player path (equipment arrays and a live Actor) or the plain script path of ActorInfoTooltipUI.
 * Closing clears data. For a first-clear reward, the panel moves to firstClearUIPos and
 * OnCloseWindow is blocked until delayTime seconds have passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SubWindow_ActorInfoTooltip : SubWindow
{
    public static ActorInfoData data;

    public ActorInfoTooltipUI   actorInfoUI;
    public LocalizeString       noticeText;

    public Vector2              firstClearUIPos = Vector2.zero;

    /// <summary>
    /// The number of seconds OnCloseWindow stays blocked after a first-clear tooltip opens; the
    /// default is 3.
    /// </summary>
    public float                delayTime = 3.0f;
    
    private RectTransform       _tooltipTransform;

    #region SubWindow
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.actorTooltip;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        data.Clear();

        yield return null;
    }
    #endregion
    /// <summary>
    /// Starts true, so an ordinary tooltip closes on the first call; only the first-clear case in
    /// Init sets it to false.
    /// </summary>
    private bool _isTouch = true;
    public void OnCloseWindow()
    {
        // While a first-clear delay is running this does nothing, and the window stays open.
        if (_isTouch)
        {
            CloseWindow();
        }
    }

    IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(delayTime);

        _isTouch = true;
    }

    private void InitBattlePlayerActorInfo(GDS_ClientDefine.GDS_Actor actorScript, AwakeInfo[] _awakeInfos, RuneAbilityInfo[] _abilityInfos, AccessoryAbilityInfo[] _accessoryAbilityInfos, int leaderSkill)
    {
        // Passing data.actor lets ActorInfoTooltipUI use the live actor's status when it is valid;
        // with no actor, the arrays are used instead.
        actorInfoUI.Init(actorScript, data.level, data.awakeLevel, _awakeInfos, _abilityInfos, _accessoryAbilityInfos, leaderSkill, data.actor);
    }

    #region Struct ---------------------------------------------------------------
    public struct ActorInfoData
    {
        public GDS_ClientDefine.GDS_Actor   actorScript;                //base item script
        public int                          level;                      //info : actor level
        public int                          transLevel;
        public int                          awakeLevel;                 //info : actor awake level
        /// <summary>
        /// No setter here assigns isFirstClear or inName, and each SetData resets them through
        /// Clear, so a caller sets them after SetData.
        /// </summary>
        public bool                         isFirstClear;               //is first clear
        public string                       inName;                     //inHeroName

        public bool                         IsPlayerInfo;
        public AwakeInfo[]                  AwakeInfos;
        public RuneAbilityInfo[]            RuneAbilityInfos;
        public AccessoryAbilityInfo[]       AccessoryAbilityInfos;
        public int                          LeaderSkill;
        public Actor                        actor;
        /// <summary>
        /// Script form. On a null script the data stays cleared, so IsValidInfo returns false and
        /// the window shows nothing.
        /// </summary>
        public void SetData(GDS_ClientDefine.GDS_Actor _script, int _level = 1, int _trans_Level =0, int _awake_level = 0, bool _Is_PlayerInfo = false, int _leader_skill = 0)
        {
            this.Clear();

            if (null == _script)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError("ActorInfoData::SetData() GDS_Actor is null");
                }

                return;
            }

            actorScript     = _script;
            // An avatar material type always shows at its maximum: with a LevelMax of 60, a
            // requested level of 1 becomes 60.
            level           = (GDE_ActorMaterialType.AvatarMaxLevel == _script.ActorMaterialType) ? _script.LevelMax: _level;
            transLevel      = _trans_Level;
            awakeLevel      = _awake_level;


            IsPlayerInfo    = _Is_PlayerInfo;
            LeaderSkill     = _leader_skill;
        }
        
        /// <summary>
        /// Clear leaves actorScript null and IsPlayerInfo false, so these arrays only reach the
        /// tooltip after a SetData call that sets both.
        /// </summary>
        public void SetActorInfo(AwakeInfo[] _awakeInfos, RuneAbilityInfo[] _abilityInfos, int leaderSkill)
        {
            this.Clear();
            
            AwakeInfos      = _awakeInfos;
            RuneAbilityInfos= _abilityInfos;
            LeaderSkill     = leaderSkill;
        }

        /// <summary>
        /// ActorData form: this fills only the script and levels, so Init takes the plain script
        /// path.
        /// </summary>
        public void SetData(ActorData _actor)
        {
            this.Clear();

            if (null != _actor)
            {
                actorScript = _actor.actorScript;
                level       = _actor.actorLevel;
                transLevel  = _actor.transLevel;
                awakeLevel  = _actor.awakenLevel;
            }
        }

        /// <summary>
        /// Live actor form: this marks the data as player info and keeps the actor, so Init shows
        /// its awakening, runes and live status.
        /// </summary>
        public void SetData(Actor _actor, int _leader_skill = 0)
        {
            this.Clear();

            if (null != _actor)
            {
                actorScript = _actor.actorScript;
                level       = _actor.actorLevel;
                transLevel  = _actor.transLevel;
                awakeLevel  = _actor.actorAwakeLevel;

                IsPlayerInfo   = true;
                LeaderSkill    = _leader_skill;
                AwakeInfos     = _actor.awake_info_array;
                RuneAbilityInfos = _actor.runeAbilityArray;

                actor = _actor;
            }
        }

        public void Clear()
        {
            actorScript         = null;
            // Level resets to 1, not 0. The info arrays are not reset here, so those of
            // SetActorInfo stay for the SetData that follows it.
            level               = 1;
            awakeLevel          = 0;
            isFirstClear        = false;
            inName              = string.Empty;
            transLevel          = 0;
            IsPlayerInfo        = false;
            LeaderSkill         = 0;
            actor               = null;
        }

        public bool IsValidInfo()
        {
            return null != actorScript;
        }
    }
    #endregion

    /// <summary>
    /// Fills the tooltip from the static data: a battle hero with its equipment, or a hero by its
    /// script. A first-clear reward shows its notice and cannot be closed before the delay.
    /// </summary>
    private void Init()
    {
        if (false == data.IsValidInfo())
        {
            return;
        }

        if (data.IsPlayerInfo)
        {
            InitBattlePlayerActorInfo(data.actorScript, data.AwakeInfos, data.RuneAbilityInfos, data.AccessoryAbilityInfos, data.LeaderSkill);
        }
        else
        {
            // The plain path passes a transcendence count of 0, so data.transLevel is not used
            // here.
            actorInfoUI.Init(data.actorScript, data.level, data.awakeLevel, data.LeaderSkill, 0);
        }

        if (null != noticeText)
        {
            UIMgr.SetActive(noticeText.gameObject, data.isFirstClear);
        }

        if (data.isFirstClear)
        {
            // The RectTransform is looked up once and kept for later openings.
            if (null == _tooltipTransform && null != actorInfoUI)
            {
                _tooltipTransform = actorInfoUI.GetComponent<RectTransform>();
            }
            if (null != _tooltipTransform)
            {
                _tooltipTransform.anchoredPosition = firstClearUIPos;
            }

            // Blocks OnCloseWindow until OnProcess_Delay sets the flag back after delayTime.
            _isTouch = false;
            StartCoroutine(OnProcess_Delay());
        }
    }
}
