/*
 * Shows one entry cost for the current map: a single ticket for tower, arena and guild raid maps,
 * otherwise the map's stamina cost. Awake reads the effect length and keeps the animator off. Init
 * disables the animator and redraws the cost, and Execute turns the animator on so the effect
 * plays.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed partial class EnterBattleUI_Ticket : EnterBattleUIBase
{
    public Image costImage;
    public Image costBGImage;
    public Text costValueText;

    public Sprite sprStamina;
    public Sprite sprArenaTicket;
    public Sprite sprEndlessTowerTicket;

    /// <summary>
    /// Animator on the same object. It may be absent, and every use checks for null.
    /// </summary>
    Animator _animEffect = null;

    public EnterBattleUI_Ticket() : base( EnterBattleBtnType.Ticket )
    {
        
    }

    protected override void AwakeInstance()
    {
        _animEffect = GetComponent<Animator>();
        if( null != _animEffect )
        {
            var _run_controller = _animEffect.runtimeAnimatorController;
            if( null != _run_controller )
            {
                var _anims = _run_controller.animationClips;
                if( null != _anims && 0 < _anims.Length )
                {
                    // Only the first clip of the controller sets aniDelayTime. With no animator,
                    // controller or clips, the value stays at its default.
                    var _anim_clip = _anims[0];
                    aniDelayTime = _anim_clip.length;
                }
            }

            // Disabled here so the effect does not play on its own before Execute.
            _animEffect.enabled = false;
        }
    }

    public override void Init()
    {
        if( null != _animEffect )
        {
            _animEffect.enabled = false;
        }

        UpdateCostValueText();
        UpdateCostImage();
    }

    public override void Clear()
    {
        if( null != _animEffect )
        {
            _animEffect.enabled = false;
        }
    }

    public override void Execute()
    {
        if( null != _animEffect )
        {
            _animEffect.enabled = true;
        }
    }

    /// <summary>
    /// 입장 비용: 무한의 탑·아레나·길드 레이드는 입장권 1장, 그 외에는 맵의 입장 스태미너.
    /// </summary>
    static bool IsTicketMap(GDE_MapType _type)
    {
        // Tower, arena and guild raid types count as ticket maps. None and every other type fall
        // to false.
        switch (_type)
        {
            case GDE_MapType.EndlessTower:
            case GDE_MapType.EndlessTowerBoss:
            case GDE_MapType.Arena:
            case GDE_MapType.ArenaMinor:
            case GDE_MapType.TeamArena:
            case GDE_MapType.ArenaWorld:
            case GDE_MapType.GuildRaid:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Picks the ticket icon by map family. GuildRaid has no case here and falls to sprStamina.
    /// </summary>
    Sprite GetTicketSprite(GDE_MapType _type)
    {
        switch (_type)
        {
            case GDE_MapType.EndlessTower:
            case GDE_MapType.EndlessTowerBoss:
                return sprEndlessTowerTicket;
            case GDE_MapType.Arena:
            case GDE_MapType.ArenaMinor:
            case GDE_MapType.TeamArena:
            case GDE_MapType.ArenaWorld:
                return sprArenaTicket;
        }
        return sprStamina;
    }

    static int GetStaminaCost()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        // Gives 0 when there is no current handle or map script, so the text then reads "0".
        return (null != handle && null != handle.curMapScript) ? handle.curMapScript.EnterStamina : 0;
    }

    static GDE_MapType GetMapType()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        return (null != handle) ? handle.curMapType : GDE_MapType.None;
    }

    void UpdateCostValueText()
    {
        if (null != costValueText)
            costValueText.text = (IsTicketMap(GetMapType()) ? 1 : GetStaminaCost()).ToString();
    }

    void UpdateCostImage()
    {
        if (null != costImage)
            costImage.sprite = IsTicketMap(GetMapType()) ? GetTicketSprite(GetMapType()) : sprStamina;
    }
}
