using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;

#region Tooltip Target UI Event [ Dm募募y ]

/// <summary>
/// Tooltip target UI. touch event
/// </summary>
[AddComponentMenu("M3/Tooltip/TooltipTargetUI")]
public partial class TooltipTargetUI : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// The use tooltip.
    /// </summary>
    public bool useTooltip = true;
    /// <summary>
    /// The tooltip offset.
    /// </summary>
    public Vector2 tooltipOffset;

    /// <summary>
    /// The sound type.
    /// </summary>
    public DefineSound.UI.UISoundType soundType;

    /// <summary>
    /// The is fix position.
    /// </summary>
    public bool isFixPos = false;
    /// <summary>
    /// The is hide.
    /// </summary>
    public bool isHide = false;

    /// <summary>
    /// The TOOLTI p_ OFFSE.
    /// </summary>
    private const float TOOLTIP_OFFSET = 30;

    /// <summary>
    /// The press position.
    /// </summary>
    private Vector2 pressPosition = Vector2.zero;

    /// <summary>
    /// The _tooltip data.
    /// </summary>
    TooltipDataBase _tooltipData = null;
    /// <summary>
    /// The _cur tooltip U.
    /// </summary>
    static TooltipUIBase _curTooltipUI = null;
    /// <summary>
    /// The _cur tooltip target.
    /// </summary>
    static TooltipTargetUI _curTooltipTarget = null;
    /// <summary>
    /// The _is show.
    /// </summary>
    static bool _isShow = false;
	/// <summary>
	/// Gets a value indicating whether this <see cref="TooltipTargetUI"/> is cur tooltip target.
	/// </summary>
	/// <value><c>true</c> if is cur tooltip target; otherwise, <c>false</c>.</value>
	public static bool isCurTooltipTarget
	{
		// True while any target owns the shared tooltip; the state is static, so one tooltip is
		// shared by all targets.
		get
		{
			return null != _curTooltipTarget;
		}
	}

    /// <summary>
    /// Touch the hide tooltip UI.
    /// </summary>
    public static void TouchHideTooltipUI()
    {
        // A press sets _isShow and it stays set for about 0.4 seconds of unscaled time, so a touch
        // arriving in that window leaves the new tooltip up instead of hiding it.
        if( !_isShow )
            HideTooltipUI();
    }

    /// <summary>
    /// Gets the align position.
    /// </summary>
    /// <returns>The align position.</returns>
    /// <param name="_align_type">Align type.</param>
    /// <param name="_default_pos">Default position.</param>
    /// <param name="_tooltip_size">Tooltip size.</param>
    /// <param name="_target">Target.</param>
    static Vector2 GetAlignPos(TooltipAlignType _align_type, Vector2 _default_pos, Vector2 _tooltip_size, TooltipTargetUI _target)
    {
        Vector2 pos_ = _default_pos;

        // Left alignment places the tooltip's full width plus the offsets to the left of the press
        // point. Example: width 200, offset x 10 puts it 240 units left of the press.
        if((_align_type & TooltipAlignType.Left) != TooltipAlignType.None)
            pos_.x -= _tooltip_size.x + TOOLTIP_OFFSET + _target.tooltipOffset.x;
        else
            pos_.x += TOOLTIP_OFFSET + _target.tooltipOffset.x;

        // The y offset is subtracted for top alignment and added otherwise; TOOLTIP_OFFSET applies
        // only on x.
        if((_align_type & TooltipAlignType.Top) != TooltipAlignType.None)
            pos_.y -= _target.tooltipOffset.y;
        else
            pos_.y += _target.tooltipOffset.y;

        return pos_;
    }

    /// <summary>
    /// Raises the pointer down event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerDown(PointerEventData eventData)
    {
        if(!useTooltip)
            return;

        // The data component is looked up once and cached; a missing component disables this
        // target for good through useTooltip.
        if (null == _tooltipData)
		    _tooltipData = GetComponent<TooltipDataBase>();

        if( null != _tooltipData )
        {
            // The press position is kept so the delayed second show can reuse it after eventData
            // is gone.
            pressPosition = eventData.pressPosition;
            // Show Tooltip
            _isShow = true;
            // The tooltip is shown at once, then shown again after a short delay from
            // OnProcess_Delay.
            ShowTooltipUI(this, eventData.pressPosition, isFixPos);
            // Check for auto hide feature
            StartCoroutine(OnProcess_Delay());
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("invalid TooltipData");
            }
            // Turning off useTooltip stops the lookup and the error log from repeating on every
            // press.
            useTooltip = false;
        }

    }

    /// <summary>
    /// Ons the process_ delay time.
    /// </summary>
    /// <returns>The process_ delay time.</returns>
    /// <param name="_delayTime">Delay time.</param>
    IEnumerator OnProcess_DelayTime(float _delayTime)
    {
        float _delay_time = 0.0f;
        // Unscaled time is used so the delay still runs while Time.timeScale is zero, for example
        // during a pause.
        while (_delay_time < _delayTime)
        {
            _delay_time += Time.unscaledDeltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Ons the process_ delay.
    /// </summary>
    /// <returns>The process_ delay.</returns>
    IEnumerator OnProcess_Delay()
    {
        // The second show after 0.1 seconds lets layout settle, so Align can measure text at its
        // final size.
        yield return StartCoroutine(OnProcess_DelayTime(0.1f));
        
        ShowTooltipUI(this, pressPosition, isFixPos);

        yield return StartCoroutine(OnProcess_DelayTime(0.3f));

        // Clearing _isShow after a further 0.3 seconds lets TouchHideTooltipUI close the tooltip
        // again.
        _isShow = false;
    }

    /// <summary>
    /// Raises the pointer up event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // isHide 인 대상은 손을 떼면 툴팁을 닫는다.
        if(isHide && _curTooltipTarget == this)
            HideTooltipUI();
    }

    /// <summary>
    /// The tooltip UIs, loaded once per tooltip type.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<TooltipType, TooltipUIBase> _tooltipUIs = new System.Collections.Generic.Dictionary<TooltipType, TooltipUIBase>();

    /// <summary>
    /// Gets the tooltip UI of the type: UI_Tooltip bundle prefab named after its class, under the sub window root.
    /// </summary>
    static TooltipUIBase GetTooltipUI(TooltipType _type)
    {
        TooltipUIBase ui_;
        if(_tooltipUIs.TryGetValue(_type, out ui_) && null != ui_)
            return ui_;

        switch(_type)
        {
        case TooltipType.Description:       ui_ = LoadTooltipUI<TooltipUI_Desc>();          break;
        case TooltipType.TitleDescription:  ui_ = LoadTooltipUI<TooltipUI_TitleDesc>();     break;
        case TooltipType.Actor:             ui_ = LoadTooltipUI<TooltipUI_Actor>();         break;
        case TooltipType.Rune:              ui_ = LoadTooltipUI<TooltipUI_Rune>();          break;
        case TooltipType.Item:              ui_ = LoadTooltipUI<TooltipUI_Item>();          break;
        case TooltipType.Skill:             ui_ = LoadTooltipUI<TooltipUI_Skill>();         break;
        default:                            return null;
        }

        _tooltipUIs[_type] = ui_;
        return ui_;
    }

    static T LoadTooltipUI<T>() where T : TooltipUIBase
    {
        GameObject go_ = AssetBundleManager.LoadAsGameObject(AssetBundlePath.UI_TOOLTIP + "/" + typeof(T).Name);
        if(null == go_)
            return null;

        go_.transform.SetParent(UIMgr.Instance.uiListRoot[(int)eUIListRoot.SubWindow].transform, false);
        go_.SetActive(false);
        return go_.GetComponent<T>();
    }

    /// <summary>
    /// Shows the tooltip of the target's data at the press position (at the prefab position when fixed).
    /// </summary>
    static void ShowTooltipUI(TooltipTargetUI _target, Vector2 _press_pos, bool _is_fix_pos)
    {
        TooltipUIBase ui_ = GetTooltipUI(_target._tooltipData.GetTooltipType());
        if(null == ui_)
            return;

        if(null != _curTooltipUI && ui_ != _curTooltipUI)
            _curTooltipUI.Hide();

        _curTooltipUI = ui_;
        _curTooltipTarget = _target;

        if(ui_.InitData(_target._tooltipData))
        {
            ui_.Show();

            if(!_is_fix_pos)
            {
                // 화면의 오른쪽/위쪽 절반에서 누르면 툴팁을 왼쪽/아래로 붙인다.
                TooltipAlignType align_ = TooltipAlignType.None;
                if(_press_pos.x > Screen.width * 0.5f)
                    align_ |= TooltipAlignType.Left;
                if(_press_pos.y > Screen.height * 0.5f)
                    align_ |= TooltipAlignType.Top;

                ui_.tooltipTransform.position = GetAlignPos(align_, _press_pos, ui_.tooltipTransform.sizeDelta, _target);
            }
        }
    }

    /// <summary>
    /// Hides the current tooltip.
    /// </summary>
    static void HideTooltipUI()
    {
        if(null != _curTooltipUI)
            _curTooltipUI.Hide();

        _curTooltipUI = null;
        _curTooltipTarget = null;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        // Only the current owner hides the shared tooltip, so disabling another target leaves it
        // open.
        if(_curTooltipTarget == this)
            HideTooltipUI();
    }
}

