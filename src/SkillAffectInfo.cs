/// <summary>
/// One active skill affect: its ids, remaining duration and icon paths.
/// </summary>
public struct SkillAffectInfo
{
    public uint serialID;
    public int affectID;

    public float remainDurationTime;

    public string iconPath;
    public string attackerIconPath;
}
