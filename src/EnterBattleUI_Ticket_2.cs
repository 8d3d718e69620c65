/*
 * Shows two entry costs side by side: one ticket in the first slot and the map's stamina cost in
 * the second. Setup matches the single-cost panel: Awake reads the first clip's length and
 * disables the animator, Init disables it again and fills both slots, and Execute enables the
 * animator to play the effect.
 */
using UnityEngine.UI;
using UnityEngine;

public sealed partial class EnterBattleUI_Ticket_2 : EnterBattleUIBase
{
    public Image costImage;
    public Image costBGImage;
    public Text costValueText;
    public Image costImage_2;
    public Image costBGImage_2;
    public Text costValueText_2;

    public Sprite sprStamina;
    public Sprite sprArenaTicket;
    public Sprite sprEndlessTowerTicket;
    /// <summary>
    /// Sprite used for the first slot when the map is neither a tower nor an arena type.
    /// </summary>
    public Sprite sprGuildRaidTicket;

    Animator _animEffect = null;

    public EnterBattleUI_Ticket_2() : base(EnterBattleBtnType.Ticket)
    {

    }

    protected override void AwakeInstance()
    {
        // Animator on the same object. It may be absent, and every use checks for null.
        _animEffect = GetComponent<Animator>();
        if (null != _animEffect)
        {
            var _run_controller = _animEffect.runtimeAnimatorController;
            if (null != _run_controller)
            {
                var _anims = _run_controller.animationClips;
                if (null != _anims && 0 < _anims.Length)
                {
                    var _anim_clip = _anims[0];
                    // Only the first clip of the controller sets aniDelayTime. With no clips, the
                    // value keeps its default.
                    aniDelayTime = _anim_clip.length;
                }
            }

            // Disabled so the effect waits for Execute.
            _animEffect.enabled = false;
        }
    }

    public override void Init()
    {
        if (null != _animEffect)
        {
            _animEffect.enabled = false;
        }

        // Each slot is drawn separately and each skips its own missing references.
        UpdateCostValueText();
        UpdateCostImage();

        UpdateCostValueText_2();
        UpdateCostImage_2();
    }

    public override void Clear()
    {
        if (null != _animEffect)
        {
            _animEffect.enabled = false;
        }
    }

    public override void Execute()
    {
        if (null != _animEffect)
        {
            _animEffect.enabled = true;
        }
    }

    /// <summary>
    /// 입장 비용: 무한의 탑·아레나·길드 레이드는 입장권 1장, 그 외에는 맵의 입장 스태미너.
    /// </summary>
    static bool IsTicketMap(GDE_MapType _type)
    {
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
        // Anything outside the tower and arena cases, including None when no handle exists, shows
        // the guild raid ticket.
        return sprGuildRaidTicket;
    }

    static int GetStaminaCost()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        // 0 when there is no handle or map script.
        return (null != handle && null != handle.curMapScript) ? handle.curMapScript.EnterStamina : 0;
    }

    static GDE_MapType GetMapType()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        return (null != handle) ? handle.curMapType : GDE_MapType.None;
    }

    /// <summary>
    /// 첫 비용은 입장권 1장, 둘째 비용은 입장 스태미너.
    /// </summary>
    void UpdateCostValueText()
    {
        if (null != costValueText)
            costValueText.text = "1";
    }

    void UpdateCostImage()
    {
        if (null != costImage)
            costImage.sprite = GetTicketSprite(GetMapType());
    }

    void UpdateCostValueText_2()
    {
        if (null != costValueText_2)
            costValueText_2.text = GetStaminaCost().ToString();
    }

    void UpdateCostImage_2()
    {
        // The second slot's icon is fixed; only its number depends on the map.
        if (null != costImage_2)
            costImage_2.sprite = sprStamina;
    }
}
