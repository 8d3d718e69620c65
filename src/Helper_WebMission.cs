/// <summary>
/// Returns the web API name for a mission kind, or an empty string when the kind has none.
/// </summary>
public class Helper_WebMission
{
    public static string GetEventWebApi(WebMissionKind webmissionkind)
    {
        switch (webmissionkind)
        {
            case WebMissionKind.JmearuEvent:
                return "webmission_12";
        }
        return string.Empty;
    }
}
