/*
 * Builds a guild-war tower's log view from a PvP player definition. It copies the defender's
 * profile, turns each non-null hero into a GWarHeroInfo, and turns each non-null play into a
 * GWarDefenseLog. It then attaches player details to the logs by account and decides whether the
 * local account may still attack. Nested types keep per-hero and per-attack data. The
 * constructor's steps run in that order, and each early return skips the steps after it.
 */
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GWarTowerLog
{
	public partial class GWarHeroInfo
	{
		//---------------------------
		// Local Property
		//---------------------------
		public GDS_Actor actorScript { get; private set; }

		public int heroID { get; private set; }
		public int grade { get; private set; }
		public int level { get; private set; }
		public int awakeLevel { get; private set; }
		public int transCount { get; private set; }
		public int leaderSkill { get; private set; }

		public GWarHeroInfo (DefHeroDetail _hero)
		{
			// Grade comes from the actor data sheet row for the hero id, and is 0 when no row is
			// found.
			actorScript = GameDataSheetManager.GetData<GDS_Actor>(_hero.heroId);
			heroID = _hero.heroId;
			grade = (null != actorScript) ? actorScript.Grade : 0;
			level = _hero.level;
			awakeLevel = _hero.awakeLevel;
			transCount = _hero.transCount;
			leaderSkill = _hero.leaderSkill;
		}
	}

	public class GWarDefenseLog
	{
		//---------------------------
		// Local Field
		//---------------------------
		private GWarPlayerCL 		_gwarPlayer		= new GWarPlayerCL();


		//---------------------------
		// Local Property
		//---------------------------
		public UInt64 accountSerial { get; private set; }
		public int damage { get; private set; }
		public int score { get; private set; }
		public int kill { get; private set; }
		public int playResult { get; private set; }

		public GWarPlayerCL gwarPlayer
		{
			get { return _gwarPlayer; }
		}


		//---------------------------
		// Local Method
		//---------------------------
		public GWarDefenseLog (DefGWarPlay _play)
		{
			Clear();
			// A null play leaves every field at zero, and the log is still usable.
			if(_play == null) { return; }

			accountSerial = (ulong)_play.accountUid;
			damage = _play.damage;
			score = _play.score;
			kill = _play.kill;
			playResult = _play.playResult;
		}

		private void Clear ()
		{
			accountSerial = 0;
			damage = 0;
			score = 0;
			kill = 0;
			playResult = 0;
		}

		public void UpdatePlayerInfo (DefGWarPlayer _def_gwar_player)
		{
			// A null definition is ignored, and the player record keeps its earlier values.
			if(_def_gwar_player == null) { return; }

			_gwarPlayer.Update(_def_gwar_player);
		}
	}


	//-------------------------------------------
	private Boolean		_isAbleAttack	= false;


	//---------------------------
	// Local Property
	//---------------------------
	public UInt64 accountSerial { get; private set; }
	public int profileHeroID { get; private set; }
	public int grade { get; private set; }
	public string ninkName { get; private set; }
	public int rank { get; private set; }
	public int score { get; private set; }
	public int level { get; private set; }
	public int arenaGrade { get; private set; }
	public int arenaScore { get; private set; }

	private List<GWarHeroInfo> _heros = new List<GWarHeroInfo>();
	public List<GWarHeroInfo> heros
	{
		get { return _heros; }
	}

	private List<GWarDefenseLog> _logs = new List<GWarDefenseLog>();
	public List<GWarDefenseLog> logs
	{
		get { return _logs; }
	}

	public Boolean isAbleAttack
	{
		get { return _isAbleAttack; }
	}

	
	//---------------------------
	// Local Method
	//---------------------------
	public GWarTowerLog (DefPVPPlayer _def_pvp_player, List<DefGWarPlay> _def_play_logs, List<DefGWarPlayer> _log_players,
						int _arena_grade, int _arena_score, string _nick_name, int _level)
	{
		Clear();
		
		// With no PvP player, the object stays empty and isAbleAttack stays false.
		if(_def_pvp_player == null)
		{
			Debug.LogError("GWarTowerLog() invalid pvp player info");
			return;
		}
		
		accountSerial = (ulong)_def_pvp_player.accountUid;
		profileHeroID = _def_pvp_player.profileHeroId;
		grade = _def_pvp_player.grade;
		rank = _def_pvp_player.rank;
		score = _def_pvp_player.score;
		level = _level;
		ninkName = _nick_name;
		arenaGrade = _arena_grade;
		arenaScore = _arena_score;
		
		if(_def_pvp_player.heros != null)
		{
			int			cnt		= _def_pvp_player.heros.Count;
			for(int idx = 0; idx<cnt; ++idx)
			{
				DefHeroDetail		def_hero		= _def_pvp_player.heros[idx];
				if(def_hero == null) { continue; }
				
				GWarHeroInfo			hero_info		= new GWarHeroInfo(def_hero);
				_heros.Add(hero_info);
			}
		}
		
		// With no play logs, player details are not applied and isAbleAttack is never computed, so
		// it stays false.
		if(_def_play_logs == null)
		{
			return;
		}
		
		int			log_cnt		= _def_play_logs.Count;
		for(int idx = 0; idx<log_cnt; ++idx)
		{
			DefGWarPlay			def_log		= _def_play_logs[idx];
			if(def_log == null) { continue; }
			
			GWarDefenseLog			log_info	= new GWarDefenseLog(def_log);
			_logs.Add(log_info);
		}
		
		
		// The same holds when the player list is null: the logs exist but isAbleAttack stays
		// false.
		if(_log_players == null)
		{
			return;
		}
		
		log_cnt = _log_players.Count;
		for(int idx = 0; idx<log_cnt; ++idx)
		{
			UpdateLogPlayerInfo(_log_players[idx]);
		}	
		
		UpdateAableAttack();
	}

	private void UpdateLogPlayerInfo (DefGWarPlayer _log_player)
	{
		if(_log_player == null) { return; }
		
		// Every log with that account is updated, so one player record fills all of that account's
		// attacks.
		for(int idx = 0, cnt = _logs.Count; idx<cnt; ++idx)
		{
			GWarDefenseLog		gwar_log		= _logs[idx];
			if(gwar_log == null) { continue; }
			
			if(gwar_log.accountSerial == (ulong)_log_player.accountUid)
			{
				gwar_log.UpdatePlayerInfo(_log_player);
			}
		}
	}

	/// <summary>
	/// A tower is attacked once by each player: it stays open to me while none of its logs is mine.
	/// </summary>
	private void UpdateAableAttack ()
	{
		// Example: logs from accounts 10 and 20 while the logged-in uid is 20 gives false; logs
		// from 10 only gives true.
		_isAbleAttack = (false == _logs.Exists(log => null != log && log.accountSerial == AccountMgr.Instance.accountUid));
	}

	/// <summary>
	/// Public and also called by the constructor. It empties both lists and resets the profile
	/// fields listed here.
	/// </summary>
	public void Clear ()
	{
		accountSerial = 0;
		profileHeroID = 0;
		grade = 0;
		ninkName = String.Empty;
		rank = 0;
		score = 0;

		_heros.Clear();
		_logs.Clear();
	}
}