#endregion

#region Tooltip UI [ Dmy ]

/// <summary>
/// Tooltip UI としーす[ Dmy ]
/// </summary>
public abstract partial class TooltipUIBase : MonoBehaviour
{
    /// <summary>
    /// The BOTTOM OFF.
    /// </summary>
    public const float BOTTOM_OFFSET = 20.0f;
    /// <summary>
    /// The TEX t_ LIN e_ OFFSET.
    /// </summary>
    public const float TEXT_LINE_OFFSET = 10.0f;

    /// <summary>
    /// Gets the tooltip transform.
    /// </summary>
    /// <value>The tooltip transform.</value>
    public RectTransform tooltipTransform
    {
        get;
        private set;
    }
    /// <summary>
    /// Gets the default size.
    /// </summary>
    /// <value>The default size.</value>
    public Vector2 defaultSize
    {
        get;
        private set;
    }
    /// <summary>
    /// Gets a value indicating whether this <see cref="TooltipUIBase"/> is valid data.
    /// </summary>
    /// <value><c>true</c> if is valid data; otherwise, <c>false</c>.</value>
    public bool isValidData
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the type of the tooltip.
    /// </summary>
    /// <returns>The tooltip type.</returns>
    public abstract TooltipType GetTooltipType();

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    protected abstract void Initialize();

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="_input">In put.</param>
    protected abstract void SetData(TooltipDataBase _input);
  
