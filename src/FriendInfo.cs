using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for every friend row; subclasses reuse the shared icon, level, name and last-access fields.
/// </summary>
public class FriendInfo : MonoBehaviour 
{
    public UIAssetIcon actorIcon;
    public Text        levelText;
    public Text        nameText;
    public Text        accessDayText;
   

    protected FriendData friendData;


    
    AlignUI_IconText _alignUIIconText;


    void SetAlignCenter(float _preferred_width)
    {
        if(null == _alignUIIconText)
        {
            // The lookup runs lazily and is repeated while the component is absent, so a missing
            // AlignUI_IconText is not cached as null.
            _alignUIIconText = GetComponent<AlignUI_IconText>();
        }

        if(null != _alignUIIconText)
        {
            //Horizontal_set_center
            _alignUIIconText.AlignIconText(_preferred_width);
        }
    }
}
