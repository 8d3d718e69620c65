/*
 * Fills one row of the level-up package list from a GDS_ShopLevelUpPackage and sends its reward
 * claim. Init caches the package ID and whether the reward can be claimed now. OnClickReward looks
 * the package up again by that ID and claims through GameEventMgr with the shop ID and the
 * required team level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelupPackageItem : MonoBehaviour
{
    public Image rewardImage;
    public Image rewardImage_item;
    public Text rewardValueText;
    public Text rewardItemText;
    public LocalizeString requireStr;
    public Button rewardButton;
    public LocalizeString rewardButtonStr;
    public GameObject rewardButtonEffect;
    public Button processButton;

    private int _id;
    private bool _isActive;

    /// <summary>
    /// One team level's reward: ready ones can be taken, taken ones say so, the others show the
    /// level they wait for.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_ShopLevelUpPackage _script)
    {
        _id = _script.ID;

        // Item rewards show the item image and the localized item name with an empty count text;
        // any other reward type shows the plain image and the Reward value formatted as a goods
        // number.
        bool isItem = GDE_RewardType.Item == _script.RewardType;
        if (null != rewardImage)
            UIMgr.SetActive(rewardImage.gameObject, !isItem);
        if (null != rewardImage_item)
            UIMgr.SetActive(rewardImage_item.gameObject, isItem);
        if (null != rewardValueText)
            rewardValueText.text = isItem ? string.Empty : Helper_Account.ConvertGoodsNumber(_script.Reward);
        if (null != rewardItemText)
        {
            GDS_ClientDefine.GDS_Item itemScript = isItem ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(_script.Reward) : null;
            rewardItemText.text = (null != itemScript) ? LocalizeMgr.GetLocalizeString(itemScript.InName) : string.Empty;
        }

        if (null != requireStr)
            requireStr.SetLocaleKey("ui_team_level", _script.ReqTeamLevel.ToString());

        // State None shows only the progress button; Reward shows an enabled claim button with its
        // effect; any other state shows a disabled button labeled as received.
        LevelUpPacakgeAlignType state = GameEventMgr.Instance.GetLevelupPackageState(_script);
        _isActive = LevelUpPacakgeAlignType.Reward == state;

        if (null != rewardButton)
        {
            UIMgr.SetActive(rewardButton.gameObject, LevelUpPacakgeAlignType.None != state);
            rewardButton.interactable = _isActive;
        }
        if (null != rewardButtonStr)
            rewardButtonStr.SetLocaleKey(_isActive ? "ui_levelup_package_reward" : "ui_levelup_package_received");
        UIMgr.SetActive(rewardButtonEffect, _isActive);
        if (null != processButton)
            UIMgr.SetActive(processButton.gameObject, LevelUpPacakgeAlignType.None == state);
    }

    public void OnClickReward()
    {
        GDS_ClientDefine.GDS_ShopLevelUpPackage script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ShopLevelUpPackage>(_id);
        GDS_ClientDefine.GDS_Shop shop = GameEventMgr.GetLevelupPackageShop();
        if (_isActive && null != script && null != shop)
        {
            // Cleared before the request so further clicks do nothing until Init runs again and
            // reads a fresh state.
            _isActive = false;
            GameEventMgr.Instance.TryLevelupPackageReward(shop.ID, script.ReqTeamLevel);
        }
    }
}
