/*
 * Enhance panel for the picked accessory. The player adds other accessories as materials into a
 * fixed row of slots, and the panel shows the gold cost, the exp bar and level the materials would
 * reach, and the abilities at that level. Material changes go through OnAddEnhanceMaterial and
 * then RefreshMaterial, which recomputes price, exp, abilities and button in that order, because
 * SetAbilityGroup reads the _nNextLevel that SetExpData writes. OnClick_Enhance sends the request
 * and shows a blocking image; AccessoryDataMgr's events then play the success animation, clear
 * slots and empty the materials.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class ActorAccessoryEnhanceWindow_Enhhance : MonoBehaviour
{
    public ActorAccessoryEnhanceWindow_SelectList selectEnhanceList;
    public AccessorySetUI accessorySetUi;
    public LocalizeString pricelocalizeString;
    public List<AccessorySlotUI> AccessorySlotUis;
    public ExpBarUI nextExpBar;
    private AccessoryData _growthaccessoryData;
    private int _materialCount;
    /// <summary>
    /// Gold cost of the current materials, set by SetPrice and checked by IsGrowup against the gold
    /// held.
    /// </summary>
    int _nPirce { get; set; }
    List<AccessoryData> _accessoryDatas = new List<AccessoryData>();
    /// <summary>
    /// The level the bar predicts after the materials; SetExpData writes it, and SetAbilityGroup
    /// and the next level text read it.
    /// </summary>
    private int _nNextLevel;
    public LocalizeString nextLevelExpText;
    public UnityEngine.Animator SucessAnimator;
    public GameObject GobliendImage;
    public Button enchantButton;
    public GameObject ableGroup;
    public GameObject disableGroup;
    public void Init()
    {
        UpdateAccessoryData();        
        OnAddActionEvent();
    }


    public void SuccessAnimatorPlay()
    {
        if (null != SucessAnimator)
        {
            SucessAnimator.SetTrigger("PlayAni");
        }
    }

    void OnChangeDoEndEnchnat()
    {
        ClearSlotMaterialAcc();
    }

    void OnChangeCleaerEnchantPlay(int clearindex, float _anim_length)
    {
        StartCoroutine(OnProcess_ClearIngredientSlot(clearindex, _anim_length));
    }

    IEnumerator OnProcess_ClearIngredientSlot(int _index,float _anim_length)
    {
        // Clears one slot a little before its clear animation ends; an animation length of 1.0
        // seconds waits 0.8 seconds. Indexes outside the slot list are then ignored.
        yield return new WaitForSeconds(_anim_length - 0.2f);
        if(_index >= (int)EN_Constance.ZERO &&
            _index < AccessorySlotUis.Count && 
            AccessorySlotUis[_index] != null)
        {
            AccessorySlotUis[_index].Clear();
        }
         
    }


    void OnAddActionEvent()
    {
        // Hides the blocking image first so a freshly opened panel starts unblocked; every handler
        // added here is removed in OnDeleteActionEvent.
        OnChangeBliendActive(false);

        AccEnchantBehavviour.eventPromoteAccessoryUpdate += OnChangeBliendActive;
        AccessoryDataMgr.eventOnChangeBliend += OnChangeBliendActive;
        AccessoryDataMgr.eventOnChangeAniClear += OnChangeCleaerEnchantPlay;
        AccessoryDataMgr.eventEnhancePlayAnimator += OnChnageEnchantPlay;
        AccessoryDataMgr.eventEnhanceEndIngredient += OnChangeDoEndEnchnat;
        TouchSlotUI.eventClick += OnClickTouchSlot;
    }


    void OnDeleteActionEvent()
    {
        AccEnchantBehavviour.eventPromoteAccessoryUpdate -= OnChangeBliendActive;
        AccessoryDataMgr.eventOnChangeBliend -= OnChangeBliendActive;
        AccessoryDataMgr.eventOnChangeAniClear -= OnChangeCleaerEnchantPlay;
        AccessoryDataMgr.eventEnhanceEndIngredient -= OnChangeDoEndEnchnat;
        AccessoryDataMgr.eventEnhancePlayAnimator -= OnChnageEnchantPlay;
        TouchSlotUI.eventClick -= OnClickTouchSlot;
    }

    /// <summary>
    /// Cards from the full list and accessory card slots add or take back their accessory. Touching
    /// a material slot (AccessorySlot) passes null, which takes back the last material.
    /// </summary>
    void OnClickTouchSlot(TouchSlotUI _slot_ui, PointerEventData eventData)
    {
        if (GameSlotType.TotalList_AccCardTotallist == _slot_ui.touchSlotType)
        {
            AccessoryCardSlotUI _card_component = _slot_ui.GetComponent<AccessoryCardSlotUI>();
            if (null != _card_component
                && _card_component.accessoryData != null)
            {
                OnAddEnhanceMaterial(_card_component.accessoryData);
            }
        }
        else if (GameSlotType.AccessorySlot == _slot_ui.touchSlotType)
        {
            OnAddEnhanceMaterial(null);
        }
        else if (GameSlotType.AccessoryCardSlot == _slot_ui.touchSlotType)
        {
            AccessorySlotUI _card_component = _slot_ui.GetComponent<AccessorySlotUI> ();
            if(null != _card_component && _card_component.accessoryData != null)
            {
                OnAddEnhanceMaterial(_card_component.accessoryData);
            }
        }
        
    }

    void SetPrice(int nMaertialCount)
    {
        //돈 계산 ()

        _nPirce = _growthaccessoryData == null ? (int)EN_Constance.DEFALUTE_ZERO : (_growthaccessoryData.AccessoryScript.AccEnchantPrice * (nMaertialCount));
        if (null != pricelocalizeString)
        {
            pricelocalizeString.SetCustomText(Helper_Account.ConvertGoodsNumber(_nPirce));
        }
    }

    void InitAnimatorDefault()
    {
        // Sets the Default trigger on the Animator of each slot's parent; each slot's parent must
        // have an Animator.
        int count = this.AccessorySlotUis.Count;
        for(int i = 0; i < count; ++i)
        {
            Animator _target_animator = AccessorySlotUis[i].transform.parent.GetComponent<Animator>();
            _target_animator.enabled = true;
            _target_animator.SetTrigger("Default");
                

        }
    }

    
    void SetExpData()
    {
        if(null != nextExpBar)
        {
            int exceptedLv, exceptedExp , exceptedMinExp, exceptedMaxExp;

            // With a picked accessory the bar jumps, without animation, to the predicted level and
            // exp. With none it is zeroed, and _nNextLevel keeps its last value.
            if (null != _growthaccessoryData)
            {
                
                FindCurGrowupInfo(_growthaccessoryData, out exceptedLv, out exceptedExp, out exceptedMinExp, out exceptedMaxExp);
                nextExpBar.PlayNextStateNoAni(exceptedLv, exceptedExp, exceptedMinExp, exceptedMaxExp,1.0f);
                _nNextLevel = exceptedLv;
            }
            
            else
            {
                exceptedLv = exceptedExp = exceptedMinExp = exceptedMaxExp = (int)EN_Constance.ZERO;
                nextExpBar.Init(exceptedLv, exceptedExp, exceptedMinExp, exceptedMaxExp);
            }
        }
    }

    
  

    void SetAbilityGroup()
    {
        if(null != accessorySetUi)
        {
            accessorySetUi.Init(_growthaccessoryData, _nNextLevel);
        }
        
    }

    bool FindCurGrowupInfo(AccessoryData _target, out int _level, out int _exp, out int _next_min_exp, out int _next_max_exp)
    {
        
        if( null != _target  &&  null != _target.AccessoryScript)
        {
            GDS_ClientDefine.GDS_Accessory accessory = _target.AccessoryScript;
            // Adds the materials' exp to the accessory's own exp and looks up the level for that
            // total in the accessory's group; for example, 40 own exp plus 60 from materials looks
            // up 100.
            _exp = _target.accExp + GetSumExp();
            _level = Helper_Accessory.FIndAccLevel(accessory.Group, _exp, out _next_min_exp, out _next_max_exp);
            // At or above AccessoryMaxLv the current level is kept and the exp is pinned to the
            // level's min exp. Without a script the method returns false with level one and zero
            // exp.
            _level = _target.enchantLevel >= GameDB.AccessoryMaxLv ? _target.enchantLevel : _level;
            _exp = _target.enchantLevel >= GameDB.AccessoryMaxLv ? _next_min_exp : _exp;
            return true;
        }
        _level = (int)EN_Constance.ONE;
        _exp = (int)EN_Constance.ZERO;
        _next_min_exp = _next_max_exp = (int)EN_Constance.ZERO;
        return false;
    }

    int GetSumExp()
    {
        int sumExp = (int)EN_Constance.ZERO;
        if (null != _accessoryDatas && (int)EN_Constance.ZERO < _accessoryDatas.Count)
        {
            int totalCount = _accessoryDatas.Count;
            for(int index = 0; index < totalCount; ++index)
            {
                // Each material gives its base exp plus its increase exp times its enchant level;
                // a base of 50 with an increase of 10 at level 3 gives 80.
                sumExp += (_accessoryDatas[index].AccessoryScript.AccBaseExp) + (_accessoryDatas[index].AccessoryScript.AccIncExp * _accessoryDatas[index].enchantLevel);
            }
        }
        
       
        return sumExp;
    }
    
    public void OnClick_Enhance()
    {
        if (IsGrowup())
        {
            OnEventTryEnchant(true);
        }
    }

    void OnChangeBliendActive(bool isOK)
    {
        // Also driven every frame by the enchant animation state and by the manager's blind event.
        UIMgr.SetActive(GobliendImage, isOK);
    }

    void SetEnchantButton()
    {
        // The button and the able and disable groups depend only on having a material, and the
        // groups are only switched when the button is assigned; level and gold are checked later
        // in IsGrowup.
        if(null != enchantButton)
        {
            var count = _accessoryDatas != null ? _accessoryDatas.Count : 0;
            enchantButton.interactable = count > 0;
            if(null != ableGroup)
            {
                ableGroup.SetActive(count > 0);
            }
            if (null != disableGroup)
            {
                disableGroup.SetActive(!(count > 0));
            }
        }
    }

    /// <summary>
    /// The picked accessory, its materials cleared: price, exp bar, abilities and button.
    /// </summary>
    void UpdateAccessoryData()
    {
        // Takes the manager's current selection, so materials picked for an earlier accessory are
        // dropped.
        _growthaccessoryData = AccessoryDataMgr.Instance.selectAccessoryData;
        _accessoryDatas.Clear();
        ClearSlotMaterialAcc();
    }

    /// <summary>
    /// Empties the material slots and redraws what depends on them.
    /// </summary>
    void ClearSlotMaterialAcc()
    {
        _accessoryDatas.Clear();
        for (int i = 0; null != AccessorySlotUis && i < AccessorySlotUis.Count; ++i)
        {
            if (null != AccessorySlotUis[i])
                AccessorySlotUis[i].Clear();
        }

        // The bar starts from the accessory as it is now, the top enhance level its limit.
        if (null != nextExpBar && null != _growthaccessoryData && null != _growthaccessoryData.AccessoryScript)
        {
            int min_exp, max_exp;
            // Only the min and max exp of the current exp's level are taken here; the bar's level
            // comes from the stored enchantLevel.
            Helper_Accessory.FIndAccLevel(_growthaccessoryData.AccessoryScript.Group, _growthaccessoryData.accExp, out min_exp, out max_exp);
            nextExpBar.SetLimit(GameDB.AccessoryMaxLv, 0, 0);
            nextExpBar.Init(_growthaccessoryData.enchantLevel, _growthaccessoryData.accExp, min_exp, max_exp);
        }
        // RefreshMaterial then reapplies the price, prediction and button for zero materials.
        RefreshMaterial();
    }

    void RefreshMaterial()
    {
        _materialCount = _accessoryDatas.Count;
        SetPrice(_materialCount);
        SetExpData();
        SetAbilityGroup();
        SetEnchantButton();

        if (null != nextLevelExpText)
            nextLevelExpText.SetParam(_nNextLevel.ToString());
    }

    /// <summary>
    /// Adds a material (taken again, it goes back); null takes the last one back. The accessory
    /// itself, worn ones and more than the slots hold are refused.
    /// </summary>
    void OnAddEnhanceMaterial(AccessoryData _material)
    {
        // Null removes the last material added, and a material already picked is removed wherever
        // it sits. Otherwise the material is added only if it is not the accessory itself, is not
        // worn and a slot is free; with 4 slots, a fifth pick is ignored.
        if (null == _material)
        {
            if (0 < _accessoryDatas.Count)
                _accessoryDatas.RemoveAt(_accessoryDatas.Count - 1);
        }
        else if (_accessoryDatas.Contains(_material))
        {
            _accessoryDatas.Remove(_material);
        }
        else if (_material != _growthaccessoryData && !_material.IsEquipped && _accessoryDatas.Count < AccessorySlotUis.Count)
        {
            _accessoryDatas.Add(_material);
        }

        // Slots are redrawn from the list in order, so removing a middle material shifts the later
        // ones left and clears the last filled slot.
        for (int i = 0; i < AccessorySlotUis.Count; ++i)
        {
            if (null == AccessorySlotUis[i])
                continue;
            if (i < _accessoryDatas.Count)
                AccessorySlotUis[i].Init(_accessoryDatas[i]);
            else
                AccessorySlotUis[i].Clear();
        }

        RefreshMaterial();

        // Passes the picked materials to the select list so it can check their cards.
        if (null != selectEnhanceList)
            selectEnhanceList.SetMaterial(_accessoryDatas);
    }

    /// <summary>
    /// An enhance needs materials, a level below the top and the gold of the price.
    /// </summary>
    bool IsGrowup()
    {
        // The gold check uses the price that SetPrice last computed.
        return null != _growthaccessoryData && 0 < _accessoryDatas.Count
            && _growthaccessoryData.enchantLevel < GameDB.AccessoryMaxLv
            && _nPirce <= CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
    }

    /// <summary>
    /// Sends the enhance; the screen is blinded until its result.
    /// </summary>
    void OnEventTryEnchant(bool _is_try)
    {
        // Passes a new list of the materials, so later edits to _accessoryDatas do not change it;
        // the blind shows only if the manager accepted the request.
        if (_is_try && AccessoryDataMgr.Instance.TryEnhanceAccessory(_growthaccessoryData, new List<AccessoryData>(_accessoryDatas)))
        {
            OnChangeBliendActive(true);
        }
    }

    /// <summary>
    /// The result's effect; the blind comes off with it.
    /// </summary>
    void OnChnageEnchantPlay()
    {
        OnChangeBliendActive(false);
        SuccessAnimatorPlay();
    }

    void OnDisable()
    {
        // Removes every handler OnAddActionEvent added.
        OnDeleteActionEvent();
    }
}
