/// <summary>
/// Hands out shared IComparer&lt;RuneData&gt; instances for sorting runes, one per RuneDataType,
/// created on the first access of Instance and reused afterwards. Each comparer below puts null
/// runes first and two nulls compare as equal. Runes are then ordered by a chain of keys read from
/// the rune and its script. The Level, Exp and Time comparers end on serial or rune id, so distinct
/// runes rarely tie. Those three mostly sort higher values first, while the Type comparer sorts
/// every key in ascending order.
/// </summary>
public class RuneDataComparer
{
    #region Singleton
    private static RuneDataComparer _instance = null;
    public static RuneDataComparer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RuneDataComparer();
                _instance.Initialize();
            }
            return _instance;
        }
    }
    #endregion//Singleton

    public enum RuneDataType
    {
        Normal = 0,
        Level,
        Grade,
        Time,
        Exp,
        Type,
        End,
    };

    /// <summary>
    /// Indexed by the enum's int value, with End giving the length, so every named type has a slot.
    /// </summary>
    private System.Collections.Generic.IComparer<RuneData>[] _comparerArray = new System.Collections.Generic.IComparer<RuneData>[(int)RuneDataType.End];

    private void Initialize()
    {
        // Normal and Level get separate instances of the same enchant-level ordering.
        _comparerArray[(int)RuneDataType.Normal] = new RuneComparer_Level();
        _comparerArray[(int)RuneDataType.Level]  = new RuneComparer_Level();
        _comparerArray[(int)RuneDataType.Exp]    = new RuneComparer_Exp();
        _comparerArray[(int)RuneDataType.Time]  = new RuneComparer_Time();
        _comparerArray[(int)RuneDataType.Type] = new RuneComparer_Type();
    }

    /// <summary>
    /// Static shortcut to the Type comparer; touching Instance builds the table first if needed.
    /// </summary>
    public static System.Collections.Generic.IComparer<RuneData> GetType()
    {
        return Instance.GetComparer(RuneDataType.Type);
    }

    private System.Collections.Generic.IComparer<RuneData> GetComparer(RuneDataType _item_type)
    {
        // A type at or past End falls back to the Normal comparer.
        if (_item_type < RuneDataType.End)
        {
            return _comparerArray[(int)_item_type];
        }

        return _comparerArray[(int)RuneDataType.Normal];
    }
}

public sealed class RuneComparer_Level : System.Collections.Generic.IComparer<RuneData>
{
    public int Compare(RuneData left, RuneData right)
    {
        if (left == null)
        {
            if (right != null)
            {
                return -1;
            }
        }
        else
        {
            if (right == null)
            {
                return 1;
            }
            else
            {
                // Higher enchant level comes first: levels 10 and 7 give a negative result, so the
                // level 10 rune sorts ahead. Ties go to the higher grade, then the lower serial,
                // then the higher rune id.
                int iResult = right.enchantLevel.CompareTo(left.enchantLevel);
                if (iResult == 0)
                {
                    iResult = right.runeScript.RuneGrade.CompareTo(left.runeScript.RuneGrade);
                    if (iResult == 0)
                    {
                        iResult = left.runeSerialID.CompareTo(right.runeSerialID);
                        if (iResult == 0)
                        {
                            return right.runeID.CompareTo(left.runeID);
                        }
                    }
                }
                return iResult;
            }
        }
        return 0;
    }
}

public sealed class RuneComparer_Type : System.Collections.Generic.IComparer<RuneData>
{
    public int Compare(RuneData left, RuneData right)
    {
        if (left == null)
        {
            if (right != null)
            {
                return -1;
            }
        }
        else
        {
            if (right == null)
            {
                return 1;
            }
            else
            {
                // Every key is ascending: rune type, then grade, then base quality from the
                // script. Runes equal on all three compare as 0.
                int iResult = left.runeScript.RuneType.CompareTo(right.runeScript.RuneType);
                if (iResult == 0)
                {
                    iResult = left.runeScript.RuneGrade.CompareTo(right.runeScript.RuneGrade);
                    if (iResult == 0)
                    {
                        return left.runeScript.RuneBaseQuality.CompareTo(right.runeScript.RuneBaseQuality);
                    }
                }
                return iResult;
            }
        }
        return 0;
    }
}

public sealed class RuneComparer_Exp : System.Collections.Generic.IComparer<RuneData>
{
    public int Compare(RuneData left, RuneData right)
    {
        if (left == null)
        {
            if (right != null)
            {
                return -1;
            }
        }
        else
        {
            if (right == null)
            {
                return 1;
            }
            else
            {
                // Higher grade comes first, then higher enchant level, then lower serial, then
                // higher rune id.
                int iResult = right.runeScript.RuneGrade.CompareTo(left.runeScript.RuneGrade);
                if (iResult == 0)
                {
                    iResult = right.enchantLevel.CompareTo(left.enchantLevel);
                    if (iResult == 0)
                    {
                        iResult = left.runeSerialID.CompareTo(right.runeSerialID);
                        if (iResult == 0)
                        {
                            return right.runeID.CompareTo(left.runeID);
                        }
                    }
                }
                return iResult;
            }
        }
        return 0;
    }
}

public sealed class RuneComparer_Time : System.Collections.Generic.IComparer<RuneData>
{
    public int Compare(RuneData left, RuneData right)
    {
        if (left == null)
        {
            if (right != null)
            {
                return -1;
            }
        }
        else
        {
            if (right == null)
            {
                return 1;
            }
            else
            {
                // Larger serial comes first, then higher grade, then higher enchant level, then
                // higher rune id.
                int iResult = right.runeSerialID.CompareTo(left.runeSerialID);
                if (iResult == 0)
                {
                    iResult = right.runeScript.RuneGrade.CompareTo(left.runeScript.RuneGrade);
                    if (iResult == 0)
                    {
                        iResult = right.enchantLevel.CompareTo(left.enchantLevel);
                        if (iResult == 0)
                        {
                            return right.runeID.CompareTo(left.runeID);
                        }
                    }
                }
                return iResult;
            }
        }
        return 0;
    }
}
