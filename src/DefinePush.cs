static public class DefinePush
{
    static public string PushStateType(LocalPush.PushStateType pushType)
    {
        switch (pushType)
        {
            // All maps to both styles joined by a comma. An unknown value yields an empty string.
            case LocalPush.PushStateType.Bar: return "bar";
            case LocalPush.PushStateType.All: return "bar,popup";
            case LocalPush.PushStateType.Popup: return "popup";
        }
        return string.Empty;
    }

    static public int GetPushID(PushType _push_type)
    {
        switch(_push_type)
        {
            // There is one fixed id per type, so a later local push of the same type reuses the
            // id. Unlisted types get 0.
            case PushType.singleStamina: return 10001;
            case PushType.pvpStamina: return 10002;
            case PushType.pvpevent: return 10003;
            case PushType.explore: return 10004;
            case PushType.ancientDugeonOpen: return 10005;
        }
        return 0;
    }

    /// <summary>
    /// Title and message of a push in the current language: keys "push_title_&lt;type&gt;" and
    /// "push_message_&lt;type&gt;", the message filled with the explore name, start and end time.
    /// </summary>
    static public string[] GetPushMessage(PushType _push_type, string _explore_name, string _start_time, string _end_time)
    {
        return new string[]
        {
            LocalizeMgr.GetLocalizeString("push_title_" + _push_type.ToString()),
            LocalizeMgr.GetLocalizeString("push_message_" + _push_type.ToString(), _explore_name, _start_time, _end_time),
        };
    }
}
