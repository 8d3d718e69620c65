/*
 * Converts tutorial script text into the enum values and task objects that drive a tutorial.
 * Trigger, requirement and task strings are mapped to their enums, and CreateTask turns a task
 * type plus its value string into a BaseTutorialTask subclass. Window and sub-window names become
 * WindowType and SubWindowType values. StringToTaskType and CreateTask chain together: the string
 * picks the type, and CreateTask builds the matching task. Every lookup is an exact,
 * case-sensitive match that falls back to a None or none value when nothing matches; CreateTask
 * falls back to null.
 */
using System;

public class Helper_Tutorial
{
    public static bool IsValidType(TutorialTaskType taskType)
    {
        // Accepts integer values 0 through 20 inclusive; any other number, including -1, gives
        // false.
        if (-1 < (int)taskType && 21 > (int)taskType)
            return true;

        return false;
    }

    public static TutorialTriggerType StringToTriggerType(string sTriggerType)
    {
        // Matches the exact, case-sensitive text. A null string matches no case and returns None
        // without throwing, because a switch on a null string falls through to the end.
        switch (sTriggerType)
        {
            case "Login":               return TutorialTriggerType.Login;
            case "Rune":                return TutorialTriggerType.Rune;
            case "ReqEventID":          return TutorialTriggerType.ReqEventID;
            case "BattleStart":         return TutorialTriggerType.BattleStart;
            case "Battle":              return TutorialTriggerType.Battle;
            case "BattleEnd":           return TutorialTriggerType.BattleEnd;
            case "ChangeGold":          return TutorialTriggerType.ChangeGold;
            case "AccountLevelup":      return TutorialTriggerType.AccountLevelup;
            case "OpenWindow":          return TutorialTriggerType.OpenWindow;
            case "ActiveSkill":         return TutorialTriggerType.ActiveSkill;
            case "OpenSubWindow":       return TutorialTriggerType.OpenSubWindow;
            case "CloseSubWindow":      return TutorialTriggerType.CloseSubWindow;
            case "NotenoughStamina":    return TutorialTriggerType.NotenoughStamina;
            case "Reward":              return TutorialTriggerType.Reward;
        }
        // Any unknown text, such as "login", also ends here as None.
        return TutorialTriggerType.None;
    }

    public static TutorialRequierType StringToRequierType(string sRequierType)
    {
        // Several keys are shared with the trigger names (Login, ReqEventID, OpenWindow,
        // OpenSubWindow, CloseSubWindow, NotenoughStamina), but here each maps to the requirement
        // enum, so the same text parses differently in each method.
        switch (sRequierType)
        {
            case "Login":           return TutorialRequierType.Login;
            case "AccountLevel":    return TutorialRequierType.AccountLevel;
            case "Gold":            return TutorialRequierType.Gold;
            case "EquipRune":       return TutorialRequierType.EquipRune;
            case "ActorLevelup":    return TutorialRequierType.ActorLevelup;
            case "ActorAwake":      return TutorialRequierType.ActorAwake;
            case "ActorCombine":    return TutorialRequierType.ActorCombine;
            case "ReqEventID":      return TutorialRequierType.ReqEventID;
            case "Energy":          return TutorialRequierType.Energy;
			case "OpenWindow":		return TutorialRequierType.OpenWindow;
			case "ClearMapID" :     return TutorialRequierType.ClearMapID;
            case "CurMapID":        return TutorialRequierType.CurMapID;
            case "OpenSubWindow":   return TutorialRequierType.OpenSubWindow;
            case "TeamLevel":       return TutorialRequierType.TeamLevel;
            case "CloseSubWindow":  return TutorialRequierType.CloseSubWindow;
            case "NotenoughStamina": return TutorialRequierType.NotenoughStamina;
            case "ActiveWindow":	return TutorialRequierType.ActiveWindow;

        }
        return TutorialRequierType.None;
    }

