/*
 * Supplies the orderings used to sort hero lists in views. ActorDataComparer creates one shared
 * instance on first read of Instance, fills its comparer table, and GetComparer returns the entry
 * whose index equals the ActorDataAlignType value. Each comparer puts nulls first, ranks two nulls
 * as equal, and breaks ties through the chain level, grade, class, combat power, element and
 * actorID, with its own leading key moved to the front. Across all comparers level, grade and
 * combat power sort high to low, while class, element and actorID sort low to high.
 */
using System;
using System.Collections.Generic;

//------------------------------------------------------------------------------
// Actor Data Comparer => View에서 Actor정렬등에 사용한다.
//------------------------------------------------------------------------------
public class ActorDataComparer {
    /// <summary>
    /// Twelve slots; Initialize fills the first ten.
    /// </summary>
    private IComparer<ActorData>[]      _comparerArray  = new IComparer<ActorData>[12];
    private static ActorDataComparer    _instance       = null;

    /// <summary>
    /// Created lazily; Initialize runs before the instance is returned, so the table is never read
    /// unfilled.
    /// </summary>
    public static ActorDataComparer Instance {
        get {
            if (_instance == null) {
                _instance = new ActorDataComparer();
                _instance.Initialize();
            }
            return _instance;
        }
    }

    public ActorDataComparer() 
    {

    }

    /// <summary>
    /// Runs once from Instance; the public constructor does not call it, so an instance built
    /// directly holds only nulls.
    /// </summary>
    private void Initialize() {
        // Indices 0 and 2 both use the grade order, and index 0 is also the fallback in
        // GetComparer.
        _comparerArray[0] = new ActorComparer_Grade();
        _comparerArray[1] = new ActorComparer_Level();
        _comparerArray[2] = new ActorComparer_Grade();
        _comparerArray[3] = new ActorComparer_Time();
        _comparerArray[4] = new ActorComparer_Class();
        _comparerArray[5] = new ActorComparer_Combat();
        _comparerArray[6] = new ActorComparer_Attack();
        _comparerArray[7] = new ActorComparer_Attribute();
        _comparerArray[8] = new ActorComparer_Exp();
        _comparerArray[9] = new ActorComparer_ExploreLevel();
    }

    public IComparer<ActorData> GetComparer(ActorDataAlignType _align_type) {
        // The enum value is taken as the index unchanged, so its order must match the table above;
        // values 12 and above fall back to entry 0.
        if ((int)_align_type < 12)
            return _comparerArray[(int)_align_type];

        return _comparerArray[0];
    }
}

// comparer item level.
public sealed class ActorComparer_Level : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        // A null left with a non-null right returns -1, so nulls come first; two nulls fall
        // through to return 0.
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;
            
            // Swapping right and left in CompareTo gives the descending keys: level 40 against 35
            // yields a positive result, so the level-40 hero sorts first.
            int result = right.actorLevel.CompareTo(left.actorLevel);
            if (result == 0) {
                result = right.actorGrade.CompareTo(left.actorGrade);
                if (result == 0) {
                    result = left.actorClass.CompareTo(right.actorClass);
                    if (result == 0) {
                        result = right.combatPower.CompareTo(left.combatPower);
                        if (result == 0) {
                            result = left.actorElement.CompareTo(right.actorElement);
                            if (result == 0) {
                                // actorID is the last key; two heroes tied on every key, ID
                                // included, compare as equal.
                                return left.actorID.CompareTo(right.actorID);
                            } // end if
                        } // end if
                    } // end if
                } // end if
            } // end if

            return result;
        }
        return 0;
    }
}

// exp.
public sealed class ActorComparer_Exp : IComparer<ActorData> 
{
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;
            
            // Combine exp high to low first; with no main hero, GetCombineExp reads
            // actorScript.CombineExp, so each compared hero needs a script.
            int result = right.GetCombineExp().CompareTo(left.GetCombineExp());
            // Ties on combine exp go to level, grade, class, combat power, element and actorID in
            // that order.
            if (result == 0) {
                result = right.actorLevel.CompareTo(left.actorLevel);
                if (result == 0) {
                    result = right.actorGrade.CompareTo(left.actorGrade);
                    if (result == 0) 
                    {
                        result = left.actorClass.CompareTo(right.actorClass);
                        if (result == 0) 
                        {
                            result = right.combatPower.CompareTo(left.combatPower);
                            if (result == 0) 
                            {
                                result = left.actorElement.CompareTo(right.actorElement);
                                if (result == 0) 
                                {
                                    return left.actorID.CompareTo(right.actorID);
                                }  
                            }
                        } 
                    } 
                }
            } 
            return result;
        }
        return 0;
    }
}

