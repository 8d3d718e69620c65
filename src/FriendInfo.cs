/*
 * Base row for friend lists. Init stores the FriendData and fills the icon, level, nickname and
 * days since last login, each only when its widget is assigned. Subclasses read the stored
 * friendData in their button handlers. The nickname's preferred width drives an icon/text
 * alignment component, which is looked up lazily and cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInfo : MonoBehaviour 
{
    public UIAssetIcon actorIcon;
    public Text        levelText;
    public Text        nameText;
    public Text        accessDayText;
   

    /// <summary>
    /// Set by Init. Subclass button handlers read it, so a row must be initialised before its
    /// buttons are used.
    /// </summary>
    protected FriendData friendData;


    
    AlignUI_IconText _alignUIIconText;


    /// <summary>
    /// Shows the player of the row: profile hero, level, nickname and days since the last login.
    /// </summary>
    public virtual void Init(FriendData _friend_data)
    {
        friendData = _friend_data;

        if(null != actorIcon)
        {
            actorIcon.LoadActorIcon(friendData.heroID, false);
        }

        if(null != levelText)
        {
            levelText.text = string.Format("Lv.{0}", friendData.playerLevel);
        }

        if(null != nameText)
        {
            nameText.text = friendData.nickName;
            // Runs after the text is assigned, so preferredWidth measures the new nickname.
            SetAlignCenter(nameText.preferredWidth);
        }

        if(null != accessDayText)
        {
            // Whole days by integer division of seconds: 200000 seconds ago gives 2. A login time
            // later than GameTime.Time gives a negative value, which the next line shows as 0.
            long days = (GameTime.Time - friendData.lastLoginTime) / 86400;
            accessDayText.text = (0 < days ? days : 0).ToString();
        }
    }


    void SetAlignCenter(float _preferred_width)
    {
        if(null == _alignUIIconText)
        {
            // If the component is absent this stays null, and the lookup is tried again on the
            // next call.
            _alignUIIconText = GetComponent<AlignUI_IconText>();
        }

        if(null != _alignUIIconText)
        {
            //Horizontal_set_center
            _alignUIIconText.AlignIconText(_preferred_width);
        }
    }
}