    /// <summary>
    /// Clear this instance.
    /// </summary>
    protected abstract void Clear();

    /// <summary>
    /// Align this instance.
    /// </summary>
    protected abstract void Align();

    /// <summary>
    /// Inits the data.
    /// </summary>
    /// <returns><c>true</c>, if data was inited, <c>false</c> otherwise.</returns>
    /// <param name="_input">In put.</param>
    public bool InitData(TooltipDataBase _input)
    {

        // The result is kept so Show can refuse to display a tooltip whose last data was rejected.
        isValidData = IsValidData(_input);
        if(isValidData)
        {
            SetData(_input);
            return true;
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                // Null input is logged as "null" so the message still builds when there is no
                // data.
                string type_ = _input != null ? _input.GetTooltipType().ToString() : "null";            
                Debug.LogError("invalid toolTipDataType. ui = " + GetTooltipType().ToString() + ", data = " + type_);
            }
            return false;
        }
    }

    /// <summary>
    /// Show the specified IsDefalut.
    /// </summary>
    /// <param name="IsDefalut">If set to <c>true</c> is defalut.</param>
    public void Show(bool IsDefalut = false)
    {
        if(isValidData)
        {
            gameObject.SetActive(true);

            // With IsDefalut set, the panel keeps its current size and Align is skipped.
            if(!IsDefalut)
            {
                Align();
            }
        }
    }

    /// <summary>
    /// Hide this instance.
    /// </summary>
    public void Hide()
    {
        // Clear runs only when the panel is active, so hiding an already hidden tooltip does
        // nothing.
        if(gameObject.activeSelf == true)
        {
            Clear();

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the font of the language on the text.
    /// </summary>
    protected void SetFont(Text _text)
    {
        Font font_ = LocalizeMgr.GetFont(LocalizeMgr.FontSymbol.Normal);
        if(null != _text && null != font_)
            _text.font = font_;
    }

    /// <summary>
    /// Determines whether this instance is valid data the specified _data.
    /// </summary>
    /// <returns><c>true</c> if this instance is valid data the specified _data; otherwise, <c>false</c>.</returns>
    /// <param name="_data">Data.</param>
    private bool IsValidData(TooltipDataBase _data)
    {
        // Data is accepted only when its tooltip type matches this panel's type; null is always
        // rejected.
        return null != _data ? _data.GetTooltipType() == GetTooltipType() : false;
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        tooltipTransform = GetComponent<RectTransform>();
        // The size set in the prefab is captured before any Align, because every Align starts from
        // it.
        defaultSize = tooltipTransform.sizeDelta;

        Initialize();
    }

}
#endregion
