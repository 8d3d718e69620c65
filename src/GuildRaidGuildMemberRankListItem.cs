/*
 * Rank row for one guild member in a raid. Init fills the 1-based rank, portrait, level with
 * nickname, grade icon and abbreviated total damage. A null info leaves the row untouched. Damage
 * is divided by 1000 while the quotient stays above 10, and each division advances the suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRaidGuildMemberRankListItem : MonoBehaviour
{
    public ArenaRankOrderUI rankUI;
    public UIAssetIcon actorImg;
    public Text actorLvName;
    public Image memberGradeImage;
    public Image barImage;
    public Text dmgText;
    /// <summary>
    /// Suffix step. GetDmgString resets it and NumberVal counts it up. Arguments are evaluated left
    /// to right, so StringVal reads it only after NumberVal finishes.
    /// </summary>
    private int stringIndex = 0;

    public SpriteList memberGradeList;

    /// <summary>
    /// One member's rank, portrait, level and name, grade and damage.
    /// </summary>
    public void Init(int _index, ProtoDefine.GameProtocol.DefGRaidMemberRankInfo _info)
    {
        if (null == _info)
        {
            return;
        }

        if (null != rankUI)
        {
            // The index is zero-based, so row 0 shows rank 1.
            rankUI.SetRank(_index + 1);
        }

        if (null != actorImg)
        {
            actorImg.LoadActorIcon(_info.heroId, false);
        }

        if (null != actorLvName)
        {
            actorLvName.text = string.Format("Lv.{0} {1}", _info.level, _info.nickname);
        }

        SetMemberGrade(_info.guildGrade);

        if (null != dmgText)
        {
            dmgText.text = GetDmgString(_info.totalDamage);
        }
    }

    private void SetMemberGrade(int _member_grade)
    {
        if (null != memberGradeImage && null != memberGradeList)
        {
            // 3 : None
            // 2 : Member
            // 1 : AssistantLeader
            // 0 : Leader
            bool isAcitve = (3 != _member_grade);
            // Grade 3 hides the icon. Any other value picks the sprite at that index.
            UIMgr.SetActive(memberGradeImage.gameObject, isAcitve);

            if(true == isAcitve)
            {
                memberGradeImage.sprite = memberGradeList.GetSprite(_member_grade);
            }
        }
    }

    private string GetDmgString(long _dmg)
    {
        stringIndex = 0;
        return string.Format("{0}{1}", NumberVal(_dmg), StringVal(stringIndex));
    }

    private long NumberVal(long _dmg)
    {
        // 25,000,000: tmp 25,000 > 10 gives step 1, then 25,000 gives step 2, then 25 gives tmp 0
        // and returns 25, shown as "25M". 10,999 gives tmp 10, which is not above 10, so it prints
        // in full.
        long tmp = (_dmg / 1000);

        if (tmp > 10)
        {
            stringIndex++;
            return NumberVal(tmp);
        }

        return _dmg;
    }

    private string StringVal(int _index)
    {
        switch(_index)
        {
            case 0: return string.Empty;
            case 1: return "K";
            case 2: return "M";
            case 3: return "G";
            case 4: return "T";
            case 5: return "P";
            case 6: return "E";
            // Step counts above 6 get no suffix.
            default:return string.Empty;
        }
    }
}
