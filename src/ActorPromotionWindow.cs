using UnityEngine;
using UnityEngine.UI;

public class ActorPromotionWindow : MonoBehaviour
{
    public ActorPromotionWindow_Promotion promotionInfo;

    public ActorPromotionWindow_SelectList selectList;


    /// <summary>
    /// Activated before Init, so both child panels set up on an active hierarchy.
    /// </summary>
    public void OpenWindow()
    {
        gameObject.SetActive(true);

        if (null != promotionInfo)
        {
            promotionInfo.Init();
        }
        if (null != selectList)
        {
            selectList.Init();
        }
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);

    }

    /// <summary>
    /// These sub-window types count as belonging to the promotion window when a sub-window closes.
    /// </summary>
    private bool IsCloseSubWindowType(SubWindowType _type)
    {
        return (_type == SubWindowType.promote || 
                _type == SubWindowType.actorAwake || 
                _type == SubWindowType.awakeReset || 
                SubWindowType.promoteReward == _type);
    }
}
