public class ChatConst
{
    /// <summary>
    /// Notice chat shows obtained objects only from this grade up, excluding items; 5 is legendary.
    /// </summary>
    public const int NOTICE_GET_OBJECT_MIN_GRADE = 5; // 알림채팅: 획득 오브젝트 출력 등급 제한, 아이템 제외. 5:전설
    /// <summary>
    /// Notice chat shows an enhanced rune only from this level up.
    /// </summary>
    public const int NOTICE_RUNE_ENCHANT_LEVEL = 15; // 알림채팅: 강화된 룬 표시 레벨 제한, 10단위 숫자.

    public const int CHAT_DATA_MAX_COUNT = 100; 
    public const int CHAT_REMOVE_COUNT = 10;

    /// <summary>
    /// Valid channel ids run from 1 to 999 inclusive, and the default of 101 lies inside that
    /// range.
    /// </summary>
    public const int MIN_CHANNEL_ID = 1;
    public const int MAX_CHANNEL_ID = 999;
    public const int CHAT_CHANNEL_DEFAULT = 101;

    public const string AUTO_TIP_LOCALE_KEY = "ui_chat_tip_";
}
