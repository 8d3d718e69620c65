/*
 * Shows rewards in slots: RewardItemSlot picks an image for a reward type and writes its count,
 * and RewardItemSlotGroup fills slots by index and can clear and hide all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 보상 아이템 슬롯
/// </summary>
public class RewardItemSlot : MonoBehaviour
{
    public UIAssetIcon item_image;
    public Text _textGetValue;
    public SpriteList priceListPrefab;

    public void SetItem(string item_icon_path)
    {
        // A null or empty path leaves the image as it was.
        if (string.IsNullOrEmpty(item_icon_path))
        {
            return;
        }

        item_image.enabled = true;
        item_image.IsLoadImage(item_icon_path);
    }

    public void SetItem(GDE_PriceType _type)
    {
        switch (_type)
        {
            // Each currency takes a fixed index into priceListPrefab's sprites; price types other
            // than these three leave the image unchanged.
            case GDE_PriceType.Gold:
                {
                    item_image.enabled = true;
                    item_image.GetComponent<Image>().sprite = priceListPrefab.GetSprite(1);
                }
                break;
            case GDE_PriceType.Gem:
                {
                    item_image.enabled = true;
                    item_image.GetComponent<Image>().sprite = priceListPrefab.GetSprite(2);
                }
                break;
            case GDE_PriceType.RuneDust:
                {
                    item_image.enabled = true;
                    item_image.GetComponent<Image>().sprite = priceListPrefab.GetSprite(7);
                }
                break;
        }
    }

    /// <summary>
    /// Gold, gem and rune dust show their price image, an item its icon; the count goes on the text.
    /// </summary>
    public void SetRewardInfo(GDE_RewardType _reward_type, int _reward_value, int _reward_count)
    {
        switch (_reward_type)
        {
            case GDE_RewardType.Gold:       SetItem(GDE_PriceType.Gold);        break;
            case GDE_RewardType.Gem:        SetItem(GDE_PriceType.Gem);         break;
            case GDE_RewardType.RuneDust:   SetItem(GDE_PriceType.RuneDust);    break;
            case GDE_RewardType.Item:
                {
                    // The reward value is the item id looked up in the data sheet; an unknown id
                    // leaves the image unchanged while the count is still written.
                    GDS_ClientDefine.GDS_Item item_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(_reward_value);
                    if (null != item_script)
                    {
                        SetItem(item_script.IconPath);
                    }
                }
                break;
        }

        // The count is written for every reward type, including types with no image case.
        if (null != _textGetValue)
        {
            _textGetValue.text = Helper_Account.ConvertGoodsNumber(_reward_count);
        }
    }

    public void Clear()
    {
        // Unloads the icon and empties the count but leaves the slot active; the group hides it.
        if (null != item_image)
        {
            item_image.UnloadImage();
        }

        if (null != _textGetValue)
        {
            _textGetValue.text = string.Empty;
        }
    }
}

/// <summary>
/// 보상 아이템 슬롯 묶음
/// </summary>
public class RewardItemSlotGroup : MonoBehaviour
{
    public List<RewardItemSlot> RewardItemSlots;

    public void SetRewarditem(GDE_RewardType rewardType, int slotindex, int RewardValue, int RewardCount)
    {
        // An index outside the list is ignored, and the slots stay as they were.
        if (slotindex >= 0 && slotindex < RewardItemSlots.Count)
        {
            // The slot is activated before it is filled; slots left over from an earlier reward
            // are hidden only by ClearReward.
            RewardItemSlots[slotindex].gameObject.SetActive(true);
            RewardItemSlots[slotindex].SetRewardInfo(rewardType, RewardValue, RewardCount);
        }
    }

    public void ClearReward()
    {
        for (int i = 0; i < RewardItemSlots.Count; ++i)
        {
            RewardItemSlots[i].Clear();
            RewardItemSlots[i].gameObject.SetActive(false);
        }
    }
}
