public class CombatPrepareSubGroup : UnityEngine.MonoBehaviour
{
    public CombatPrepareEndlessTowerType endlessTower;
    public CombatPrepareFriendList friendList;

    /// <summary>
    /// Both panels are hidden independently, so an unassigned reference skips only that panel.
    /// </summary>
    void CloseSubGroup()
    {
        if(null != this.endlessTower)
        {
            UIMgr.SetActive(this.endlessTower.gameObject, false);
        }

        if(null != this.friendList)
        {
            UIMgr.SetActive(this.friendList.gameObject, false);
        }
    }
}
