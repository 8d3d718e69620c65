/*
 * Shows and hides the promotion panel, clearing the shared ingredient list on both open and close.
 * It tells listeners through the hero info mode event that Promote mode is on or off. OpenWindow
 * activates the object first, then clears the list and inits both parts. Enabling registers
 * CloseWindow as the back handler, and disabling removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActorPromotionWindow : MonoBehaviour
{
    public ActorPromotionWindow_Promotion promotionInfo;

    public ActorPromotionWindow_SelectList selectList;

    // Back closes the panel while it shows, as the growup panel's does.
    private void OnEnable()
    {
        GameMgr.PushEscapeFunc(CloseWindow);
    }

    private void OnDisable()
    {
        GameMgr.PopEscapeFunc(CloseWindow);
    }

    public void OpenWindow()
    {
        gameObject.SetActive(true);
        // Cleared before the parts init, so they start with no ingredients picked.
        ActorDataMgr.Instance.ClearIngredientList();

        if (null != promotionInfo)
        {
            promotionInfo.Init();
        }
        if (null != selectList)
        {
            selectList.Init();
        }

        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Promote, true);
    }

    public void CloseWindow()
    {
        // A second close, such as back after the panel is hidden, does nothing, so the mode-off
        // event is not sent twice.
        if (false == gameObject.activeSelf)
        {
            return;
        }

        ActorDataMgr.Instance.ClearIngredientList();
        gameObject.SetActive(false);
        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Promote, false);
    }

    private bool IsCloseSubWindowType(SubWindowType _type)
    {
        return (_type == SubWindowType.promote || 
                _type == SubWindowType.actorAwake || 
                _type == SubWindowType.awakeReset || 
                SubWindowType.promoteReward == _type);
    }
}
