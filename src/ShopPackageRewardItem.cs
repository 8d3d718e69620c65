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

    /// <summary>
    /// Chooses which of the three reward layouts to show for one shop goods entry and fills its
    /// icon and count text.
    /// </summary>
    public void Init( GDE_ShopGoodsType _goodsType, int _goodsID, int _goodsCount)
    {
        // goodstype이 item인데 itemtype이 Rune일 경우는 item으로 하지만 돌 이미지로 그려준다.
        var itemtype = DataStorage.Item.GetItemType(_goodsID);
        // This branch never replaces {COUNT} or calls StringInit. descStr only gets UpdateWidget.
        if (GDE_ShopGoodsType.item == _goodsType && GDE_ItemType.Rune == itemtype)
        {
            itemReward.SetActive(false);
            actorReward.SetActive(false);
            boostReward.SetActive(true);                 
            
            rune.sprite = rewardSpriteList.FindSpriteByName(DataStorage.Item.GetItemImageName(_goodsID));
            runeBG.sprite = rewardSpriteList.FindSpriteByName("common_Rune_BG");
        }
        else
        {
            // The shard icon type set here is reset only by Clear. A reused item must be cleared
            // before it shows a non-shard reward.
            if (_goodsType == GDE_ShopGoodsType.shard)
                ItemIcon.iconType = UIAssetIcon.IconType.Shop_Shard;

            // This is a first pass at visibility. The switch below sets it again, and for jewel it
            // shows the boost layout even though no slot was enabled here.
            itemReward.SetActive(_goodsType == GDE_ShopGoodsType.item);
            actorReward.SetActive(_goodsType == GDE_ShopGoodsType.actor);
            boostReward.SetActive(_goodsType == GDE_ShopGoodsType.boost);

            switch (_goodsType)
            {
                // A jewel gets the boost layout with no count replacement.
                case GDE_ShopGoodsType.jewel: // obsolete
                    boostReward.SetActive(true);
                    actorReward.SetActive(false);
                    boostIcon.UpdateBySpriteResource();
                    break;

                case GDE_ShopGoodsType.item:
                    itemReward.SetActive(true);
                    actorReward.SetActive(false);
                    boostReward.SetActive(false);

                    descStr.Replace("{COUNT}", StringUtils.FormatThousands(_goodsCount));

                    ItemIcon.UpdateIcon(_goodsID);
                    // Uses the item type looked up from _goodsID, including for shards.
                    ActiveFragmentObject(itemtype);
                    break;

                case GDE_ShopGoodsType.shard:
                    itemReward.SetActive(true);
                    actorReward.SetActive(false);
                    boostReward.SetActive(false);

                    descStr.Replace("{COUNT}", StringUtils.FormatThousands(_goodsCount));

                    ItemIcon.UpdateShopShard(_goodsID);
                    ActiveFragmentObject(itemtype);
                    break;

                case GDE_ShopGoodsType.actor:
                    itemReward.SetActive(false);
                    actorReward.SetActive(true);
                    boostReward.SetActive(false);

                    descStr.Replace("{COUNT}", StringUtils.FormatThousands(_goodsCount));

                    int spriteIndex = DataStorage.ActorInfo.GetShopImage(_goodsID);
                    actorIcon.UpdateSpriteByActorSpriteInfoIndex(spriteIndex);
                    break;

                case GDE_ShopGoodsType.boost:
                    itemReward.SetActive(false);
                    actorReward.SetActive(false);
                    boostReward.SetActive(true);

                    descStr.Replace("{COUNT}", StringUtils.FormatThousands(_goodsCount));

                    boostIcon.UpdateBySpriteResource();
                    break;
            }

            // Runs after every non-rune branch, once {COUNT} has been replaced.
            descStr.StringInit();
        }

        descStr.UpdateWidget();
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
