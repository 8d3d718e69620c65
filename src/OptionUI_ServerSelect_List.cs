/*
 * Shows the auth server names as a scrolling list and lets the player pick one by touch, marking
 * the pick with a check. Awake gives the scroll content its per-row callback. Each enable reloads
 * the names and the current server name from GameServer, then asks the scroll content to rebuild
 * with that many rows. The callback fills a row from _server_name_array by index and checks it
 * when its name equals _select_serve_name. A touch on a slot that carries a ServerSelectListItem
 * replaces _select_serve_name and rebuilds the list, so only the touched row stays checked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class OptionUI_ServerSelect_List : MonoBehaviour
{
    public ScrollContent_ServerSelectListItem ServerSelectListScrollContent;    //서버 선택 리스트 스크롤뷰
    public List<ServerSelectListItem> ServerSelectList;

    /// <summary>
    /// InitServerList fills this on every enable. OnScrollUpdateServerSelectListItem and
    /// OnTouchSlot read its length and entries.
    /// </summary>
    string[] _server_name_array;
    List<string> _server_name_list = new List<string>();

    string _server_name = string.Empty;
    /// <summary>
    /// Name of the checked row. It is GameServer's current name on enable, then the name of the
    /// last touched row, compared by exact string equality.
    /// </summary>
    string _select_serve_name = string.Empty;
    void SetServerSelectList(string[] _server_array)
    {
        if (ServerSelectList != null && ServerSelectList.Count > 0)
        {
            bool CBT3 = false;
            int  Server_Array_Count = _server_array.Length;
            for(int index = 0, goal = ServerSelectList.Count ; index < goal; index++)
            {
                if (Server_Array_Count > index)
                {
                    CBT3 = _server_array[index].Contains("BT3");
                   
                    if (CBT3)
                    {
                        ServerSelectList[index].gameObject.SetActive(true);
                        ServerSelectList[index].SetServerData(_server_array[index]);
                        ServerSelectList[index].SetCheck(_select_serve_name == _server_array[index] ? true : false);
                    }
                    else
                    {
                        ServerSelectList[index].gameObject.SetActive(false);
                    }
                }
                else
                {
                    ServerSelectList[index].gameObject.SetActive(false);
                }
            }
        }
    }
    
    void HideServerList()
    {
        if (ServerSelectList != null && ServerSelectList.Count > 0)
        {
            for (int index = 0, goal = ServerSelectList.Count; index < goal; index++)
            {
                ServerSelectList[index].gameObject.SetActive(false);
            }
        }
    }

    void Awake()
    {
        if (null != ServerSelectListScrollContent)
        {
            // The scroll content asks for each row it needs filled through this callback.
            // Assigning it replaces any earlier handler rather than adding one.
            ServerSelectListScrollContent.eventItemUpdate = OnScrollUpdateServerSelectListItem;
        }
    }

    void OnEnable()
    {
        // TouchSlotUI.eventClick is static, so this handler hears every slot click. OnDisable
        // removes it so a hidden list stops reacting.
        TouchSlotUI.eventClick += OnTouchSlot;
        InitServerList();
     
    }

    void OnDisable()
    {
        TouchSlotUI.eventClick -= OnTouchSlot;
    }

    /// <summary>
    /// Lists the server names the start-up received, with the current server checked.
    /// </summary>
    void InitServerList()
    {
        _server_name_array = GameServer.GetAuthServerNameList();
        _select_serve_name = GameServer.curGameServerName;

        if (null != ServerSelectListScrollContent)
        {
            // The row count equals the name count, so an empty name array gives zero rows.
            ServerSelectListScrollContent.TryListUpdate(_server_name_array.Length);
        }
    }

    void OnScrollUpdateServerSelectListItem(int _item_index, ServerSelectListItem _instance)
    {
        // An index outside the name array leaves the row as it was.
        if (_server_name_array.Length > _item_index && _item_index >= 0)
        {
            string name = _server_name_array[_item_index];
            _instance.SetServerData(name);
            // The row is checked against the name just stored on it. With names {"A","B"} and "B"
            // selected, only row 1 is checked.
            _instance.SetCheck(_instance.curServerName == _select_serve_name ? true : false);
        }
    }

    void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Slots without a ServerSelectListItem are ignored.
        ServerSelectListItem selectUI = _slot_ui.GetComponent<ServerSelectListItem>();
        if (selectUI != null)
        {
            _select_serve_name = selectUI.curServerName;
            if (_server_name_array.Length > 0 && null != ServerSelectListScrollContent)
            {
                // Rebuilding re-runs the row callback so the check moves to the touched server.
                // Only the local selection changes; GameServer is not touched here.
                ServerSelectListScrollContent.TryListUpdate(_server_name_array.Length);
            }
        }
    }
}
