/*
 * Orders AccessoryData lists through four key-chain comparers, each placing nulls first and
 * ranking two nulls as equal. AccessoryDataComparer builds one shared instance on first access to
 * Instance, fills its table of comparers indexed by AccessoryDataType, and hands them out for
 * callers to pass to a sort. Each comparer walks its keys in turn and moves to the next key only
 * on a tie.
 */
using System;
using System.Collections.Generic;

// comparer item level.
public sealed class AccessoryComparer_Level : IComparer<AccessoryData> {
    /// <summary>
    /// Keys: enchantLevel high to low, then AccGrade high to low, then AccessorySerialID low to
    /// high, then AccessoryID high to low. Putting right before left in CompareTo gives the
    /// descending keys: enchant 5 against 3 yields a positive result, so the level-5 item sorts
    /// first.
    /// </summary>
    public int Compare(AccessoryData left, AccessoryData right) {
        // A null left against a non-null right returns -1, so nulls come first; two nulls drop
        // through to the final return 0.
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;
            
            int result = right.enchantLevel.CompareTo(left.enchantLevel);
            if (result == 0) {
                result = right.AccessoryScript.AccGrade.CompareTo(left.AccessoryScript.AccGrade);
                if (result == 0) {
                    result = left.AccessorySerialID.CompareTo(right.AccessorySerialID);
                    if (result == 0) {
                        return right.AccessoryID.CompareTo(left.AccessoryID);
                    } // end if
                } // end if
            } // end if

            return result;
        }
        return 0;
    }
}

public sealed class AccessoryComparer_Type : IComparer<AccessoryData> {
    public int Compare(AccessoryData left, AccessoryData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;
            
            // AccessoryType high to low, then AccGrade and AccSet low to high; there is no serial
            // or id key, so items equal on all three compare as equal.
            int result = right.AccessoryScript.AccessoryType.CompareTo(left.AccessoryScript.AccessoryType);
            if (result == 0) {
                result = left.AccessoryScript.AccGrade.CompareTo(right.AccessoryScript.AccGrade);
                if (result == 0) {
                    return left.AccessoryScript.AccSet.CompareTo(right.AccessoryScript.AccSet);
                } // end if
            } // end if
            
            return result;
        }
        return 0;
    }
}

// comparer exp.
public sealed class AccessoryComparer_Exp : IComparer<AccessoryData> {
    public int Compare(AccessoryData left, AccessoryData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;
            
            // accExp high to low, then grade and enchant high to low, then serial low to high,
            // then id high to low.
            int result = right.accExp.CompareTo(left.accExp);
            if (result == 0) {
                result = right.AccessoryScript.AccGrade.CompareTo(left.AccessoryScript.AccGrade);
                if (result == 0) 
                {
                    result = right.enchantLevel.CompareTo(left.enchantLevel);

                    if (result == 0) 
                    {
                        result = left.AccessorySerialID.CompareTo(right.AccessorySerialID);

                        if (result == 0) 
                        {
                            return right.AccessoryID.CompareTo(left.AccessoryID);
                        } // end if
                    } // end if
                } // end if
            } // end if

            return result;
        }
        return 0;
    }
}

// comparer time.
public sealed class AccessoryComparer_Time : IComparer<AccessoryData> 
{
    public int Compare(AccessoryData left, AccessoryData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;

            // Serial high to low first; further ties go grade high to low, enchant high to low,
            // accExp low to high, id high to low.
            int result = right.AccessorySerialID.CompareTo(left.AccessorySerialID);
            if (result == 0) 
            {
                result = right.AccessoryScript.AccGrade.CompareTo(left.AccessoryScript.AccGrade);

                if (result == 0) 
                {
                    result = right.enchantLevel.CompareTo(left.enchantLevel);
                    if (result == 0) 
                    {
                        result = left.accExp.CompareTo(right.accExp);
                        if (result == 0) {
                            return right.AccessoryID.CompareTo(left.AccessoryID);
                        } // end if
                    }
                } 
            } 
            return result;
        }
        return 0;
    }
}

public class AccessoryDataComparer {
    public enum AccessoryDataType {
        Normal      = 0,
        Level,
        Grade,
        Time,
        Exp,
        Type,
        End
    }

    /// <summary>
    /// One slot per enum value before End; the cast turns a type into its index here and in
    /// GetComparer.
    /// </summary>
    private IComparer<AccessoryData>[]      _comparerArray  = new IComparer<AccessoryData>[(int)AccessoryDataType.End];
    private static AccessoryDataComparer    _instance       = null;

    /// <summary>
    /// Created lazily on first read; Initialize runs on the new instance before it is returned, so
    /// callers never see an unfilled table.
    /// </summary>
    public static AccessoryDataComparer Instance {
        get {
            if (_instance == null) {
                _instance = new AccessoryDataComparer();
                _instance.Initialize();
            }
            return _instance;
        }
    }

    public AccessoryDataComparer() 
    {

    }

    private void Initialize() {
        // Normal and Level both map to the level comparer, so Normal and the fallback share that
        // order.
        _comparerArray[0] = new AccessoryComparer_Level();
        _comparerArray[1] = new AccessoryComparer_Level();
        _comparerArray[4] = new AccessoryComparer_Exp();
        _comparerArray[3] = new AccessoryComparer_Time();
        _comparerArray[5] = new AccessoryComparer_Type();
    }

    // get special comparer.
    public static IComparer<AccessoryData> GetType() {
        // Shorthand for the type-order comparer through the shared instance.
        return Instance.GetComparer(AccessoryDataType.Type);
    }

    // private method.
    private IComparer<AccessoryData> GetComparer(AccessoryDataType _item_type) {
        // Values at or past End fall back to the Normal entry.
        if ((int)_item_type < (int)AccessoryDataType.End)
            return _comparerArray[(int)_item_type];

        return _comparerArray[(int)AccessoryDataType.Normal];
    }
}
