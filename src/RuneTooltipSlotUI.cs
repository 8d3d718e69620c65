/*
 * Shows a rune icon with a color effect and a tooltip, and hides its whole object when there is no
 * rune. Awake caches the icon and tooltip components from this object and starts with the icon
 * unloaded.
 */
using UnityEngine;

public class RuneTooltipSlotUI : MonoBehaviour {
    public TweenColor runeEffect;

    UIAssetIcon _runeIcon;
    TooltipData_Rune _tooltipData;

    void Awake() {
        _runeIcon = GetComponent<UIAssetIcon>();
        _tooltipData = GetComponent<TooltipData_Rune>();
        UnloadRuneIcon();
    }

    public void Clear() {
        UnloadRuneIcon();
        // Clear deactivates the GameObject, so SetData activates it again before loading.
        gameObject.SetActive(false);
    }

    void LoadRuneIcon(string _icon_path) {
        // An empty path loads nothing and leaves the effect hidden.
        if (!string.IsNullOrEmpty(_icon_path)) {
            if (null != _runeIcon) {
                _runeIcon.LoadImage(_icon_path);
            }

            if (null != runeEffect) {
                // The tween is reset to its start value so the effect replays from the beginning
                // each time.
                runeEffect.tweenFactor = 0.0f;
                runeEffect.value = runeEffect.@from;
                runeEffect.gameObject.SetActive(true);
            }
        }
    }

    void UnloadRuneIcon() {
        if (null != _runeIcon) {
            _runeIcon.UnloadImage();
        }

        if (null != runeEffect) {
            runeEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A rune of another player's hero: its icon and its tooltip.
    /// </summary>
    public void SetData(RuneAbilityInfo _data)
    {
        // Null data and an unknown rune id both end in Clear.
        GDS_ClientDefine.GDS_Rune script = (null != _data) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_data.RuneID) : null;
        if (null == script)
        {
            Clear();
            return;
        }

        gameObject.SetActive(true);
        LoadRuneIcon(script.IconPath);

        if (null != _tooltipData)
        {
            _tooltipData.SetData(script);
        }
    }
}
