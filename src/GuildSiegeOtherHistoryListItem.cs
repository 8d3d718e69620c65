/*
 * A member row in another guild's history: member info, kill count and a win or lose sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeOtherHistoryListItem : GuildMemberUI 
{
    public Image winImage;
    public Sprite winSprite;
    public Sprite loseSprite;
    public Text killCount;

    public void Init(GWarPlayerCL _member_data, int _result, int _kill_count)
    {
        Init(_member_data, false);
        if (null != killCount)
        {
            killCount.text = _kill_count.ToString();
        }
        if (null != winImage && null != winSprite && null != loseSprite)
        {
            // A result of 1 means a win; any other value shows the lose sprite.
            winImage.sprite = (1 == _result) ? winSprite : loseSprite;
        }
    }
}
