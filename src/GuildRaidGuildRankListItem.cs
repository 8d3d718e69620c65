/*
 * One row of the guild raid ranking: guild mark and name, rank, total damage as a short number
 * with a unit letter, a damage bar and a boss-stage badge.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;

public class GuildRaidGuildRankListItem : MonoBehaviour
{
    public ArenaRankOrderUI rankUI;
    public GuildMark guildImg;
    public Text guildName;
    public Image barImage;
    public Text dmgText;
    public Image stageImage;
    public SpriteList stageList;

    private int stringIndex;

    public void Init(int _index, DefGRaidGuildRankInfo _info) {
        if (null == _info) {
            return;
        }
        if (null != guildImg) {
            guildImg.Init(_info.markType, _info.markColor, _info.markbType);
        }
        if (null != guildName) {
            guildName.text = _info.guildName;
        }
        if (null != rankUI) {
            rankUI.SetRank(_index + 1);
        }
        if (null != dmgText) {
            dmgText.text = GetDmgString(_info.totalDamange);
        }
        if (null != barImage) {
            // The bar fills linearly up to 9,600,000 damage and stays full beyond it, so 4,800,000
            // fills half.
            float ratio = Mathf.Clamp(_info.totalDamange / 9600000f, 0f, 1f);
            barImage.fillAmount = ratio;
        }
        if (null != stageImage && null != stageList) {
            // Stage 0 or below hides the badge; stage 3 shows sprite index 2.
            UIMgr.SetActive(stageImage.gameObject, 0 < _info.bossStage);
            if (0 < _info.bossStage) {
                stageImage.sprite = stageList.GetSprite(_info.bossStage - 1);
            }
        }
    }

    /// <summary>
    /// NumberVal bumps the shared stringIndex, so it is reset first; C# evaluates the arguments
    /// left to right, so the letter is read after the counting.
    /// </summary>
    private string GetDmgString(long _dmg) {
        stringIndex = 0;
        return string.Format("{0}{1}", NumberVal(_dmg), StringVal(stringIndex));
    }

    /// <summary>
    /// Divides by 1000 while the quotient is over 10, truncating: 12,345,678 gives 12 after two
    /// steps (M), 25,000 gives 25 (K), and 10,999 stays whole because its quotient is exactly 10.
    /// </summary>
    private long NumberVal(long _dmg) {
        long calValue = _dmg / 1000;
        if (10 < calValue) {
            ++stringIndex;
            return NumberVal(calValue);
        }
        return _dmg;
    }

    private string StringVal(int _index) {
        switch (_index) {
            case 0:
                return string.Empty;
            case 1:
                return "K";
            case 2:
                return "M";
            case 3:
                return "G";
            case 4:
                return "T";
            case 5:
                return "P";
            case 6:
                return "E";
            default:
                break;
        }
        return string.Empty;
    }
}
