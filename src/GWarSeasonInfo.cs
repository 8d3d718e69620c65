/*
 * Client copy of the guild-war season: the player's registration, entry, rounds, wins, score and
 * grade, plus server configuration for match, ranker and season timing. Update applies a whole
 * season definition. Each player-state setter changes its value and raises
 * GuildWarMgr.eventUpdatedSeasonInfo with a matching GWarSeasonUpdate only when the value differs.
 * Configuration values are stored silently. Clear resets everything without raising events.
 */
using ProtoDefine.GameProtocol;
using System;
using UnityEngine;

public class GWarSeasonInfo
{
	public GWarSeasonInfo ()
	{
		Clear();
	}

	public Boolean isRegister { get; private set; }
	public Boolean isReserved { get; private set; }
	public int defenseEntryCount { get; private set; }
	public int round { get; private set; }
	public int state { get; private set; }
	public int win { get; private set; }
	
	public int season { get; private set; }
	public int score { get; private set; }
	public int grade { get; private set; }
	public int scoreLast { get; private set; }
	public int gradeLast { get; private set; }

	public Boolean config_IsScoreReset { get; private set; }

	public long config_MatchStart { get; private set; }
	public long config_MatchEnd { get; private set; }
	public int config_MaxRoundAttack { get; private set; }
	public int config_MaxRoundCount { get; private set; }
	public int config_MaxRoundTime { get; private set; }

	public int config_RankerCycle { get; private set; }
	public long config_RankerReset { get; private set; }

	public int config_Season { get; private set; }
	public int config_SeasonCycle { get; private set; }
	public int config_SeasonDelay { get; private set; }
	public long config_SeasonStart { get; private set; }
	public long config_SeasonEnd { get; private set; }
	
	/// <summary>
	/// Registration is open until the season's matches start.
	/// </summary>
	public long applyEndTime
	{
		get { return config_MatchStart; }
	}

	public Boolean hasRoundChance
	{
		get { return remainRoundChance > 0; }
	}

	/// <summary>
	/// Example: round 4 leaves 2 chances, so hasRoundChance is true; round 6 gives 0 and round 7
	/// gives -1, and both make hasRoundChance false.
	/// </summary>
	public int remainRoundChance
	{
		get
		{
			return 6 - round;
		}
	}

	/// <summary>
	/// No events fire here. As a result, the next Update raises an event for every player-state
	/// value that arrives different from its zero or false default.
	/// </summary>
	public void Clear ()
	{
		isRegister = false;
		isReserved = false;
		defenseEntryCount = 0;
		round = 0;
		state = 0;
		win = 0;

		season = 0;
		score = 0;
		grade = 0;
		scoreLast = 0;
		gradeLast = 0;

		config_IsScoreReset = false;
		config_MatchStart = 0;
		config_MatchEnd = 0;
		config_MaxRoundAttack = 0;
		config_MaxRoundCount = 0;
		config_MaxRoundTime = 0;
		config_RankerCycle = 0;
		config_RankerReset = 0;
		config_Season = 0;
		config_SeasonCycle = 0;
		config_SeasonDelay = 0;
		config_SeasonStart = 0;
		config_SeasonEnd = 0;
	}
	
	/// <summary>
	/// Settings first, so listeners of the season events read the new settings.
	/// </summary>
	public void Update (DefGWarSeason _season)
	{
		// A null definition changes nothing and raises no event.
		if(null == _season)
		{
			return;
		}

		Update_Config_ScoreReset(_season.isScoreReset);
		Update_Config_Match(_season.maxRoundAttack, _season.maxRoundCount, _season.maxRoundTime, _season.matchStart, _season.matchEnd);
		Update_Config_Ranker(_season.rankerCycle, _season.rankerReset);
		// Update_Season below receives the same season number, so it is kept both as configuration
		// and as player state.
		Update_Config_Season(_season.season, _season.seasonCycle, _season.seasonDelay, _season.seasonStart, _season.seasonEnd);

		// State is assigned directly, so a state change raises no event of its own.
		state = _season.state;
		Update_IsRegister(_season.isRegister);
		Update_IsReserved(_season.isReserved);
		Update_Entry(_season.entry);
		Update_Round(_season.round);
		Update_Win(_season.win);
		Update_Season(_season.season);
		Update_Score(_season.score, _season.scoreLast);
		Update_Grade(_season.grade, _season.gradeLast);
	}

	/// <summary>
	/// These public setters can also be called alone. Setting the value it already holds is a no-op
	/// with no event.
	/// </summary>
	public void Update_IsRegister (Boolean _is_register)
	{
		if(isRegister != _is_register)
		{
			isRegister = _is_register;
			DispatchEvent(GWarSeasonUpdate.Register);
		}
	}
	
