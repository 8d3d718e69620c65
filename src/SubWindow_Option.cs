/*
 * Option window with account, game and language tabs that shows only the panel whose index matches
 * the selected tab. The selection is static, so reopening the window returns to the last tab.
 * While open, the window listens to the shared toggle click event and reacts only to clicks from
 * its own tab group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubWindow_Option : SubWindow
{
    public ToggleGroupUI optionTap;
    [UnityEngine.Serialization.FormerlySerializedAs("SubOptionAccount")]
    public OptionUI_Account optionAccount;
    [UnityEngine.Serialization.FormerlySerializedAs("optionHiveAccount")]
    public OptionUI_Game optionGame;
    public OptionUI_Language optionLanguage;
    public OptionUI_Coupon optionCoupon;

    private readonly List<GameObject> _toggleObjList = new List<GameObject>();

    [System.Serializable]
    public enum OptionTapType
    {
        Account = 0,
        Game = 1,
        Language = 2
    }

    public static OptionTapType selectedOptionTapType = OptionTapType.Game;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.option;
    }

    protected override void InitWindow()
    {
        // The add order must follow the OptionTapType values 0, 1 and 2; null panels are still
        // added so the indexes stay aligned.
        PushToggleObject(optionAccount);
        PushToggleObject(optionGame);
        PushToggleObject(optionLanguage);

        if (null != optionTap)
            optionTap.SetToggleOnIndex((int)selectedOptionTapType);
    }

    protected override IEnumerator OnProcess_Open()
    {
        if (null != optionTap)
            optionTap.SetToggleOnIndex((int)selectedOptionTapType);
        
        RefrashOptionTap();
                
        ToggleGroupUI.eventClickToggle += OnChangedOptionTap;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ToggleGroupUI.eventClickToggle -= OnChangedOptionTap;

        yield return null;
    }

    private void RefrashOptionTap()
    {
        int index = (int)selectedOptionTapType;

        // Panels at other indexes are hidden; null entries are skipped.
        for(int i = 0, i_max = _toggleObjList.Count; i < i_max; ++i)
        {
            if(null != _toggleObjList[i])
            {
                _toggleObjList[i].SetActive(i == index);
            }
        }
    }

    void OnChangedOptionTap(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        // eventClickToggle is static and shared, so clicks from other toggle groups are ignored.
        if(_groupUI != optionTap)
            return;

        // The clicked index is cast directly to OptionTapType, e.g. index 2 selects Language.
        selectedOptionTapType = (OptionTapType)_cur_index;

        RefrashOptionTap();
    }

    private void PushToggleObject(MonoBehaviour _toggle_target)
    {
        if(null != _toggleObjList)
        {
            GameObject obj = (null != _toggle_target) ? _toggle_target.gameObject : null;
            _toggleObjList.Add(obj);
        }
    }

    public void OnClickCoupon()
    {
        // This method only activates the coupon panel and never hides it.
        if (null != optionCoupon)
            if (!optionCoupon.gameObject.activeSelf)
                optionCoupon.gameObject.SetActive(true);
    }
}
