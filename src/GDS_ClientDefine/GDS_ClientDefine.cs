/*
 * Defines plain data records for game tables, each a class of public fields with an empty
 * parameterless constructor and a GetDebugString method. GetDebugString writes every field in
 * declaration order as one line joined by commas, calling ToString on each value, so ints print as
 * digits, bools as "True" or "False", enums as member names and floats in the current culture's
 * format. Nothing in these types fills, validates or cross-checks the fields; callers assign them
 * directly after construction. A string field still at its default null makes GetDebugString throw
 * NullReferenceException, and a comma inside a string value adds an extra comma-separated part to
 * the line.
 */
namespace GDS_ClientDefine
{
    //------------------------------------------------------------------------------------
    // GDS_SystemFriend
    //------------------------------------------------------------------------------------
    public class GDS_SystemFriend
    {
        /// <summary>
        /// The fields start at their CLR defaults, 0 for the ints and null for InName, because the
        /// constructor assigns nothing.
        /// </summary>
        public int        ID;
        public string     InName;
        public int        Actor;
        public int        ActorLevel;
        

        /// <summary>
        /// The constructor leaves every field at its default, so a record is only meaningful after
        /// the caller sets each public field directly.
        /// </summary>
        public GDS_SystemFriend() { }

	    /// <summary>
	    /// Joins the four fields with commas, e.g. ID 7, InName "abc", Actor 2 and ActorLevel 30
	    /// give "7,abc,2,30". InName.ToString() on a null reference throws NullReferenceException,
	    /// so InName must be assigned before a dump; commas inside InName are written unchanged and
	    /// split that value across two parts of the line.
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                Actor.ToString() + "," +
	                ActorLevel.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_PositionBonus
    //------------------------------------------------------------------------------------
    public class GDS_PositionBonus
    {
        /// <summary>
        /// Holds five slots as separate type and amount field pairs rather than an array, so any
        /// code that walks the slots has to name Slot1 through Slot5 one by one.
        /// </summary>
        public int                           ID;
        public int                           MeleeCount;
        public int                           RangeCount;
        /// <summary>
        /// An unassigned enum field holds the underlying value 0; ToString prints the member name
        /// if 0 is defined in GDE_AbilityType and the digits "0" otherwise.
        /// </summary>
        public GDE_AbilityType               Slot1AbilityType;
        /// <summary>
        /// float.ToString() follows the current culture, so the decimal separator written for this
        /// and the other slot amounts depends on the machine's locale, and a comma separator would
        /// merge into the field separators of the dump line.
        /// </summary>
        public float                         Slot1Ability;
        public GDE_AbilityType               Slot2AbilityType;
        public float                         Slot2Ability;
        public GDE_AbilityType               Slot3AbilityType;
        public float                         Slot3Ability;
        public GDE_AbilityType               Slot4AbilityType;
        public float                         Slot4Ability;
        public GDE_AbilityType               Slot5AbilityType;
        public float                         Slot5Ability;


        public GDS_PositionBonus() { }

	    /// <summary>
	    /// Writes thirteen values: ID, MeleeCount, RangeCount, then each slot's type name followed
	    /// by its amount in slot order. With no reference-type fields, an unfilled record dumps
	    /// without throwing, the counts printing as "0".
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                MeleeCount.ToString() + "," +
	                RangeCount.ToString() + "," +
	                Slot1AbilityType.ToString() + "," +
	                Slot1Ability.ToString() + "," +
	                Slot2AbilityType.ToString() + "," +
	                Slot2Ability.ToString() + "," +
	                Slot3AbilityType.ToString() + "," +
	                Slot3Ability.ToString() + "," +
	                Slot4AbilityType.ToString() + "," +
	                Slot4Ability.ToString() + "," +
	                Slot5AbilityType.ToString() + "," +
	                Slot5Ability.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_LoadingTip
    //------------------------------------------------------------------------------------
    public class GDS_LoadingTip
    {
        /// <summary>
        /// InName and LocalizeKey are strings that start null; MapType starts at enum value 0.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public GDE_MapType                   MapType;
        public string                        LocalizeKey;


        public GDS_LoadingTip() { }

	    /// <summary>
	    /// Both InName and LocalizeKey must be non-null before this is called; e.g. ID 5, InName
	    /// "tip" and LocalizeKey "key" give "5,tip," then the MapType member name, then ",key".
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                MapType.ToString() + "," +
	                LocalizeKey.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_Achieve
    //------------------------------------------------------------------------------------
    public class GDS_Achieve
    {
        /// <summary>
        /// Param1 to Param3 are plain ints; nothing in this class ties their use to AchieveType, so
        /// any reading of them depends on the code that consumes the record.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public GDE_RepeatType                RepeatType;
        public GDE_AchieveType               AchieveType;
        public int                           Count;
        public int                           Param1;
        public int                           Param2;
        public int                           Param3;
        public int                           Appear_ReqMissionID;
        public GDE_RewardType                ClearRewardType;
        public int                           ClearReward;


        public GDS_Achieve() { }