	public void Update_IsReserved (Boolean _is_reserved)
	{
		if(isReserved != _is_reserved)
		{
			isReserved = _is_reserved;
			DispatchEvent(GWarSeasonUpdate.Reserved);
		}		
	}
	
	public void Update_Entry (int _entry)
	{
		if(defenseEntryCount != _entry)
		{
			defenseEntryCount = _entry;
			DispatchEvent(GWarSeasonUpdate.DefenseEntryCount);
		}		
	}

	private void Update_Round (int _round)
	{
		if(round != _round)
		{
			round = _round;
			DispatchEvent(GWarSeasonUpdate.Round);
		}		
	}
	
	private void Update_Win (int _win)
	{
		if(win != _win)
		{
			win = _win;
			DispatchEvent(GWarSeasonUpdate.Win);
		}		
	}
	
	private void Update_Season (int _season)
	{
		if(season != _season)
		{
			season = _season;
			DispatchEvent(GWarSeasonUpdate.Season);
		}
	}
	
	/// <summary>
	/// A single Score event covers both values. Example: score 100→120 and scoreLast 80→80 sets the
	/// flag once and dispatches once; if both values are unchanged, nothing is dispatched.
	/// </summary>
	private void Update_Score (int _score, int _last_score)
	{
		Boolean		is_updated	= false;

		if(score != _score)
		{
			score = _score;
			is_updated = true;
		}
		if(scoreLast != _last_score)
		{
			scoreLast = _last_score;
			is_updated = true;
		}
		
		if(is_updated)
		{
			DispatchEvent(GWarSeasonUpdate.Score);
		}
	}

	/// <summary>
	/// Works like Update_Score: one Grade event if either the current or the last grade changed.
	/// </summary>
	private void Update_Grade (int _grade, int _last_grade)
	{
		Boolean		is_updated	= false;

		if(grade != _grade)
		{
			grade = _grade;
			is_updated = true;
		}

		if(gradeLast != _last_grade)
		{
			gradeLast = _last_grade;
			is_updated = true;
		}

		if(is_updated)
		{
			DispatchEvent(GWarSeasonUpdate.Grade);
		}
	}
	
	/// <summary>
	/// The configuration setters never dispatch; their comparisons only skip writing an equal
	/// value.
	/// </summary>
	private void Update_Config_ScoreReset (Boolean _is_score_reset)
	{
		if(config_IsScoreReset != _is_score_reset)
		{
			config_IsScoreReset = _is_score_reset;
		}
	}
	
	private void Update_Config_Match (int _max_round_attack, int _max_round_count, int _max_round_time, long _match_start, long _match_end)
	{
		if(config_MaxRoundAttack != _max_round_attack)
		{
			config_MaxRoundAttack = _max_round_attack;
		}
		
		if(config_MaxRoundCount != _max_round_count)
		{
			config_MaxRoundCount = _max_round_count;
		}
		
		if(config_MaxRoundTime != _max_round_time)
		{
			config_MaxRoundTime = _max_round_time;
		}
		
		if(config_MatchStart != _match_start)
		{
			config_MatchStart = _match_start;
		}
		
		if(config_MatchEnd != _match_end)
		{
			config_MatchEnd = _match_end;
		}
	}
	
	private void Update_Config_Ranker (int _ranker_cycle, long _ranker_reset)
	{
		if(config_RankerCycle != _ranker_cycle)
		{
			config_RankerCycle = _ranker_cycle;
		}
		
		if(config_RankerReset != _ranker_reset)
		{
			config_RankerReset = _ranker_reset;
		}
	}
	
	private void Update_Config_Season (int _season, int _season_cycle, int _season_delay, long _season_start, long _season_end)
	{
		if(config_Season != _season)
		{
			config_Season = _season;
		}
		
		if(config_SeasonCycle != _season_cycle)
		{
			config_SeasonCycle = _season_cycle;
		}
		
		if(config_SeasonDelay != _season_delay)
		{
			config_SeasonDelay = _season_delay;
		}
		
		if(config_SeasonStart != _season_start)
		{
			config_SeasonStart = _season_start;
		}
		
		if(config_SeasonEnd != _season_end)
		{
			config_SeasonEnd = _season_end;
		}
	}

	private void DispatchEvent (GWarSeasonUpdate _update_type)
	{
		// The static event is null when nothing is subscribed, so it is checked before invoking.
		if(GuildWarMgr.eventUpdatedSeasonInfo != null)
		{
			GuildWarMgr.eventUpdatedSeasonInfo(_update_type);
		}
	}
}
