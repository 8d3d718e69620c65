/*
 * Holds one level-up package row and sorts rows by the enum value of alignType, breaking ties by
 * ascending id, so rows in the same state keep id order.
 */
using System.Collections.Generic;

public class LevelUpPackageData
{
    public int id;
    public int reqTeamLevel;
    public GDE_RewardType rewardType;
    public int rewardParam;
    public LevelUpPacakgeAlignType alignType;
}

public sealed class LevelUpPackageComparer : IComparer<LevelUpPackageData>
{
    public int Compare(LevelUpPackageData _left, LevelUpPackageData _right)
    {
        int result = _left.alignType.CompareTo(_right.alignType);
        if (result == 0)
        {
            result = _left.id.CompareTo(_right.id);
        }
        return result;
    }
}
