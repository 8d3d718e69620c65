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

    Animator _animEffect = null;

    public EnterBattleUI_Ticket() : base( EnterBattleBtnType.Ticket )
    {
        
    }

    /// <summary>
    /// Uses the length of the controller's first clip as the entry delay. Without an Animator,
    /// controller or clips, aniDelayTime stays 0.
    /// </summary>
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
                    var _anim_clip = _anims[0];
                    aniDelayTime = _anim_clip.length;
                }
            }

            // Disabled so the effect plays only when Execute turns it on.
            _animEffect.enabled = false;
        }
    }

    public override void Init()
    {
        if( null != _animEffect )
        {
            // Re-disabling on Init stops an effect left running from a previous Execute, so the
            // display starts still.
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

    /// <summary>
    /// Enabling the Animator starts the effect, which runs for about aniDelayTime seconds.
    /// </summary>
    public override void Execute()
    {
        if( null != _animEffect )
        {
            _animEffect.enabled = true;
        }
    }
}
