using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_LevelUpIcon : MonoBehaviour
{
    public GameObject newImage;

    void OnEnable()
    {
        // The marker is evaluated each time the icon is shown.
        SetActiveNewImage();
	}

    /// <summary>
    /// The new mark shows when the team has just reached the level of a level-up package reward.
    /// </summary>
    void SetActiveNewImage()
    {
        int level = AccountMgr.Instance.level;
        bool isNew = false;
        foreach (GDS_ClientDefine.GDS_ShopLevelUpPackage package in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopLevelUpPackageMgr>().DataList.Values)
        {
            if (package.ReqTeamLevel == level)
            {
                isNew = true;
                break;
            }
        }
        UIMgr.SetActive(newImage, isNew);
    }
}
