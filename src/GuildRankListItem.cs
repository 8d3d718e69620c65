/*
 * Holds references to the UI widgets of one guild ranking row: mark, rank, arena grade and score,
 * guild name, description and master name.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;

public class GuildRankListItem : MonoBehaviour
{
    public GuildMark guildMark;
    public ArenaRankOrderUI rankUI;
    public LocalizeString arenaGradeText;
    public Text arenaScoreText;
    public ArenaGradeUI gradeUI;
    public Text guildNameText;
    public Text guildDescText;
    public Text guildMasterNameText;

    public void OnClickVisit()
    {

    }
}
