public static class GDSEtcEnumConfig
{
    /// <summary>
    /// Where a leader skill works: everywhere, for one element, or in one kind of content.
    /// </summary>
    public enum LeaderSkillArea
    {
        All,
        Fire,
        Water,
        Earth,
        Dungeon,
        ArenaTeam,
        RaidBoss,
    }
}
