/*
 * Holds the button groups shown at the end of each kind of battle. Close hides all of them plus
 * the hero button, and leaves the adventure button component's own state unchanged.
 */
using UnityEngine;

public class RewardButtonGroup : MonoBehaviour
{
    public AdventureRewardButton adventrueBtnUI;
    public GameObject heroButton;
    public GameObject adventureBtnGroup;
    public GameObject dailyBtnGroup;
    public GameObject specialBtnGroup;
    public GameObject loseBtnGroup;
    public GameObject guildSiegeBtnGroup;
    public GameObject endlessTowerBtnGroup;

    private void Close()
    {
        UIMgr.SetActive(adventureBtnGroup, false);
        UIMgr.SetActive(specialBtnGroup, false);
        UIMgr.SetActive(dailyBtnGroup, false);
        UIMgr.SetActive(loseBtnGroup, false);
        UIMgr.SetActive(heroButton, false);
        UIMgr.SetActive(guildSiegeBtnGroup, false);
        UIMgr.SetActive(endlessTowerBtnGroup, false);
    }
}
