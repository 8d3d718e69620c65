using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row in the level-up package list. The window passes it one entry through Init.
/// </summary>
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
}
