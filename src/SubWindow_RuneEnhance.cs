/*
 * Runs the rune enhance window, with a single enhance, a chained ten-enhance that can be stopped,
 * and an idle reset. Opening takes the rune from RuneDataMgr, subscribes to its result and
 * animation-end events, and sets the effect texture, background angle, set info, cost and buttons.
 * A click reaches RuneEnhance, which saves the level and asks TryEnhanceRune. OnEnhanceRune
 * compares the levels and plays Success or Fail, then OnEndEnchantAni either idles via Clear or
 * continues via TryTenEnhance. _isAnim, _isTenEnhance and _enhanceCount are the shared state, and
 * Clear resets all three.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;
using UnityEngine.UI;

public partial class SubWindow_RuneEnhance : SubWindow
{
    public Transform runeBGTransform = null;
    public LocalizeString enhanceGoldText = null;
    public LocalizeString tenEnhanceCountText = null;
    public RuneSetUI runeSetUI = null;
    public RuneImageUI runeImageUI = null;
    public Animator effectAnimator = null;

    public Button enhanceBtn = null;
    public Button tenEnhanceBtn = null;
    public Button stopEnhanceBtn = null;
    public HelpLink helpLink = null;

    public Material runeEffectMaterial = null;

    public Texture[] runeEffectTextureArray = null;

    public GameObject eventObject = null;

    public GameObject ProbButton = null;

    /// <summary>
    /// Parent of the ten-enhance count text, shown only while a chain runs.
    /// </summary>
    GameObject _countObj = null;
    /// <summary>
    /// Enchant row for the next level; null keeps the enhance buttons disabled in Clear.
    /// </summary>
    GDS_RuneEnchant _enhantScript = null;
    RuneData _runeData = null;
    /// <summary>
    /// Steps left in a ten-enhance chain; Clear sets it to 10 and SetTenEnhanceCount lowers it once
    /// per request.
    /// </summary>
    int _enhanceCount = 10;
    bool _isTenEnhance = false;
    /// <summary>
    /// True from an accepted request until its result reaches OnEnhanceRune; RuneEnhance and the
    /// help link do nothing meanwhile.
    /// </summary>
    bool _isAnim = false;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.runeEnhance;
    }

    override protected void InitWindow()
    {
        if (null != tenEnhanceCountText)
        {
            // The parent object is kept so the count can be shown and hidden as a whole.
            _countObj = tenEnhanceCountText.transform.parent.gameObject;
        }

        if (null != tenEnhanceCountText)
        {
            tenEnhanceCountText.SetLocaleKey("ui_rune_enchant_10count_desc");
        }
    }

    override protected IEnumerator OnProcess_Open()
    {
        // With no rune, eventObject is shown and the window neither subscribes nor runs Init.
        RuneData _rune_data = RuneDataMgr.GetEnhanceRuneData();
        if (null == _rune_data || null == _rune_data.runeScript)
        {
            UIMgr.SetActive(eventObject, true);
            yield break;
        }

        // Each subscription here is removed in OnProcess_Close.
        RuneDataMgr.eventEnhanceRune += OnEnhanceRune;
        RuneDataMgr.eventEndEnchantAni += OnEndEnchantAni;

        Init(_rune_data);

    }

    #region Callback restart click

    override protected IEnumerator OnProcess_Close()
    {
        _isTenEnhance = false;

        RuneDataMgr.eventEnhanceRune -= OnEnhanceRune;
        RuneDataMgr.eventEndEnchantAni -= OnEndEnchantAni;

        // The manager's enhance rune is cleared, so the next open reads whatever rune is set by
        // then.
        RuneDataMgr.Instance.ClearEnhanceRuneData();

        if (null != _countObj)
        {
            UIMgr.SetActive(_countObj, false);
        }
        yield break;
    }

    public void OnClickOpenHelp()
    {
        // Help stays blocked while a request waits for its result.
        if (!_isAnim && null != helpLink)
        {
            helpLink.OnClick_HelpLink();
        }

    }

    #endregion

    #region RuneEnhance

    void Init(RuneData _rune_data)
    {
        if (_rune_data == null || _rune_data.runeScript == null)
        {
            return;
        }

        GDS_Rune _rune_script = _rune_data.runeScript;
        // The rune type's integer value indexes the texture array; the texture is only swapped
        // when exactly four textures are set.
        if (null != runeEffectMaterial &&
            runeEffectTextureArray.Length == 4)
        {
            int index = (int)_rune_script.RuneType;
            runeEffectMaterial.mainTexture = runeEffectTextureArray[index];
        }

        if (null != runeBGTransform)
        {
            // Each rune type turns the background by a quarter turn; any other type keeps the
            // previous rotation.
            switch (_rune_script.RuneType)
            {
                case GDE_RuneType.Rune1:
                    runeBGTransform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case GDE_RuneType.Rune2:
                    runeBGTransform.eulerAngles = new Vector3(0f, 0f, -90f);
                    break;
                case GDE_RuneType.Rune3:
                    runeBGTransform.eulerAngles = new Vector3(0f, 0f, 180f);
                    break;
                case GDE_RuneType.Rune4:
                    runeBGTransform.eulerAngles = new Vector3(0f, 0f, 90f);
                    break;
            }
        }


        ChangedEnhanceData(_rune_data);
    }

    /// <summary>
    /// _is_clear true returns to idle; false, used mid-chain after a success, refreshes and then
    /// asks for the next step. A null rune changes nothing, not even the buttons.
    /// </summary>
    void ChangedEnhanceData(RuneData _rune_data, bool _is_clear = true)
    {
        if (null != _rune_data)
        {
            _runeData = _rune_data;
            // SetEnhanceGold must run before Clear, because Clear enables the buttons only when a
            // next-level row was found.
            SetRuneSetInfo();
            SetEnhanceGold();

            if(_is_clear)
            {
                Clear();
            }
            else
            {
                TryTenEnhance();
            }
        }
    }

    #region EnhanceComponent

    void SetRuneSetInfo()
    {
        if (null != runeSetUI)
        {
            runeSetUI.Init(_runeData, false);
        }
    }    

    #endregion // EnhanceComponent

    #region Control Button

    void SetInteractableButton(bool _interactable)
    {
        SetInteractableTenEnhanceButton(_interactable);
        SetInteractableEnhanceButton(_interactable);
        SetInteractableStopButton(_interactable);
    }

    void SetInteractableTenEnhanceButton(bool _interactable)
    {
        if (null != tenEnhanceBtn &&
            tenEnhanceBtn.interactable != _interactable)
        {
            tenEnhanceBtn.interactable = _interactable;
        }
    }

    void SetInteractableEnhanceButton(bool _interactable)
    {
        if (null != enhanceBtn &&
            enhanceBtn.interactable != _interactable)
        {
            enhanceBtn.interactable = _interactable;
        }
    }

    void SetInteractableStopButton(bool _interactable)
    {
        if (null != stopEnhanceBtn &&
            stopEnhanceBtn.interactable != _interactable)
        {
            stopEnhanceBtn.interactable = _interactable;
        }
    }

    /// <summary>
    /// Ten-enhance and stop take turns: true shows ten-enhance and hides stop, false does the
    /// reverse.
    /// </summary>
    void SetActiveButton(bool _active)
    {
        if (null != tenEnhanceBtn)
        {
            UIMgr.SetActive(tenEnhanceBtn.gameObject, _active);
        }

        if (null != stopEnhanceBtn)
        {
            UIMgr.SetActive(stopEnhanceBtn.gameObject, !_active);
        }
    }
    #endregion // Control Button

    #region Click Callback

    public void OnClickEnhance()
    {

        RuneEnhance();
    }

    /// <summary>
    /// Starts a chain; its first step goes through TryTenEnhance like every later one.
    /// </summary>
    public void OnClickTenEnhance()
    {
        if(false == _isTenEnhance)
        {
            _isTenEnhance = true;
        }

        TryTenEnhance();
    }

    /// <summary>
    /// One chain step: when not chaining or when the count is 0 it idles, otherwise it sends one
    /// more request. Clear sets 10 and each request lowers the count, so after ten requests it is 0
    /// and the next call ends the chain.
    /// </summary>
    void TryTenEnhance()
    {
        if(false == _isTenEnhance)
        {
            Clear();
            return;
        }

        if(0 < _enhanceCount)
        {
            RuneEnhance();
        }
        else
        {
            Clear();
        }
    }

    /// <summary>
    /// Only the flag is cleared; the request in flight still finishes, and its result then returns
    /// the window to idle.
    /// </summary>
    public void OnClickEnhanceStop()
    {
        _isTenEnhance = false;
        SetInteractableStopButton(false);
    }

    #endregion

    #region Recv

    void OnRecvEnchantError()
    {
        Clear();
    }

    /// <summary>
    /// A success reloads data, since the level and cost changed, then idles or continues the chain;
    /// a failure leaves both unchanged, so only the chain decision runs.
    /// </summary>
    void OnEndEnchantAni(bool _is_success)
    {
        if(_is_success)
        {
            bool _is_clear = _isTenEnhance ? false : true;
            ChangedEnhanceData(_runeData, _is_clear);
        }
        else
        {
            TryTenEnhance();
        }
    }

    #endregion

    #region 10 EnhanceProcess

    void SetTenEnhanceCount()
    {
        if(false == _isTenEnhance)
        {
            return;
        }

        // The count appears at the first chain request and shows the steps left after this one.
        UIMgr.SetActive(_countObj, true);

        if (0 <= _enhanceCount)
        {
            --_enhanceCount;
            
            if (null != tenEnhanceCountText)
            {
                tenEnhanceCountText.SetParam(new string[] { _enhanceCount.ToString() });
            }
        }
    }

    #endregion
    #endregion

    /// <summary>
    /// Level saved before a request; OnEnhanceRune counts a success only if the level went up.
    /// </summary>
    int _beforeLevel = 0;

    /// <summary>
    /// Gold of the next level, and the rune's picture at its level; at the top level the enhance
    /// buttons stay off.
    /// </summary>
    void SetEnhanceGold()
    {
        // A null row shows "-" as the cost.
        _enhantScript = RuneDataMgr.GetEnchantScript(_runeData);

        if (null != enhanceGoldText)
        {
            enhanceGoldText.SetLocaleKey(null != _enhantScript ? Helper_Account.ConvertGoodsNumber(_enhantScript.Gold) : "-");
        }

        if (null != runeImageUI && null != _runeData)
        {
            runeImageUI.SetRuneImage(_runeData.runeScript, _runeData.enchantLevel);
        }
    }

    /// <summary>
    /// Back to idle: the chain is over, the buttons wait for a click.
    /// </summary>
    void Clear()
    {
        _isAnim = false;
        _isTenEnhance = false;
        _enhanceCount = 10;

        SetActiveButton(true);
        // Enhance and ten-enhance depend on whether a next level exists; stop is then forced off,
        // since the line before also set it.
        SetInteractableButton(null != _enhantScript);
        SetInteractableStopButton(false);
        UIMgr.SetActive(_countObj, false);
    }

    /// <summary>
    /// Asks for the next level; a rune at the top or lacking gold or dust ends the chain.
    /// </summary>
    void RuneEnhance()
    {
        // Ignored while waiting for a result or when no rune is set.
        if (_isAnim || null == _runeData)
            return;

        _beforeLevel = _runeData.enchantLevel;
        // A refused request resets everything, including a running chain.
        if (!RuneDataMgr.Instance.TryEnhanceRune(_runeData))
        {
            Clear();
            return;
        }

        _isAnim = true;
        SetInteractableEnhanceButton(false);
        SetInteractableTenEnhanceButton(false);
        // In a chain the stop button replaces ten-enhance and stays clickable; a single enhance
        // keeps ten-enhance shown but disabled.
        SetActiveButton(!_isTenEnhance);
        SetInteractableStopButton(_isTenEnhance);
        // Counts only while a chain runs.
        SetTenEnhanceCount();
    }

    /// <summary>
    /// The result plays the effect; its state's end reports back (EnhanceSuccess/FailMechine). An
    /// effect without a controller has no state to end, so the result goes on at once.
    /// </summary>
    void OnEnhanceRune(RuneData _rune_data)
    {
        // Results for any other rune are ignored.
        if (_rune_data != _runeData)
            return;

        // Level 4 before and 5 after is a success; 4 and 4 is a failure.
        bool _is_success = _beforeLevel < _rune_data.enchantLevel;
        // _isAnim drops as soon as the result is in, before the effect ends.
        _isAnim = false;

        if (null != effectAnimator && null != effectAnimator.runtimeAnimatorController && effectAnimator.isActiveAndEnabled)
        {
            effectAnimator.SetTrigger(_is_success ? "Success" : "Fail");
        }
        else
        {
            OnEndEnchantAni(_is_success);
        }
    }
}