    public static TutorialTaskType StringToTaskType(string sTaskType)
    {
		// Calls Equals on the argument, so sTaskType must not be null; a null input throws instead
		// of returning None. The first match wins, and every key equals its enum member name.
		if (sTaskType.Equals("Pause"))			    return TutorialTaskType.Pause;
        if (sTaskType.Equals("Resume"))			    return TutorialTaskType.Resume;
        if (sTaskType.Equals("L_LoadHeroImage"))    return TutorialTaskType.L_LoadHeroImage;
		if (sTaskType.Equals("R_LoadHeroImage"))	return TutorialTaskType.R_LoadHeroImage;
        if (sTaskType.Equals("UnloadHeroImage"))    return TutorialTaskType.UnloadHeroImage;
        if (sTaskType.Equals("L_OpendDialog"))	    return TutorialTaskType.L_OpendDialog;
		if (sTaskType.Equals("R_OpendDialog"))	    return TutorialTaskType.R_OpendDialog;
        if (sTaskType.Equals("CloseDialog"))        return TutorialTaskType.CloseDialog;
        if (sTaskType.Equals("TouchObject"))        return TutorialTaskType.TouchObject;
		if (sTaskType.Equals("TouchButton"))	    return TutorialTaskType.TouchButton;
        if (sTaskType.Equals("Drag"))               return TutorialTaskType.Drag;
		if (sTaskType.Equals("HighlightObject"))    return TutorialTaskType.HighlightObject;
		if (sTaskType.Equals("HelpImage"))		    return TutorialTaskType.HelpImage;
        if (sTaskType.Equals("OpenWindow"))         return TutorialTaskType.OpenWindow;
        if (sTaskType.Equals("CloseWindow"))        return TutorialTaskType.CloseWindow;
        if (sTaskType.Equals("OpenSubWindow"))      return TutorialTaskType.OpenSubWindow;
        if (sTaskType.Equals("CloseSubWindow"))     return TutorialTaskType.CloseSubWindow;
		if (sTaskType.Equals("WaitInputTouch"))	    return TutorialTaskType.WaitInputTouch;
        if (sTaskType.Equals("OpenMessageBox"))     return TutorialTaskType.OpenMessageBox;
        if (sTaskType.Equals("CloseMessageBox"))    return TutorialTaskType.CloseMessageBox;
        if (sTaskType.Equals("TutorialEnd"))        return TutorialTaskType.TutorialEnd;
        
        // Unknown text yields None, which CreateTask turns into null.
        return TutorialTaskType.None;
    }

    public static BaseTutorialTask CreateTask(TutorialTaskType taskType, string value) 
	{
        // Pause, Resume and TutorialEnd are built from the type alone and ignore value. Every
        // other task receives the raw value string to interpret itself.
        switch (taskType)
        {
            case TutorialTaskType.Pause:                return new TutorialTask_Pause(taskType);
            case TutorialTaskType.Resume:               return new TutorialTask_Resume(taskType);
            case TutorialTaskType.L_LoadHeroImage:      return new TutorialTask_L_LoadHeroImage(taskType, value);
			case TutorialTaskType.R_LoadHeroImage:		return new TutorialTask_R_LoadHeroImage(taskType, value);
			case TutorialTaskType.UnloadHeroImage:      return new TutorialTask_UnloadHeroImage(taskType, value);
            case TutorialTaskType.L_OpendDialog:        return new TutorialTask_L_OpendDialog(taskType, value);
			case TutorialTaskType.R_OpendDialog:		return new TutorialTask_R_OpendDialog(taskType, value);
			case TutorialTaskType.CloseDialog:          return new TutorialTask_CloseDialog(taskType, value);
            case TutorialTaskType.TouchObject:          return new TutorialTask_TouchObject(taskType, value);
			case TutorialTaskType.TouchButton:			return new TutorialTask_TouchButton(taskType, value);
            case TutorialTaskType.Drag:                 return new TutorialTask_Drag(taskType, value);
			case TutorialTaskType.HighlightObject:      return new TutorialTask_HighlightObject(taskType, value);
			case TutorialTaskType.HelpImage:            return new TutorialTask_HelpImage(taskType, value);
            case TutorialTaskType.OpenWindow:           return new TutorialTask_OpenWindow(taskType, value);
            case TutorialTaskType.CloseWindow:          return new TutorialTask_CloseWindow(taskType, value);
            case TutorialTaskType.OpenSubWindow:        return new TutorialTask_OpenSubWindow(taskType, value);
            case TutorialTaskType.CloseSubWindow:       return new TutorialTask_CloseSubWindow(taskType, value);
			case TutorialTaskType.WaitInputTouch:       return new TutorialTask_WaitInputTouch(taskType, value);
            case TutorialTaskType.OpenMessageBox:       return new TutorialTask_OpenMessageBox(taskType, value);
            case TutorialTaskType.CloseMessageBox:      return new TutorialTask_CloseMessageBox(taskType, value);
            case TutorialTaskType.TutorialEnd:          return new TutorialTask_TutorialEnd(taskType);
        }

        // None, and any type without a case (including an out-of-range cast), returns null, so
        // callers must check before using the task.
        return null;
    }

