
/// <summary>
/// Pairs an enemy name with its damage preformatted with group separators under the current
/// culture; for example, 1234567 becomes "1,234,567".
/// </summary>
public struct GuildRaidInfo
{
    public string EnemyName;
    public string EnemyDamage;

    public GuildRaidInfo(string enemyName, int enemyDamage)
    {
        EnemyName = enemyName;
        EnemyDamage = enemyDamage.ToString("#,##0");
    }
}
