/*
 * One row of the server list. It shows a server name, keeps it as curServerName for the list to
 * compare, and turns a check mark and a "new" marker on or off. Every UI reference is optional,
 * and a missing one is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerSelectListItem : MonoBehaviour
{
    public UnityEngine.UI.Text ServerNameText;
    public TouchSlotUI TouchSlot;

    public GameObject CheckObject;
    public GameObject NewObject;

    string _curServerName = string.Empty;
    public string curServerName
    {
        get { return _curServerName; }
        private set
        {
            if (_curServerName != value)
            {
                _curServerName = value;
            }
            
        }
    }

    public void SetServerData(string _server_name)
    {
        if (ServerNameText != null)
        {
            ServerNameText.text = _server_name;
        }
        // This writes the backing field directly, so curServerName returns the new name at once.
        // Setting data also hides any "new" marker.
        _curServerName = _server_name;
        SetNewObject(false);
    }

    public void ClearData()
    {
        if (ServerNameText != null)
            ServerNameText.text = string.Empty;

        _curServerName = string.Empty;
        SetNewObject(false);
    }

    public void SetCheck(bool _check)
    {
        if (null != CheckObject)
            CheckObject.SetActive(_check);
    }

    public void SetNewObject(bool _new)
    {
        if (null != NewObject)
            NewObject.SetActive(_new);
    }
}
