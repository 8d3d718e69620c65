/*
 * Slide-in panel that shows one rune at a chosen enchant level, animated by a TweenPosition on the
 * same object. Open activates the panel and its parent, and plays the open curve only if the panel
 * was hidden. Close plays the close curve and sets IsClose. CloseWindow then hides both objects
 * only when that mark is set, and resets the rune info view to its grade slots. CloseSetInfo hides
 * everything at once without animation.
 */
using UnityEngine;
using System.Collections.Generic;
using GDS_ClientDefine;
using UnityEngine.UI;

public class DictionaryRuneDetailInfo : MonoBehaviour {

    public DictionaryRuneInfo           runeInfo;
    public DictionaryRuneSetInfo        runeSetInfo;
    public RuneSlotUI                   itemRuneSlot;
    public bool                         IsOpen = false;

    public AnimationCurve               aniCloseCurve;
    public AnimationCurve               aniOpenCurve;

    private bool                        IsClose = false;
    private TweenPosition               _Tw_Postion;

    public List<ItemAbilityInfoUI>      AbilityInfoUis;
    public List<ItemAwakeLevelInfoUI>   awakes = new List<ItemAwakeLevelInfoUI>();

    void Awake()
    {
        // Cached here because Open and Close both use it, so the object must carry a
        // TweenPosition.
        _Tw_Postion = GetComponent<TweenPosition>(); 
    }
    public void Open()
    {
        // Read before SetActive, so it records whether the panel was already showing.
        IsOpen = gameObject.activeSelf;
        IsClose = false;
        gameObject.SetActive(true);
        transform.parent.gameObject.SetActive(true);

        // 이미 인포가 오픈되어 있을 경우 에니메이션 처리를 안한다.
        if (!IsOpen)
        {
            _Tw_Postion.animationCurve = aniOpenCurve;
            _Tw_Postion.ResetToBeginning();
            _Tw_Postion.enabled = true;
        }
    }

    public void Close()
    {
        IsClose = true;

        // The tween is stopped before the curve is swapped and then restarted from its beginning.
        _Tw_Postion.enabled = false;
        _Tw_Postion.animationCurve = aniCloseCurve;
        _Tw_Postion.ResetToBeginning();
        _Tw_Postion.enabled = true;

        IsOpen = gameObject.activeSelf;

        if (null != runeSetInfo)
        {
            runeSetInfo.Close();
        }
    }

    public void CloseSetInfo()
    {
        if(null != runeSetInfo)
            runeSetInfo.CloseRuneSet();
        IsOpen = false;
        IsClose = false;
        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
    }

    public void CloseWindow()
    {
        // Does nothing unless Close ran first, so a call without a pending close leaves the panel
        // up.
        if(IsClose)
        {
            IsClose = false;
            IsOpen = true;
            transform.parent.gameObject.SetActive(false);
            gameObject.SetActive(false);

            // 에니메이션 후 인덱스 처리.
            if (null != runeInfo)
                runeInfo.FindRuneGrade(0);
        }
    }

    public void AwakeItemClear()
    {
        var count = awakes.Count;
        for (int i = 0; i < count; i++)
        {
            awakes[i].SetRock(false);
        }
    }

    /// <summary>
    /// Shows one rune of the set at the chosen enchant level.
    /// </summary>
    public void Init(GDS_Rune _rune_script, int _enchant_level)
    {
        AwakeItemClear();

        if (null != itemRuneSlot)
            itemRuneSlot.Init(_rune_script, _enchant_level, 0);
    }
}
