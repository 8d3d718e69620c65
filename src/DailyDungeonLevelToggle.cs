/*
 * One difficulty row of the daily dungeon list. Init stores the row's difficulty and sets its
 * title, level text, blind image and select image. Clicking the row hands that stored difficulty
 * to the daily battle handler.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class DailyDungeonLevelToggle : MonoBehaviour
{
    public Text textTitle;
    public Text textLevel;
    public GameObject blindImage;
    public GameObject selectImage;

    private DailyDungeonDiff _dailyDiff;

    public void Init(string _title, string _diff, bool _isBlind, bool _isSelect, DailyDungeonDiff _daily_diff)
    {
        this._dailyDiff = _daily_diff;
        this.SetText(_title, _diff);
        this.SetActiveBlindImage(_isBlind);
        this.SetActiveSelectImage(_isSelect);
    }

    void SetActiveBlindImage(bool _ative)
    {
        // True shows the blind image, false hides it.
        UIMgr.SetActive(this.blindImage, _ative);
    }

    void SetActiveSelectImage(bool _ative)
    {
        UIMgr.SetActive(this.selectImage, _ative);
    }

    void SetText(string _title, string _diff)
    {
        if (null != this.textTitle)
            this.textTitle.text = _title;

        if (null != this.textLevel)
            this.textLevel.text = _diff;
    }

    /// <summary>
    /// 열린 난이도를 누르면 일일 던전의 난이도가 된다.
    /// </summary>
    public void OnClickToggle()
    {
        // While the blind image is active, the click is ignored. A row with no blind image
        // assigned always passes the click on.
        if (null != this.blindImage && this.blindImage.activeSelf)
            return;

        BattleHandle_Daily handle = (BattleHandle_Daily)BattleHandle.GetBattleHandler(GDE_MapType.Daily);
        // Both the current difficulty and the handler's last difficulty receive the row's value.
        handle.dailyDungeonDiff = this._dailyDiff;
        handle.SetLastDungeonDiff(this._dailyDiff);
    }
}
