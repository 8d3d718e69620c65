/*
 * Sorts BattleActorData lists. Entries with actorID 0 count as empty. One comparer puts empty
 * entries first and orders the rest by level. The other puts empty entries last and orders the
 * rest by start slot. Each comparer is a lazily built shared instance.
 */
using System.Collections.Generic;

public sealed class BattleActorComparer_Level : IComparer<BattleActorData>
{
    private static BattleActorComparer_Level _instance = null;
    public static BattleActorComparer_Level Instance
    {
        get
        {
            if (_instance == null)
                _instance = new BattleActorComparer_Level();

            return _instance;
        }
    }

    public int Compare(BattleActorData left, BattleActorData right)
    {
        if (left.actorID == 0)
        {
            if (0 < right.actorID)
                return -1;
            else
                return 0;
        }
        else
        {
            if (right.actorID == 0)
                return 1;

            // The operands are swapped so higher levels sort first: levels 30 and 25 give
            // 25.CompareTo(30) < 0, which puts the level-30 actor ahead. Equal levels fall back to
            // ascending actorID.
            var result = right.actorLevel.CompareTo(left.actorLevel);
            if (result == 0)
                return left.actorID.CompareTo(right.actorID);

            return result;
        }
    }
}

public sealed class BattleActorComparer_StartSlotIndex : IComparer<BattleActorData>
{
    private static BattleActorComparer_StartSlotIndex _instance = null;
    public static BattleActorComparer_StartSlotIndex Instance
    {
        get
        {
            if (_instance == null)
                _instance = new BattleActorComparer_StartSlotIndex();

            return _instance;
        }
    }

    public int Compare(BattleActorData left, BattleActorData right)
    {
        if (left.actorID == 0)
        {
            if (0 < right.actorID)
                return 1;
            else
                return 0;
        }
        else
        {
            if (right.actorID == 0)
                return -1;

            // Occupied entries go by ascending startSlotIndex, so slot 0 comes before slot 4.
            return left.startSlotIndex.CompareTo(right.startSlotIndex);
        }
    }
}
