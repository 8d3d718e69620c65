/*
 * One scenario icon on the map: isLock swaps the unlock image and name text, isOn on child icons
 * shows an arrow and eases the icon image to a larger scale, and a click calls OnClickIcon before
 * raising eventTouch. scenarioID is set by its owner, which matches icons to scenario rows by that
 * id.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;




public partial class CombatIconUI : MonoBehaviour, IPointerClickHandler
{
	public Image imgIcon;
    public GameObject arrowImage;
    public GameObject unlockImage;
    public Text combatValueText;
    public ScenarioIconNameUI nameUI;
	public CombatIconType iconType;

	public event System.Action eventTouch;

	public int scenarioID
	{
		get;
		set;
	}

	public RectTransform rectTransform
	{
		get; private set;
	}

	private void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
	}

    public bool isChild
    {
        get { return _isChild; }
        set {
            if (_isChild != value) {
                _isChild = value;
            }
        }
    }

    private bool _isChild = false;

    public bool isLock
    {
        get { return _isLock; }
        set {
            if (_isLock != value) {
                _isLock = value;
            }

            // The visuals are applied on every assignment, even of an unchanged value, so the
            // first assignment of false still shows the unlock image.
            SetActiveLock(_isLock);
        }
    }
    private bool _isLock = false;

    private void SetActiveLock(bool _is_lock)
    {
        if(null != unlockImage) {
            UIMgr.SetActive(unlockImage, !_is_lock);
        }

        if(null != nameUI) {
            nameUI.SetActiveNameTextObj(_is_lock);
        }
    }

    public bool isOn
    {
        get { return _isOn; }
        set {
            if (_isOn != value) {
                _isOn = value;
                // Only child icons react; other icons just store the value.
                if (isChild)
                {
                    UIMgr.SetActive(arrowImage, value);
                    SetIconImageScale(_isOn);
                }
            }
        }
    }
    private bool _isOn = false;

    public float iconImageScale = 1.2f;

    private void SetIconImageScale(bool _isOn)
    {
        if(null == imgIcon) {
            return;
        }

        // Grows to iconImageScale (1.2 by default) when on, and returns to 1 when off.
        float goalScale = _isOn ? iconImageScale : 1f;
        StartCoroutine(OnProcess_Scale(goalScale));
    }

    private IEnumerator OnProcess_Scale(float _goal_scale)
    {
        float factor = 0f;

        while(factor < 1f) {
            // factor reaches 1 after about 0.2 s; at 60 fps it gains about 0.083 per frame.
            factor += Time.deltaTime / 0.2f;
            factor = ExtendMath.Clamp01(factor);

            if(null != imgIcon) {
                // Lerps from the current scale, not the starting one, so each step closes part of
                // the remaining gap; the last step, with factor 1, lands exactly on the goal.
                float scale = ExtendMath.Lerp(imgIcon.transform.localScale.x, _goal_scale, factor);
                imgIcon.transform.localScale = new Vector3(scale, scale, scale);
            }

            yield return null;
        }
    }
    
    public void SetCombatValue(int _value)
    {
		if (null != combatValueText) {
			combatValueText.text = Helper_Account.ConvertGoodsNumber (_value);

			//Text 안에 링크용 color가 포함되어 있는지 체크
			if (combatValueText.text.Contains ("color")) {
				combatValueText.supportRichText = true;
			} else {
				combatValueText.supportRichText = false;
			}
		}
    }

    /// <summary>
    /// Empty hook for subclasses, called before eventTouch.
    /// </summary>
    protected virtual void OnClickIcon()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClickIcon();

        if (null != eventTouch)
        {
            eventTouch();
        }
    }
}
