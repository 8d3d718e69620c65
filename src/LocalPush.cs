public struct LocalPush
{
    public enum PushStateType { Bar, Popup, All } // { | bar | popup | bar,popup | }

    public int pushId;
    public string title;
    public string message;
    public string ticker;
    public PushType PushType;       // 푸쉬타입
    public PushStateType Statetype; // 푸쉬 종류
    public string icon;             // 상태바 아이콘에 표시될 지정된 drawable 리소스 ID
    public string sound;            // 울릴 소리의 URI
    public string active;           // 푸쉬 클릭후 액션 blank | app | app;scheme://action?parameter1=param1 | market://details?id=packagename | browser;http://www.withhive.com
    public long after;              // 시간 millisecond

    /// <summary>
    /// GetPushMessage must return at least two entries: title and ticker come from [0], and the
    /// message from [1]. _time is stored as the delay in milliseconds.
    /// </summary>
    public LocalPush(long _time, PushStateType _Statetype, PushType _type = global::PushType.none, string _explorename = "", string _startTime = "", string _endTime = "", string _icon = "", string _sound = "", string _active = "app")
    {
        string[] findMessage = DefinePush.GetPushMessage(_type, _explorename, _startTime, _endTime);
        // The id depends only on the type, for example explore always gives 10004.
        int pushID = DefinePush.GetPushID(_type);

        this.pushId = pushID;
        this.title = findMessage[0];
        this.message = findMessage[1];
        this.ticker = findMessage[0];
        this.Statetype = _Statetype;
        this.icon = _icon;
        this.active = _active;
        this.after = _time;
        this.sound = _sound;
        this.PushType = _type;
    }
}