    public static WindowType GetWindowType(string value)
    {
        // Keys are the script's window names, which do not always equal the enum names: "Temple"
        // maps to temple and "runeWorkshopWindow_Change" maps to runeWorkShop. Matching is
        // case-sensitive, so "temple" returns none.
        switch (value)
        {
            case "adventure":           return WindowType.adventure;
            case "actorInfo":           return WindowType.actorInfo;
            case "combatPrepare":       return WindowType.combatPrepare;
            case "winReward":           return WindowType.winReward;
            case "Temple":              return WindowType.temple;
            case "SingleArenaWindow":   return WindowType.singleArena;
            case "singleArenaDefenseWindow":    return WindowType.singleArenaDefense;
            case "singleArenaPrepareWindow":    return WindowType.singleArenaPrepare;
            case "teamArenaWindow":     return WindowType.teamArena;
            case "teamArenaDefenseWindow":  return WindowType.teamArenaDefense;
            case "teamArenaPrepareWindow":  return WindowType.teamArenaPrepare;
            case "expeditionWindow":    return WindowType.expedition;
            case "expeditionPrepareWindow": return WindowType.expeditionPrepare;
            case "dailyDungeonWindow":  return WindowType.dailyDungeon;
            case "specialDungeonWindow":    return WindowType.specialDungeon;
            case "runeWorkshopWindow_Change":   return WindowType.runeWorkShop;
            case "explorationWindow_Change":    return WindowType.explorationPreparelist;
            case "explorationPrepareWindow_Change": return WindowType.explorationPrepare;
            case "ActorSelectSummonWindow":     return WindowType.actorSelect;
            case "endlesstower":        return WindowType.endlessTower;
            case "Guild":               return WindowType.guild;
        }

        // Unlisted names, and null, give none.
        return WindowType.none;
    }

    public static SubWindowType GetSubWindowType(string value)
    {
        // Most keys carry a subWindow prefix that the enum names drop, so "subWindowSuccessRank"
        // maps to successRank. "subwindowStageUnlock" must be spelled with a lower-case w to
        // match.
        switch (value)
        {
            case "adventureMap":        return SubWindowType.adventureMap;
            case "actorLevelUP":        return SubWindowType.actorLevelUP;
            case "subWindowSelectArena": return SubWindowType.selectArena;
            case "subWindowSuccessRank": return SubWindowType.successRank;
            case "subWindowDungeonDropInfo": return SubWindowType.dungeonDropInfo;
            case "subWindowActorToolTip": return SubWindowType.actorTooltip;
            case "subwindowStageUnlock": return SubWindowType.stageUnlock;
        }
        // Unknown names fall back to none.
        return SubWindowType.none;
    }
}
