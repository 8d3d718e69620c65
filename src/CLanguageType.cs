/// <summary>
/// Maps a LanguageType to a short country or region code string. Eight languages have their own
/// code, with Chinese split into CNS and CNT, and any other value falls through the switch to "EN".
/// </summary>
public class CLanguageType
{
    public static string LanguageTypeToCountryCode( LanguageType type )
    {
        switch ( type )
        {
            case LanguageType.Korean:
                return "KR";
            
            case LanguageType.Japanese:
                return "JP";
            
            case LanguageType.ChineseSimplified:
                return "CNS";
                
            case LanguageType.ChineseTraditional:
                return "CNT";
            
            case LanguageType.French:
                return "FR";
            
            case LanguageType.German:
                return "DE";
            
            case LanguageType.Russian:
                return "RU";
                
            case LanguageType.Thai:
                return "TH";
        }

        return "EN";
    }
};
