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
}