// comparer item grade.
public sealed class ActorComparer_Grade : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;

            // Grade high to low first, then level ahead of class: grade 5 at level 10 comes before
            // grade 4 at level 60.
            int result = right.actorGrade.CompareTo(left.actorGrade);
            if (result == 0) {
                result = right.actorLevel.CompareTo(left.actorLevel);
                if (result == 0) {
                    result = left.actorClass.CompareTo(right.actorClass);
                    if (result == 0) {
                        result = right.combatPower.CompareTo(left.combatPower);
                        if (result == 0) {
                            result = left.actorElement.CompareTo(right.actorElement);
                            if (result == 0) {
                                return left.actorID.CompareTo(right.actorID);
                            } // end if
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
public sealed class ActorComparer_Time : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;

            // Serial high to low first; the later keys decide only when serials are equal.
            int result = right.actorSerialID.CompareTo(left.actorSerialID);
            if (result == 0) {
                result = right.actorLevel.CompareTo(left.actorLevel);
                if (result == 0) {
                    result = right.actorGrade.CompareTo(left.actorGrade);
                    if (result == 0) {
                        result = left.actorClass.CompareTo(right.actorClass);
                        if (result == 0) {
                            result = right.combatPower.CompareTo(left.combatPower);
                            if (result == 0) {
                                result = left.actorElement.CompareTo(right.actorElement);
                                if (result == 0) {
                                   return left.actorID.CompareTo(right.actorID);
                                } // end if
                            } // end if
                        } // end if
                    } // end if
                } // end if
            } // end if
            
            return result;
        }
        return 0;
    }
}

// comparer item class.
public sealed class ActorComparer_Class : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;
            
            // Class low to high first; level, grade and combat power still sort high to low after
            // it.
            int result = left.actorClass.CompareTo(right.actorClass);
            if (result == 0) {
                result = right.actorLevel.CompareTo(left.actorLevel);
                if (result == 0) {
                    result = right.actorGrade.CompareTo(left.actorGrade);
                    if (result == 0) {
                        result = right.combatPower.CompareTo(left.combatPower);
                        if (result == 0) {
                            result = left.actorElement.CompareTo(right.actorElement);
                            if (result == 0) {
                                return left.actorID.CompareTo(right.actorID);
                            } // end if
                        } // end if
                    } // end if
                } // end if
            } // end if
            
            return result;
        }
        return 0;
    }
}

// comparer item combat.
public sealed class ActorComparer_Combat : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;

            // Combat power high to low first: with powers 12000 and 9000, the 12000 hero sorts
            // first. Further ties go level, grade, class, element, actorID.
            int result = right.combatPower.CompareTo(left.combatPower);
            if (result == 0) {
                result = right.actorLevel.CompareTo(left.actorLevel);
                if (result == 0) {
                    result = right.actorGrade.CompareTo(left.actorGrade);
                    if (result == 0) {
                        result = left.actorClass.CompareTo(right.actorClass);
                        if (result == 0) {
                            result = left.actorElement.CompareTo(right.actorElement);
                            if (result == 0) {
                                return left.actorID.CompareTo(right.actorID);
                            } // end if
                        } // end if
                    } // end if
                } // end if
            } // end if
            
            return result;
        }
        return 0;
    }
}

// comparer item attack.
public sealed class ActorComparer_Attack : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;

            // Key order and directions are the same as ActorComparer_Level.
            int result = right.actorLevel.CompareTo(left.actorLevel);
            if (result == 0) {
                result = right.actorGrade.CompareTo(left.actorGrade);
                if (result == 0) {
                    result = left.actorClass.CompareTo(right.actorClass);
                    if (result == 0) {
                        result = right.combatPower.CompareTo(left.combatPower);
                        if (result == 0) {
                            result = left.actorElement.CompareTo(right.actorElement);
                            if (result == 0) {
                                return left.actorID.CompareTo(right.actorID);
                            } // end if
                        } // end if
                    } // end if
                } // end if
            } // end if
            
            return result;
        }
        return 0;
    }
}

// comparer item attribute.
public sealed class ActorComparer_Attribute : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;

            // Element low to high first, then level, grade, class, combat power and actorID.
            int result = left.actorElement.CompareTo(right.actorElement);
            if (result == 0) {
                result = right.actorLevel.CompareTo(left.actorLevel);
                if (result == 0) {
                    result = right.actorGrade.CompareTo(left.actorGrade);
                    if (result == 0) {
                        result = left.actorClass.CompareTo(right.actorClass);
                        if (result == 0) {
                            result = right.combatPower.CompareTo(left.combatPower);
                            if (result == 0) {
                                return left.actorID.CompareTo(right.actorID);
                            } // end if
                        } // end if
                    } // end if
                } // end if
            } // end if
            
            return result;
        }
        return 0;
    }
}

// comparer item explore team level.
public sealed class ActorComparer_ExploreLevel : IComparer<ActorData> {
    public int Compare(ActorData left, ActorData right) {
        if (left == null) {
            if (right != null)
                return -1;
        } else {
            if (right == null)
                return +1;
            
            // bool.CompareTo ranks false below true, so heroes outside the explore team come
            // first: left false against right true gives -1. Ties continue through the shared
            // chain from level onward.
            int result = left.isExploreTeamMember.CompareTo(right.isExploreTeamMember);
            if (result == 0) {
                result = right.actorLevel.CompareTo(left.actorLevel);
                if (result == 0) {
                    result = right.actorGrade.CompareTo(left.actorGrade);
                    if (result == 0) {
                        result = left.actorClass.CompareTo(right.actorClass);
                        if (result == 0) {
                            result = right.combatPower.CompareTo(left.combatPower);
                            if (result == 0) {
                                result = left.actorElement.CompareTo(right.actorElement);
                                if (result == 0) {
                                    return left.actorID.CompareTo(right.actorID);
                                } // end if
                            } // end if
                        } // end if
                    } // end if
                } // end if
            } // end if
            return result;
        }
        return 0;
    }
}
