/*
 * Rune option change window with two animation state hooks. Opening subscribes to RuneDataMgr's
 * events and both behaviours' static exit events, finds the price row and resets every slot to
 * unfixed and selected. OnClickFixedSlot fixes slots, and OnClickChange sends the request with
 * fixed indexes shifted to start from 1. On a result the option animator plays for that slot. When
 * a RuneOptionAniBehaviour state exits, the slot's ability animator plays; a
 * RuneAbilityChanageAniBehaviour state exit then refreshes the set panel and lifts the background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;
/// <summary>
/// Raises its static event when the state exits; with no subscriber nothing happens.
/// </summary>
public class RuneAbilityChanageAniBehaviour : StateMachineBehaviour
{
    public static event Action eventAfterChangeAbilityInfo;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (eventAfterChangeAbilityInfo != null)
        {
            eventAfterChangeAbilityInfo();
        }
    }
}

/// <summary>
/// On state exit it passes on the static PlayAniIndex, a single value shared by every window
/// instance.
/// </summary>
public class RuneOptionAniBehaviour : StateMachineBehaviour
{
    public static event Action<int> eventSelectAfterRuneOption;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {       
        if (eventSelectAfterRuneOption != null)
        {
            eventSelectAfterRuneOption(subwindowRuneOptionChange.PlayAniIndex);
        }
    }
}


public partial class subwindowRuneOptionChange : SubWindow
{

    /// <summary>
    /// Trigger name used on both the option animator and each ability animator.
    /// </summary>
    private const string OptioneventAniTrigger = "PlayAni";
    /// <summary>
    /// Price row for the current rune; while it is null, OnClickChange sends nothing.
    /// </summary>
    private GDS_RuneOptionChange _curGdsRuneOptionChange;

    [Serializable]
    public struct abilityChangeEvent
    {
        public List<Image> RewardImages;
        public Animator RuneoptionAnimator;
        public List<Animator> AbilityAnimators;
        public List<ItemAwakeLevelInfoUI> AfterItemAwakeLevelInfoUis;
    }


    public Image TargetPriceImage;
    public SpriteList priceSpriteList;
    public SpriteList fixedSpriteList;
    public RuneSetUI RuneSetUi;
    public LocalizeString PriceOptionChangeLocalizeString;
    public abilityChangeEvent AbilityChangeEvent;
    public List<GameObject> SelectgameObjects = new List<GameObject>();
    public GameObject GOprocessRuneChangeOption;
    private int fixedRuneCost;
    /// <summary>
    /// Sub slot index, counted from 0, of the change being animated; set before the trigger and
    /// read back by RuneOptionAniBehaviour.
    /// </summary>
    public static int PlayAniIndex;  //몇번째 Ani을 실행,

    /// <summary>
    /// Static, so the opener sets it before the window opens, and close clears it.
    /// </summary>
    private static RuneData _runeoptionchangedata = null;
    public static RuneData RuneOptionChangeData
    {
        get {
            return _runeoptionchangedata;
        }
        set { _runeoptionchangedata = value; } }

    /// <summary>
    /// Indexes of fixed sub slots, counted from 0, in the order they were touched.
    /// </summary>
    private List<int> _runeSlotindexs = new List<int>();
    bool _isCheckPopup = false;
    ulong _equipserialId = 0;

    protected override void InitWindow()
    {
      
    }

    protected override IEnumerator OnProcess_Open()
    {
        RuneDataMgr.eventAbilityChangeRuneDataOption += OnChangeRuneOptionChnage;
        RuneDataMgr.eventChnageActiveChangeProcess += OnChangeProcessBackGround;
        RuneOptionAniBehaviour.eventSelectAfterRuneOption += OnChangeRuneOptionAfter;
        RuneAbilityChanageAniBehaviour.eventAfterChangeAbilityInfo += OnChangeRuneAfterAbility;

        InitBeforeRuneOptionSlot();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        RuneDataMgr.eventAbilityChangeRuneDataOption -= OnChangeRuneOptionChnage;
        RuneDataMgr.eventChnageActiveChangeProcess -= OnChangeProcessBackGround;
        RuneOptionAniBehaviour.eventSelectAfterRuneOption -= OnChangeRuneOptionAfter;
        RuneAbilityChanageAniBehaviour.eventAfterChangeAbilityInfo -= OnChangeRuneAfterAbility;

        RuneOptionChangeData = null;
        yield return null;
    }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.runeOptionChange;
    }

    private void InitBeforeRuneOptionSlot()
    {
        InitRuneOptionChange();
        InitRuneSetUi();
    }

    /// <summary>
    /// 패시브 세팅.
    /// </summary>
    private void InitRuneSetUi()
    {
        if (RuneOptionChangeData != null &&
            null != RuneSetUi)
        {           
            RuneSetUi.Init(_runeoptionchangedata, false);
        }
    }

    private void InitRuneSetAfterAbility()
    {
        if (AbilityChangeEvent.AfterItemAwakeLevelInfoUis != null)
        {
            // Each after-change row is re-set with its own ability info, plus a flag telling
            // whether its ability name matches the main ability's type at Abilitys[0].
            var runeSetMaxCount = RuneSetUi.runeAwakeLevelInfoArray.Length;
            var afterChangeMaxCount = AbilityChangeEvent.AfterItemAwakeLevelInfoUis.Count;
            var sameSkillName = _runeoptionchangedata.AbilityInfo.Abilitys[0].eAbilType;
            for (int i = 0; i < afterChangeMaxCount; i++)
            {
                var item = AbilityChangeEvent.AfterItemAwakeLevelInfoUis[i];
                if (null == item || i > runeSetMaxCount)
                {
                    continue;
                }
                AbilityChangeEvent.AfterItemAwakeLevelInfoUis[i].SetAbil(item.AbilityInfo,(sameSkillName.ToString() == item.AbilityInfo.abilityName));
            }
        }
    }

    private void InitUnlockSlot()
    {
        _runeSlotindexs.Clear();
        // The fixed list is emptied and every reward image gets sprite 0, the free look.
        var imageCount = AbilityChangeEvent.RewardImages.Count;
        for (int i = 0; i < imageCount; i++)
        {
            if (null == AbilityChangeEvent.RewardImages[i])
            {
                continue;
            }
            AbilityChangeEvent.RewardImages[i].sprite = fixedSpriteList.GetSprite(0);

        }
  
    }

    private void SlotChangeFixed(int index, bool isSelect)
    {
        if (null != SelectgameObjects)
        {
            SelectgameObjects[index].SetActive(isSelect);
        }
    }
    /// <summary>
    /// 잠김 슬래 버튼 이미지 체인지
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="isChange">동적으로 체크.</param>
    private void OnChangeLockSlot(int index, bool isChange)
    {
        // Sprite 1 marks a fixed slot, sprite 0 a free one.
        if (null != AbilityChangeEvent.RewardImages[index])
        {
            AbilityChangeEvent.RewardImages[index].sprite = isChange ?
                fixedSpriteList.GetSprite(1)
                : fixedSpriteList.GetSprite(0);
        }
    }

    /// <summary>
    /// 프로시저 내에서 변경완료 팝업을 누르면 룬데이터 변경, 정보 세팅.
    /// </summary>
    /// <param name="_runeData">Rune data.</param>

    private void OnChangeRuneOptionChnage(RuneData _runeData,int slotindex)
    {
        // The server slot counts from 1 and the UI index from 0, so server slot 2 plays index 1.
        RuneOptionChangeData = _runeData;
        PlayChangeRuneAnimation(slotindex-1);
    }

    private void PlayChangeRuneAnimation(int index)
    {
        PlayAniIndex = index;
        if (null != AbilityChangeEvent.RuneoptionAnimator)
        {
            // Count takes the 1-based slot again: index 1 sets Count to 2.
            AbilityChangeEvent.RuneoptionAnimator.SetInteger("Count", index+1);
            AbilityChangeEvent.RuneoptionAnimator.SetTrigger(OptioneventAniTrigger);
        }
       
    }

    private void OnChangeRuneOptionAfter(int index)
    {
        // Abilitys holds the main ability at 0, so sub slot index 0 is Abilitys[1].
        var _index = index + 1;
        if (null != AbilityChangeEvent.AbilityAnimators[index])
        {
            // Check tells the animator whether the new sub ability has the same type as the main
            // ability.
            if (_runeoptionchangedata.AbilityInfo.Abilitys[0].eAbilType == _runeoptionchangedata.AbilityInfo.Abilitys[_index].eAbilType)
            {
                AbilityChangeEvent.AbilityAnimators[index].SetBool("Check", true);
            }
            else
            {
                AbilityChangeEvent.AbilityAnimators[index].SetBool("Check", false);
            }

            AbilityChangeEvent.AbilityAnimators[index].SetTrigger(OptioneventAniTrigger);
        }
    }

    /// <summary>
    /// RuneDataMgr's event can set the background either way; init and the end of the ability
    /// animation turn it off.
    /// </summary>
    public void OnChangeProcessBackGround(bool isbackground)
    {
        if (null != GOprocessRuneChangeOption)
        {
            GOprocessRuneChangeOption.SetActive(isbackground);
        }   
    }

    public void OnChangeSelcetTargetObject(bool isInit)
    {
        for (int i = 0; i < SelectgameObjects.Count; i++)
        {
            // true shows every target mark; false leaves each mark as it is.
            SelectgameObjects[i].SetActive(isInit ? true : SelectgameObjects[i].activeSelf);
        }
    }

    /// <summary>
    /// The option change row of the rune's grade and quality gives the price; every slot starts
    /// unlocked and picked.
    /// </summary>
    private void InitRuneOptionChange()
    {
        _curGdsRuneOptionChange = null;
        if (null == RuneOptionChangeData || null == RuneOptionChangeData.runeScript)
            return;

        // The first row in enumeration order that matches both grade and base quality is used.
        foreach (GDS_RuneOptionChange script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneOptionChangeMgr>().DataList.Values)
        {
            if (script.RuneGrade == RuneOptionChangeData.runeScript.RuneGrade && script.RuneBaseQuality == RuneOptionChangeData.runeScript.RuneBaseQuality)
            {
                _curGdsRuneOptionChange = script;
                break;
            }
        }

        if (null != _curGdsRuneOptionChange)
        {
            // The price is the row's BasePrice alone, however many slots are fixed.
            fixedRuneCost = _curGdsRuneOptionChange.BasePrice;
            if (null != TargetPriceImage && null != priceSpriteList)
                TargetPriceImage.sprite = priceSpriteList.GetSprite((int)_curGdsRuneOptionChange.PriceType);
            if (null != PriceOptionChangeLocalizeString)
                PriceOptionChangeLocalizeString.SetCustomText(Helper_Account.ConvertGoodsNumber(fixedRuneCost));
        }

        // Slots are reset even when no price row is found.
        InitUnlockSlot();
        OnChangeSelcetTargetObject(true);
        OnChangeProcessBackGround(false);
    }

    /// <summary>
    /// A touched sub slot (from 0) is fixed or freed; a fixed slot keeps its option and loses its
    /// target mark.
    /// </summary>
    public void OnClickFixedSlot(int _index)
    {
        // A second touch on the same slot frees it: touching slot 2 twice first adds it, then
        // removes it.
        bool is_fixed = !_runeSlotindexs.Contains(_index);
        if (is_fixed)
            _runeSlotindexs.Add(_index);
        else
            _runeSlotindexs.Remove(_index);

        OnChangeLockSlot(_index, is_fixed);
        SlotChangeFixed(_index, !is_fixed);
    }

    /// <summary>
    /// Asks for the change when the price is there, keeping the fixed slots (server slots from 1).
    /// </summary>
    public void OnClickChange()
    {
        // Nothing is sent without a rune, a price row, or enough of the price currency.
        if (null == RuneOptionChangeData || null == _curGdsRuneOptionChange
            || CurrencyMgr.Instance.GetCurrency(_curGdsRuneOptionChange.PriceType) < fixedRuneCost)
            return;

        // UI indexes 0 and 2 are sent as 1 and 3.
        RuneDataMgr.Instance.TryRuneOptionChange(RuneOptionChangeData, _runeSlotindexs.ConvertAll(index => index + 1));
    }

    /// <summary>
    /// The change's animation ended: the new abilities show and the window takes input again.
    /// </summary>
    private void OnChangeRuneAfterAbility()
    {
        // The set panel is re-initialised with the changed data before the after-change rows are
        // re-marked.
        InitRuneSetUi();
        InitRuneSetAfterAbility();
        OnChangeProcessBackGround(false);
    }
}