	    /// <summary>
	    /// Writes eleven values in field order; RepeatType, AchieveType and ClearRewardType print
	    /// as enum member names and InName must be non-null. E.g. ID 1, Count 10 and ClearReward
	    /// 500 place "1" first, "10" fifth and "500" last.
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                RepeatType.ToString() + "," +
	                AchieveType.ToString() + "," +
	                Count.ToString() + "," +
	                Param1.ToString() + "," +
	                Param2.ToString() + "," +
	                Param3.ToString() + "," +
	                Appear_ReqMissionID.ToString() + "," +
	                ClearRewardType.ToString() + "," +
	                ClearReward.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_Google_Achieve
    //------------------------------------------------------------------------------------
    public class GDS_Google_Achieve
    {
        /// <summary>
        /// Shares the ID, InName, AchieveType, Count, Param1 to Param3 and Appear_ReqMissionID
        /// fields of GDS_Achieve but has no RepeatType or reward pair, ending instead with the int
        /// GoogleEXP and the string PID; the two classes are unrelated types, so neither converts
        /// to the other.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public GDE_AchieveType               AchieveType;
        public int                           Count;
        public int                           Param1;
        public int                           Param2;
        public int                           Param3;
        public int                           Appear_ReqMissionID;
        public int                           GoogleEXP;
        public string                        PID;

        public GDS_Google_Achieve() { }

	    /// <summary>
	    /// Writes ten values; both InName and PID must be assigned, since a null in either throws
	    /// NullReferenceException here.
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                AchieveType.ToString() + "," +
	                Count.ToString() + "," +
	                Param1.ToString() + "," +
	                Param2.ToString() + "," +
	                Param3.ToString() + "," +
	                Appear_ReqMissionID.ToString() + "," +
	                GoogleEXP.ToString() + "," +
	                PID.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_DailyReward
    //------------------------------------------------------------------------------------
    public class GDS_DailyReward
    {
        /// <summary>
        /// The five day slots are separate type and amount field pairs; TakeRewardLimitDay is an
        /// independent int, so nothing here keeps it between 1 and 5 or relates it to the slot
        /// count.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public GDE_DailyRewardType           DailyRewardType;
        public int                           TakeRewardLimitDay;
        public GDE_RewardType                Day1RewardType;
        public int                           Day1Reward;
        public GDE_RewardType                Day2RewardType;
        public int                           Day2Reward;
        public GDE_RewardType                Day3RewardType;
        public int                           Day3Reward;
        public GDE_RewardType                Day4RewardType;
        public int                           Day4Reward;
        public GDE_RewardType                Day5RewardType;
        public int                           Day5Reward;


        public GDS_DailyReward() { }

	    /// <summary>
	    /// Writes fourteen values: ID, InName, DailyRewardType, TakeRewardLimitDay, then each day's
	    /// type name and amount from day 1 to day 5; InName must be non-null.
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                DailyRewardType.ToString() + "," +
	                TakeRewardLimitDay.ToString() + "," +
	                Day1RewardType.ToString() + "," +
	                Day1Reward.ToString() + "," +
	                Day2RewardType.ToString() + "," +
	                Day2Reward.ToString() + "," +
	                Day3RewardType.ToString() + "," +
	                Day3Reward.ToString() + "," +
	                Day4RewardType.ToString() + "," +
	                Day4Reward.ToString() + "," +
	                Day5RewardType.ToString() + "," +
	                Day5Reward.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_ShopTrigger
    //------------------------------------------------------------------------------------
    public class GDS_ShopTrigger
    {
        /// <summary>
        /// All five fields are ints, so an unfilled record dumps as "0,0,0,0,0" and GetDebugString
        /// cannot throw for this class.
        /// </summary>
        public int                           ID;
        public int                           MinTeamLevel;
        public int                           MinTotalPayment;
        public int                           MinRecentPayment;
        public int                           RecommendGoods;


        public GDS_ShopTrigger() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 2, MinTeamLevel 15, MinTotalPayment 100, MinRecentPayment 10 and
	        // RecommendGoods 3001 give "2,15,100,10,3001".
	        return  ID.ToString() + "," +
	                MinTeamLevel.ToString() + "," +
	                MinTotalPayment.ToString() + "," +
	                MinRecentPayment.ToString() + "," +
	                RecommendGoods.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_ShopDailyGemPackage
    //------------------------------------------------------------------------------------
    public class GDS_ShopDailyGemPackage
    {
        /// <summary>
        /// Three numbered reward slots are followed by a separate bonus pair whose type field is
        /// GDE_PackageBonusType rather than GDE_RewardType, so a bonus value cannot be stored in a
        /// reward slot without a conversion.
        /// </summary>
        public int                           ID;
        public int                           PeriodDay;
        public int                           Gem;
        public GDE_RewardType                RewardType1;
        public int                           Reward1;
        public GDE_RewardType                RewardType2;
        public int                           Reward2;
        public GDE_RewardType                RewardType3;
        public int                           Reward3;
        public GDE_PackageBonusType          PackageBonusType;
        public int                           PackageBonus;


        public GDS_ShopDailyGemPackage() { }

	    /// <summary>
	    /// Writes eleven values; e.g. ID 4, PeriodDay 30 and Gem 300 start the line "4,30,300,"
	    /// before the three reward pairs and the bonus pair, all enum members printed by name.
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                PeriodDay.ToString() + "," +
	                Gem.ToString() + "," +
	                RewardType1.ToString() + "," +
	                Reward1.ToString() + "," +
	                RewardType2.ToString() + "," +
	                Reward2.ToString() + "," +
	                RewardType3.ToString() + "," +
	                Reward3.ToString() + "," +
	                PackageBonusType.ToString() + "," +
	                PackageBonus.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_ShopLevelUpPackage
    //------------------------------------------------------------------------------------
    public class GDS_ShopLevelUpPackage
    {
        /// <summary>
        /// Holds a single reward pair per record.
        /// </summary>
        public int                           ID;
        public int                           ReqTeamLevel;
        public GDE_RewardType                RewardType;
        public int                           Reward;


