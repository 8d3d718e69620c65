using UnityEngine;
using UnityEngine.UI;

using System;

public class ShopPackageRewardItem : MonoBehaviour
{
    public GameObject itemReward;
    public GameObject actorReward;
    public GameObject boostReward;

    public LocalizeString descStr;

    public UIAssetIcon ItemIcon;
    public ActorSlotUI actorIcon;
    public UIAssetIcon boostIcon;
    public UIAssetIcon itemImage;

    public GameObject actorFragmentObj;         // 동료 조각
    public GameObject actorSummonFragmentObj;   // 소환사 조각
    public GameObject actorBorderObj;

    public GameObject runeBGObject = null;
    public Image runeBG = null;
    public Image rune = null;

    public SpriteList rewardSpriteList = null;

    public void Init(GDS_ClientDefine.GDS_ShopPackage _script)
    {
        Init(_script.GoodsType, _script.GoodsID, _script.GoodsCount);
    }

    /// <summary>
    /// A reward package row shows its own icon and count; a rune reward gets the rune background.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_RewardPackage _script)
    {
        Clear();

        ItemIcon.LoadImage(_script.IconPath);
        descStr.SetLocaleKey(_script.InName, Helper_Account.ConvertGoodsNumber(_script.RewardCount));

        if (null != runeBGObject)
        {
            UIMgr.SetActive(runeBGObject, Helper_Rune.IsRewardRune(_script.RewardType));
        }
    }

    /// <summary>
    /// Chooses which of the reward layouts to show for one shop goods entry and fills its icon and
    /// count text.
    /// </summary>
    public void Init( GDE_ShopGoodsType _goodsType, int _goodsID, int _goodsCount)
    {
        // goodstype이 item인데 itemtype이 룬 보석일 경우는 item으로 하지만 돌 이미지로 그려준다.
        GDS_ClientDefine.GDS_Item itemScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(_goodsID);
        GDE_ItemType itemtype = (null != itemScript) ? itemScript.ItemType : GDE_ItemType.None;
        if (GDE_ShopGoodsType.Item == _goodsType && GDE_ItemType.RuneJewel == itemtype)
        {
            itemReward.SetActive(false);
            actorReward.SetActive(false);
            boostReward.SetActive(true);                 
            
            rune.sprite = rewardSpriteList.FindSpriteByName(itemScript.IconPath);
            runeBG.sprite = rewardSpriteList.FindSpriteByName("common_Rune_BG");
        }
        else
        {
            itemReward.SetActive(_goodsType != GDE_ShopGoodsType.Actor);
            actorReward.SetActive(_goodsType == GDE_ShopGoodsType.Actor);
            boostReward.SetActive(false);

            descStr.SetParam(Helper_Account.ConvertGoodsNumber(_goodsCount));

            if (_goodsType == GDE_ShopGoodsType.Actor)
            {
                GDS_ClientDefine.GDS_Actor actorScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_goodsID);
                if (null != actorScript)
                {
                    actorIcon.Init(actorScript, 1, 1);
                }
            }
            else
            {
                ItemIcon.iconType = UIAssetIcon.IconType.Item;
                ItemIcon.LoadImage(null != itemScript ? itemScript.IconPath : null);
                // Uses the item type looked up from _goodsID.
                ActiveFragmentObject(itemtype);
            }
        }
    }

    /// <summary>
    /// 조각류 강조 색상 처리
    /// </summary>
    private void ActiveFragmentObject(GDE_ItemType _itemType)
    {
        // All three highlight objects are required. If any is missing, none of them is changed.
        if (null == actorFragmentObj || null == actorSummonFragmentObj || null == actorBorderObj) { return; }

        bool isActorFragment = _itemType.Equals(GDE_ItemType.ActorFragment);
        bool isSummonFragment = _itemType.Equals(GDE_ItemType.ActorSummonFragment);

        UIMgr.SetActive(actorBorderObj, isActorFragment);
        UIMgr.SetActive(actorFragmentObj, isActorFragment);
        UIMgr.SetActive(actorSummonFragmentObj, isSummonFragment);
    }

    /// <summary>
    /// 마지막 자식으로 들어갈 때 사이즈 값이 달라서 오류가 발생한다. 그래서 리셋해준다.
    /// </summary>
    public void Clear()
    {
        // Puts the item back to the plain item layout and the Shop icon type that Init expects to
        // start from.
        ItemIcon.iconType = UIAssetIcon.IconType.Shop;
        itemReward.SetActive(true);
        actorReward.SetActive(false);
        boostReward.SetActive(false);
        if (null != itemImage)
            itemImage.gameObject.SetActive(false);
        if (null != runeBGObject)
        {
            UIMgr.SetActive(ItemIcon.gameObject, true);
            UIMgr.SetActive(runeBGObject, false);
        }
    }
}
