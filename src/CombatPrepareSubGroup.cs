/// <summary>
/// Switches the combat-prepare sub panels: OpenFriendList hides the endless-tower and friend-list
/// objects, each only when assigned, and then turns the friend list on, so that only the friend
/// list is left showing.
/// </summary>
public class CombatPrepareSubGroup : UnityEngine.MonoBehaviour
{
    public CombatPrepareEndlessTowerType endlessTower;
    public CombatPrepareFriendList friendList;

    /// <summary>
    /// 친구 영웅 선택 목록만 보인다.
    /// </summary>
    public void OpenFriendList()
    {
        CloseSubGroup();
        UIMgr.SetActive(this.friendList, true);
    }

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