        public GDS_ShopLevelUpPackage() { }

	    /// <summary>
	    /// E.g. ID 1, ReqTeamLevel 10 and Reward 500 give "1,10," then the RewardType member name,
	    /// then ",500".
	    /// </summary>
	    public string GetDebugString()
	    {
	        return  ID.ToString() + "," +
	                ReqTeamLevel.ToString() + "," +
	                RewardType.ToString() + "," +
	                Reward.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_ContentsUnlock
    //------------------------------------------------------------------------------------
    public class GDS_ContentsUnlock
    {
        public int                           ID;
        public GDE_MapType                   MapType;
        public int                           UnlockLevel;
        public int                           UnlockMapID;
        /// <summary>
        /// An unassigned bool is false, and ToString renders it as "True" or "False" with a capital
        /// letter.
        /// </summary>
        public bool                          LockContents;


        public GDS_ContentsUnlock() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 3, UnlockLevel 20, UnlockMapID 0 and LockContents true give "3," then the
	        // MapType member name, then ",20,0,True".
	        return  ID.ToString() + "," +
	                MapType.ToString() + "," +
	                UnlockLevel.ToString() + "," +
	                UnlockMapID.ToString() + "," +
	                LockContents.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GameReview
    //------------------------------------------------------------------------------------
    public class GDS_GameReview
    {
        /// <summary>
        /// Only two ints, so a freshly constructed record dumps as "0,0".
        /// </summary>
        public int                           ID;
        public int                           Review_StageID;


        public GDS_GameReview() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 1 and Review_StageID 105 give "1,105".
	        return  ID.ToString() + "," +
	                Review_StageID.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_WebMission
    //------------------------------------------------------------------------------------
    public class GDS_WebMission
    {
        /// <summary>
        /// Fields are grouped by name prefix into Count_, Point_ and Reward_ sets; every record
        /// stores all of them whatever WebMissionType holds, and this class checks no combination
        /// of type and fields.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public int                           GroupID;
        public int                           SubGroupID;
        public GDE_WebMissionType            WebMissionType;
        public int                           Count_ConditionID;
        public int                           Count_ConditionEqual;
        public int                           Count_ConditionGreat;
        public int                           Count_WebMissionID;
        public int                           Count_AttendWebMissionID;
        public int                           Count_CompleteCount;
        public int                           Point_TargetWebMissionID;
        public int                           Point_Value;
        public int                           Point_Prob;
        public int                           Reward_Limit;
        /// <summary>
        /// This bool dumps as "True" or "False" and sits between Reward_Limit and Reward_Type1 in
        /// the output line.
        /// </summary>
        public bool                          Reward_DailyReset;
        /// <summary>
        /// Three reward triples follow, each a type, a value and a count in numbered fields, so a
        /// reward is described by three separate fields rather than one object.
        /// </summary>
        public GDE_RewardType                Reward_Type1;
        public int                           Reward_Value1;
        public int                           Reward_Count1;
        public GDE_RewardType                Reward_Type2;
        public int                           Reward_Value2;
        public int                           Reward_Count2;
        public GDE_RewardType                Reward_Type3;
        public int                           Reward_Value3;
        public int                           Reward_Count3;


        public GDS_WebMission() { }

	    public string GetDebugString()
	    {
	        // Writes twenty-five values, the longest line of any record here: eleven
	        // identification and Count_ values, three Point_ values, Reward_Limit,
	        // Reward_DailyReset, then the three reward triples; InName must be non-null.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                GroupID.ToString() + "," +
	                SubGroupID.ToString() + "," +
	                WebMissionType.ToString() + "," +
	                Count_ConditionID.ToString() + "," +
	                Count_ConditionEqual.ToString() + "," +
	                Count_ConditionGreat.ToString() + "," +
	                Count_WebMissionID.ToString() + "," +
	                Count_AttendWebMissionID.ToString() + "," +
	                Count_CompleteCount.ToString() + "," +
	                Point_TargetWebMissionID.ToString() + "," +
	                Point_Value.ToString() + "," +
	                Point_Prob.ToString() + "," +
	                Reward_Limit.ToString() + "," +
	                Reward_DailyReset.ToString() + "," +
	                Reward_Type1.ToString() + "," +
	                Reward_Value1.ToString() + "," +
	                Reward_Count1.ToString() + "," +
	                Reward_Type2.ToString() + "," +
	                Reward_Value2.ToString() + "," +
	                Reward_Count2.ToString() + "," +
	                Reward_Type3.ToString() + "," +
	                Reward_Value3.ToString() + "," +
	                Reward_Count3.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_ShopRandomTrigger
    //------------------------------------------------------------------------------------
    public class GDS_ShopRandomTrigger
    {
        /// <summary>
        /// The Min and Max pairs for team level and arena grade are independent ints; nothing here
        /// enforces that a Min does not exceed its Max.
        /// </summary>
        public int                           ID;
        public GDE_ShopRandomTriggerType     RandomTriggerType;
        public int                           ShopID;
        public int                           MinTeamLevel;
        public int                           MaxTeamLevel;
        public int                           MinMonthlyPayment;
        public int                           MinArenaGrade;
        public int                           MaxArenaGrade;
        public int                           MinActorGrade;


        public GDS_ShopRandomTrigger() { }

	    public string GetDebugString()
	    {
	        // Writes nine values; e.g. ID 6, ShopID 12, team levels 10 to 40 and every other int 0
	        // give "6," then the RandomTriggerType member name, then ",12,10,40,0,0,0,0".
	        return  ID.ToString() + "," +
	                RandomTriggerType.ToString() + "," +
	                ShopID.ToString() + "," +
	                MinTeamLevel.ToString() + "," +
	                MaxTeamLevel.ToString() + "," +
	                MinMonthlyPayment.ToString() + "," +
	                MinArenaGrade.ToString() + "," +
	                MaxArenaGrade.ToString() + "," +
	                MinActorGrade.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_RuneFixedAbility
    //------------------------------------------------------------------------------------
    public class GDS_RuneFixedAbility
    {
        /// <summary>
        /// Besides ID, every field is a plain int: RuneID, Enchant, one MainAbility and four
        /// numbered SubAbility fields.
        /// </summary>
        public int                           ID;
        public int                           RuneID;
        public int                           Enchant;
        public int                           MainAbility;
        public int                           SubAbility1;
        public int                           SubAbility2;
        public int                           SubAbility3;
        public int                           SubAbility4;


        public GDS_RuneFixedAbility() { }

	    public string GetDebugString()
	    {
	        // An unfilled record prints eight zeros joined by commas, and no field of this class
	        // can make the call throw.
	        return  ID.ToString() + "," +
	                RuneID.ToString() + "," +
	                Enchant.ToString() + "," +
	                MainAbility.ToString() + "," +
	                SubAbility1.ToString() + "," +
	                SubAbility2.ToString() + "," +
	                SubAbility3.ToString() + "," +
	                SubAbility4.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_RewardPackage
    //------------------------------------------------------------------------------------
    public class GDS_RewardPackage
    {
        /// <summary>
        /// Holds three strings, InName, IconPath and IconPathBig, all null until assigned;
        /// PackageID is an int separate from ID, and nothing here makes it unique across records.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public int                           PackageID;
        public GDE_RewardType                RewardType;
        public int                           RewardID;
        public int                           RewardCount;
        public string                        IconPath;
        public string                        IconPathBig;


        public GDS_RewardPackage() { }

	    public string GetDebugString()
	    {
	        // All three strings must be assigned before this is called; an icon path that contains
	        // a comma adds an extra part to the line, shifting every later value.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                PackageID.ToString() + "," +
	                RewardType.ToString() + "," +
	                RewardID.ToString() + "," +
	                RewardCount.ToString() + "," +
	                IconPath.ToString() + "," +
	                IconPathBig.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_AwakeEffect
    //------------------------------------------------------------------------------------
    public class GDS_AwakeEffect
    {
        /// <summary>
        /// Five numbered string fields, each null until assigned.
        /// </summary>
        public int                           ID;
        public string                        AwakeEffect1;
        public string                        AwakeEffect2;
        public string                        AwakeEffect3;
        public string                        AwakeEffect4;
        public string                        AwakeEffect5;


        public GDS_AwakeEffect() { }

	    public string GetDebugString()
	    {
	        // Calls ToString on all five effect strings, so a record whose unused slots were never
	        // assigned throws NullReferenceException; every slot must hold a non-null string for
	        // the dump to succeed.
	        return  ID.ToString() + "," +
	                AwakeEffect1.ToString() + "," +
	                AwakeEffect2.ToString() + "," +
	                AwakeEffect3.ToString() + "," +
	                AwakeEffect4.ToString() + "," +
	                AwakeEffect5.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_RewardRandom
    //------------------------------------------------------------------------------------
    public class GDS_RewardRandom
    {
        /// <summary>
        /// ListID is an int separate from ID, so many records can carry the same ListID; this class
        /// does no grouping of its own.
        /// </summary>
        public int                           ID;
        public int                           ListID;
        public GDE_RewardType                RewardType;
        public int                           RewardID;
        public int                           RewardCount;


        public GDS_RewardRandom() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 11, ListID 2, RewardID 900 and RewardCount 3 give "11,2," then the
	        // RewardType member name, then ",900,3".
	        return  ID.ToString() + "," +
	                ListID.ToString() + "," +
	                RewardType.ToString() + "," +
	                RewardID.ToString() + "," +
	                RewardCount.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_Beginner_Check_Attendance
    //------------------------------------------------------------------------------------
    public class GDS_Beginner_Check_Attendance
    {
        /// <summary>
        /// Four numbered reward pairs, each an enum type followed by an int amount.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public GDE_RewardType                RewardType1;
        public int                           Reward1;
        public GDE_RewardType                RewardType2;
        public int                           Reward2;
        public GDE_RewardType                RewardType3;
        public int                           Reward3;
        public GDE_RewardType                RewardType4;
        public int                           Reward4;


        public GDS_Beginner_Check_Attendance() { }

	    public string GetDebugString()
	    {
	        // Writes ten values, ID and InName followed by the four pairs in numeric order; InName
	        // must be non-null.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                RewardType1.ToString() + "," +
	                Reward1.ToString() + "," +
	                RewardType2.ToString() + "," +
	                Reward2.ToString() + "," +
	                RewardType3.ToString() + "," +
	                Reward3.ToString() + "," +
	                RewardType4.ToString() + "," +
	                Reward4.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_WebMission_Quiz
    //------------------------------------------------------------------------------------
    public class GDS_WebMission_Quiz
    {
        /// <summary>
        /// The only field is ID, so the record carries no other data.
        /// </summary>
        public int                           ID;


        public GDS_WebMission_Quiz() { }

	    public string GetDebugString()
	    {
	        // Returns ID alone with no separator, e.g. "42" for ID 42.
	        return  ID.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_WebMission_ProbItem
    //------------------------------------------------------------------------------------
    public class GDS_WebMission_ProbItem
    {
        /// <summary>
        /// Like GDS_WebMission_Quiz, this record holds only an ID.
        /// </summary>
        public int                           ID;


        public GDS_WebMission_ProbItem() { }

	    public string GetDebugString()
	    {
	        // A default record prints "0", and the method cannot throw.
	        return  ID.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_Transmute
    //------------------------------------------------------------------------------------
    public class GDS_Transmute
    {
        /// <summary>
        /// One material ID and count pair, alongside separate ResultItem and ReqCost ints.
        /// </summary>
        public int                           ID;
        public int                           ResultItem;
        public int                           ReqCost;
        public int                           MaterialID;
        public int                           MaterialCount;


        public GDS_Transmute() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 1, ResultItem 200, ReqCost 50, MaterialID 30 and MaterialCount 5 give
	        // "1,200,50,30,5".
	        return  ID.ToString() + "," +
	                ResultItem.ToString() + "," +
	                ReqCost.ToString() + "," +
	                MaterialID.ToString() + "," +
	                MaterialCount.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_AwakeSkillUpgrade
    //------------------------------------------------------------------------------------
    public class GDS_AwakeSkillUpgrade
    {
        /// <summary>
        /// Besides ID the record carries ActorElement and BaseGrade, then two material ID and count
        /// pairs and an UpgradePrice, all ints except the enum.
        /// </summary>
        public int                           ID;
        public GDE_ActorElement              ActorElement;
        public int                           BaseGrade;
        public int                           MaterialID1;
        public int                           MaterialCount1;
        public int                           MaterialID2;
        public int                           MaterialCount2;
        public int                           UpgradePrice;


        public GDS_AwakeSkillUpgrade() { }

	    public string GetDebugString()
	    {
	        // Writes eight values; ActorElement prints as its enum member name and every other
	        // part as decimal digits.
	        return  ID.ToString() + "," +
	                ActorElement.ToString() + "," +
	                BaseGrade.ToString() + "," +
	                MaterialID1.ToString() + "," +
	                MaterialCount1.ToString() + "," +
	                MaterialID2.ToString() + "," +
	                MaterialCount2.ToString() + "," +
	                UpgradePrice.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GuildWarGrade
    //------------------------------------------------------------------------------------
    public class GDS_GuildWarGrade
    {
        /// <summary>
        /// MinRank and MinRankPercent are separate ints, so a percentage stored here has no
        /// fractional part.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public int                           MinRank;
        public int                           MinRankPercent;
        public GDE_RewardType                RewardType;
        public int                           RewardID;
        public int                           RewardCount;
        public int                           WinConquerPoint;
        public int                           Lose5KillConquerPoint;
        public int                           LoseConquerPoint;
        public int                           ResetGuildWarPoint;
        public int                           GradeStar;


        public GDS_GuildWarGrade() { }

	    public string GetDebugString()
	    {
	        // Writes twelve values; InName must be non-null, and RewardType prints by member name
	        // between MinRankPercent and RewardID.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                MinRank.ToString() + "," +
	                MinRankPercent.ToString() + "," +
	                RewardType.ToString() + "," +
	                RewardID.ToString() + "," +
	                RewardCount.ToString() + "," +
	                WinConquerPoint.ToString() + "," +
	                Lose5KillConquerPoint.ToString() + "," +
	                LoseConquerPoint.ToString() + "," +
	                ResetGuildWarPoint.ToString() + "," +
	                GradeStar.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GuildWarDefenseArea
    //------------------------------------------------------------------------------------
    public class GDS_GuildWarDefenseArea
    {
        /// <summary>
        /// Three ints only, so a default record dumps as "0,0,0".
        /// </summary>
        public int                           ID;
        public int                           WinBonus;
        public int                           ClearBonus;


        public GDS_GuildWarDefenseArea() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 1, WinBonus 30 and ClearBonus 10 give "1,30,10".
	        return  ID.ToString() + "," +
	                WinBonus.ToString() + "," +
	                ClearBonus.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_ShopSeason
    //------------------------------------------------------------------------------------
    public class GDS_ShopSeason
    {
        public int                           ID;
        public GDE_ShopSeasonType            SeasonType;
        public int                           ShopID1;
        public int                           ShopID2;
        /// <summary>
        /// StartTime and EndTime are stored as strings rather than DateTime, and this class neither
        /// parses nor compares them.
        /// </summary>
        public string                        StartTime;
        public string                        EndTime;


        public GDS_ShopSeason() { }

	    public string GetDebugString()
	    {
	        // Writes both time strings verbatim, so each must be non-null, and a comma inside
	        // either adds an extra part to the line.
	        return  ID.ToString() + "," +
	                SeasonType.ToString() + "," +
	                ShopID1.ToString() + "," +
	                ShopID2.ToString() + "," +
	                StartTime.ToString() + "," +
	                EndTime.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_EndlessTower
    //------------------------------------------------------------------------------------
    public class GDS_EndlessTower
    {
        /// <summary>
        /// One record carries three map IDs side by side plus the IsBoss flag.
        /// </summary>
        public int                           ID;
        public int                           NormalMapID;
        public int                           HardMapID;
        public int                           HellMapID;
        public bool                          IsBoss;


        public GDS_EndlessTower() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 10, maps 1010, 2010 and 3010 with IsBoss true give "10,1010,2010,3010,True".
	        return  ID.ToString() + "," +
	                NormalMapID.ToString() + "," +
	                HardMapID.ToString() + "," +
	                HellMapID.ToString() + "," +
	                IsBoss.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_Lobby
    //------------------------------------------------------------------------------------
    public class GDS_Lobby
    {
        public int                           ID;
        public string                        InName;
        /// <summary>
        /// A plain bool per record; nothing here stops several records from having IsDefault set to
        /// true.
        /// </summary>
        public bool                          IsDefault;


        public GDS_Lobby() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 2, InName "x" and IsDefault false give "2,x,False".
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                IsDefault.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GuildBuff
    //------------------------------------------------------------------------------------
    public class GDS_GuildBuff
    {
        public int                           ID;
        public string                        InName;
        /// <summary>
        /// The two level fields are unchecked ints; no ordering between MinTeamLevel and
        /// MaxTeamLevel is enforced here.
        /// </summary>
        public int                           MinTeamLevel;
        public int                           MaxTeamLevel;
        public int                           BonusExp;
        public int                           BonusGold;


        public GDS_GuildBuff() { }

	    public string GetDebugString()
	    {
	        // Writes six values; InName must be non-null, and BonusExp and BonusGold print as
	        // plain integers.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                MinTeamLevel.ToString() + "," +
	                MaxTeamLevel.ToString() + "," +
	                BonusExp.ToString() + "," +
	                BonusGold.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_Check_Attendance_Guild
    //------------------------------------------------------------------------------------
    public class GDS_Check_Attendance_Guild
    {
        public int                           ID;
        public string                        InName;
        /// <summary>
        /// Member is a single int stored ahead of two reward type and value pairs.
        /// </summary>
        public int                           Member;
        public GDE_RewardType                RewardType1;
        public int                           RewardValue1;
        public GDE_RewardType                RewardType2;
        public int                           RewardValue2;


        public GDS_Check_Attendance_Guild() { }

	    public string GetDebugString()
	    {
	        // Writes seven values; InName must be non-null, and each RewardType prints by member
	        // name before its value.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                Member.ToString() + "," +
	                RewardType1.ToString() + "," +
	                RewardValue1.ToString() + "," +
	                RewardType2.ToString() + "," +
	                RewardValue2.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GiftMachine
    //------------------------------------------------------------------------------------
    public class GDS_GiftMachine
    {
        /// <summary>
        /// RewardValue and RewardCount are distinct ints following the reward type.
        /// </summary>
        public int                           ID;
        public GDE_RewardType                RewardType;
        public int                           RewardValue;
        public int                           RewardCount;


        public GDS_GiftMachine() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 1, RewardValue 5000 and RewardCount 2 give "1," then the RewardType member
	        // name, then ",5000,2".
	        return  ID.ToString() + "," +
	                RewardType.ToString() + "," +
	                RewardValue.ToString() + "," +
	                RewardCount.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GuildRaidBoss
    //------------------------------------------------------------------------------------
    public class GDS_GuildRaidBoss
    {
        /// <summary>
        /// Each record holds three map IDs and two icon path strings beside its Stage int.
        /// </summary>
        public int                           ID;
        public int                           Stage;
        public int                           MapID1;
        public int                           MapID2;
        public int                           MapID3;
        public string                        BossIconPath_1;
        public string                        BossIconPath_2;


        public GDS_GuildRaidBoss() { }

	    public string GetDebugString()
	    {
	        // Both BossIconPath fields must be non-null, since each is converted with ToString;
	        // the line has seven values.
	        return  ID.ToString() + "," +
	                Stage.ToString() + "," +
	                MapID1.ToString() + "," +
	                MapID2.ToString() + "," +
	                MapID3.ToString() + "," +
	                BossIconPath_1.ToString() + "," +
	                BossIconPath_2.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GuildRaidReward
    //------------------------------------------------------------------------------------
    public class GDS_GuildRaidReward
    {
        public int                           ID;
        public int                           RewardID;
        /// <summary>
        /// MinConquerPoint and MaxConquerPoint are unchecked ints; this class does not decide
        /// whether an equal boundary value belongs to one record or the next.
        /// </summary>
        public int                           MinConquerPoint;
        public int                           MaxConquerPoint;


        public GDS_GuildRaidReward() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 1, RewardID 700, MinConquerPoint 0 and MaxConquerPoint 999 give
	        // "1,700,0,999".
	        return  ID.ToString() + "," +
	                RewardID.ToString() + "," +
	                MinConquerPoint.ToString() + "," +
	                MaxConquerPoint.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GachaMile
    //------------------------------------------------------------------------------------
    public class GDS_GachaMile
    {
        /// <summary>
        /// ReqMile and GachaItem are plain ints next to ID and InName.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public int                           ReqMile;
        public int                           GachaItem;


        public GDS_GachaMile() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 3, InName "m", ReqMile 100 and GachaItem 40 give "3,m,100,40"; InName must
	        // be non-null.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                ReqMile.ToString() + "," +
	                GachaItem.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_TransSkill
    //------------------------------------------------------------------------------------
    public class GDS_TransSkill
    {
        /// <summary>
        /// Four numbered int fields in fixed positions rather than a collection.
        /// </summary>
        public int                           ID;
        public int                           TransSkill1;
        public int                           TransSkill2;
        public int                           TransSkill3;
        public int                           TransSkill4;


        public GDS_TransSkill() { }

	    public string GetDebugString()
	    {
	        // A default record prints "0,0,0,0,0"; no field can make the call throw.
	        return  ID.ToString() + "," +
	                TransSkill1.ToString() + "," +
	                TransSkill2.ToString() + "," +
	                TransSkill3.ToString() + "," +
	                TransSkill4.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_ShopLobby
    //------------------------------------------------------------------------------------
    public class GDS_ShopLobby
    {
        /// <summary>
        /// Two ints, ID and ShopID.
        /// </summary>
        public int                           ID;
        public int                           ShopID;


        public GDS_ShopLobby() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 1 and ShopID 55 give "1,55".
	        return  ID.ToString() + "," +
	                ShopID.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_RuneOptionChange
    //------------------------------------------------------------------------------------
    public class GDS_RuneOptionChange
    {
        public int                           ID;
        public int                           RuneGrade;
        /// <summary>
        /// RuneBaseQuality and PriceType are enums; BasePrice and SameProb are ints.
        /// </summary>
        public GDE_RuneQualityType           RuneBaseQuality;
        public GDE_PriceType                 PriceType;
        public int                           BasePrice;
        /// <summary>
        /// As with the slot amounts in GDS_PositionBonus, Fix1 to Fix3 are formatted by
        /// float.ToString() under the current culture, so their decimal separator depends on the
        /// locale.
        /// </summary>
        public float                         Fix1;
        public float                         Fix2;
        public float                         Fix3;
        public int                           SameProb;


        public GDS_RuneOptionChange() { }

	    public string GetDebugString()
	    {
	        // Writes nine values, the two enums by member name and the three floats in the middle
	        // of the line.
	        return  ID.ToString() + "," +
	                RuneGrade.ToString() + "," +
	                RuneBaseQuality.ToString() + "," +
	                PriceType.ToString() + "," +
	                BasePrice.ToString() + "," +
	                Fix1.ToString() + "," +
	                Fix2.ToString() + "," +
	                Fix3.ToString() + "," +
	                SameProb.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_AncientGodRaid
    //------------------------------------------------------------------------------------
    public class GDS_AncientGodRaid
    {
        /// <summary>
        /// Holds two path strings, IconPath and SlotIconPath, both null until assigned, beside int
        /// IDs and the DifficultyType enum.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public int                           GroupID;
        public GDE_DifficultyType            DifficultyType;
        public int                           MapID;
        public int                           RewardMileProb;
        public int                           RewardMileCount;
        public string                        IconPath;
        public string                        SlotIconPath;


        public GDS_AncientGodRaid() { }

	    public string GetDebugString()
	    {
	        // Writes nine values; InName, IconPath and SlotIconPath must all be non-null or the
	        // call throws NullReferenceException.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                GroupID.ToString() + "," +
	                DifficultyType.ToString() + "," +
	                MapID.ToString() + "," +
	                RewardMileProb.ToString() + "," +
	                RewardMileCount.ToString() + "," +
	                IconPath.ToString() + "," +
	                SlotIconPath.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_AncientGodRaidRotation
    //------------------------------------------------------------------------------------
    public class GDS_AncientGodRaidRotation
    {
        /// <summary>
        /// Six numbered group ints per record, held as separate fields.
        /// </summary>
        public int                           ID;
        public int                           GroupID1;
        public int                           GroupID2;
        public int                           GroupID3;
        public int                           GroupID4;
        public int                           GroupID5;
        public int                           GroupID6;


        public GDS_AncientGodRaidRotation() { }

	    public string GetDebugString()
	    {
	        // A default record prints seven zeros joined by commas; e.g. ID 1 with groups 1 to 6
	        // gives "1,1,2,3,4,5,6".
	        return  ID.ToString() + "," +
	                GroupID1.ToString() + "," +
	                GroupID2.ToString() + "," +
	                GroupID3.ToString() + "," +
	                GroupID4.ToString() + "," +
	                GroupID5.ToString() + "," +
	                GroupID6.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_Accessory
    //------------------------------------------------------------------------------------
    public class GDS_Accessory
    {
        /// <summary>
        /// The widest record without reward fields: fifteen fields, of which InName and IconPath
        /// are the only strings and AccessoryType the only enum.
        /// </summary>
        public int                           ID;
        public string                        InName;
        public GDE_AccessoryType             AccessoryType;
        public int                           AccGrade;
        public int                           Group;
        public int                           AccEnchantPrice;
        public int                           AccBaseExp;
        public int                           AccIncExp;
        public int                           AccPromotePrice;
        public int                           SellPrice;
        public int                           MainAbilityGroup;
        public int                           SubAbilityGroup;
        public int                           AccSet;
        public string                        IconPath;
        /// <summary>
        /// NextGradeAcc is an int like ID; nothing here checks that it matches an existing record
        /// or that following such references ever ends.
        /// </summary>
        public int                           NextGradeAcc;


        public GDS_Accessory() { }

	    public string GetDebugString()
	    {
	        // Writes fifteen values in field order; InName and IconPath must be non-null, and a
	        // comma in either shifts every later value.
	        return  ID.ToString() + "," +
	                InName.ToString() + "," +
	                AccessoryType.ToString() + "," +
	                AccGrade.ToString() + "," +
	                Group.ToString() + "," +
	                AccEnchantPrice.ToString() + "," +
	                AccBaseExp.ToString() + "," +
	                AccIncExp.ToString() + "," +
	                AccPromotePrice.ToString() + "," +
	                SellPrice.ToString() + "," +
	                MainAbilityGroup.ToString() + "," +
	                SubAbilityGroup.ToString() + "," +
	                AccSet.ToString() + "," +
	                IconPath.ToString() + "," +
	                NextGradeAcc.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_AccessoryExp
    //------------------------------------------------------------------------------------
    public class GDS_AccessoryExp
    {
        /// <summary>
        /// Four ints; AccGroup and AccLv sit beside AccExp with no relation enforced between them.
        /// </summary>
        public int                           ID;
        public int                           AccGroup;
        public int                           AccLv;
        public int                           AccExp;


        public GDS_AccessoryExp() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 1, AccGroup 3, AccLv 10 and AccExp 2500 give "1,3,10,2500".
	        return  ID.ToString() + "," +
	                AccGroup.ToString() + "," +
	                AccLv.ToString() + "," +
	                AccExp.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_AccessoryAbility
    //------------------------------------------------------------------------------------
    public class GDS_AccessoryAbility
    {
        public int                           ID;
        public int                           Group;
        public GDE_AbilityType               AbilityType;
        /// <summary>
        /// BaseAbility, BaseAbilityRange and the last float field are each formatted with the
        /// current culture when dumped.
        /// </summary>
        public float                         BaseAbility;
        public float                         BaseAbilityRange;
        public float                         IncAbililty;


        public GDS_AccessoryAbility() { }

	    public string GetDebugString()
	    {
	        // Writes six values; AbilityType prints by member name and the three floats follow it.
	        return  ID.ToString() + "," +
	                Group.ToString() + "," +
	                AbilityType.ToString() + "," +
	                BaseAbility.ToString() + "," +
	                BaseAbilityRange.ToString() + "," +
	                IncAbililty.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_AccessorySet
    //------------------------------------------------------------------------------------
    public class GDS_AccessorySet
    {
        public int                           ID;
        /// <summary>
        /// Three passive-skill ints numbered 2 to 4; the class has no Set1 field.
        /// </summary>
        public int                           Set2PassiveSkill;
        public int                           Set3PassiveSkill;
        public int                           Set4PassiveSkill;
        public string                        IconPath;
        public string                        EffectPath;


        public GDS_AccessorySet() { }

	    public string GetDebugString()
	    {
	        // IconPath and EffectPath must both be non-null; the line has six values.
	        return  ID.ToString() + "," +
	                Set2PassiveSkill.ToString() + "," +
	                Set3PassiveSkill.ToString() + "," +
	                Set4PassiveSkill.ToString() + "," +
	                IconPath.ToString() + "," +
	                EffectPath.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GachaAccessory
    //------------------------------------------------------------------------------------
    public class GDS_GachaAccessory
    {
        /// <summary>
        /// Eight list ints: one plain list per grade 1 to 5 and an _Immortal list for grades 3, 4
        /// and 5 only.
        /// </summary>
        public int                           ID;
        public int                           Grade1List;
        public int                           Grade2List;
        public int                           Grade3List;
        public int                           Grade3List_Immortal;
        public int                           Grade4List;
        public int                           Grade4List_Immortal;
        public int                           Grade5List;
        public int                           Grade5List_Immortal;


        public GDS_GachaAccessory() { }

	    public string GetDebugString()
	    {
	        // Writes nine values, each grade's plain list before its _Immortal list where one
	        // exists.
	        return  ID.ToString() + "," +
	                Grade1List.ToString() + "," +
	                Grade2List.ToString() + "," +
	                Grade3List.ToString() + "," +
	                Grade3List_Immortal.ToString() + "," +
	                Grade4List.ToString() + "," +
	                Grade4List_Immortal.ToString() + "," +
	                Grade5List.ToString() + "," +
	                Grade5List_Immortal.ToString();
	    }
    };

    //------------------------------------------------------------------------------------
    // GDS_GachaAccessoryList
    //------------------------------------------------------------------------------------
    public class GDS_GachaAccessoryList
    {
        /// <summary>
        /// Three ints pairing a ListID with an AccessoryID.
        /// </summary>
        public int                           ID;
        public int                           ListID;
        public int                           AccessoryID;


        public GDS_GachaAccessoryList() { }

	    public string GetDebugString()
	    {
	        // E.g. ID 8, ListID 2 and AccessoryID 401 give "8,2,401".
	        return  ID.ToString() + "," +
	                ListID.ToString() + "," +
	                AccessoryID.ToString();
	    }
    };

    

};
