/*
 * Caches guild log entries from the server for each log type and answers paging and lookup queries
 * over them. GuildPostHandler keeps two serial-keyed sorted maps, one for the System type and one
 * shared by every other type. Arrays sized by GuildLogTypeCL.End hold each type's lowest serial,
 * highest serial and a more-pages flag. Server pages go through UpdateLog into Add, which wraps
 * each DefGuildLog in a GuildPostInfo.
 */
using System.Collections.Generic;

using System.Linq;
using ProtoDefine.GameProtocol;

public class GuildPostHandler
{
	bool[] _hasMore = new bool[(int)GuildLogTypeCL.End];

	ulong[] _minSerial = new ulong[(int)GuildLogTypeCL.End];
	ulong[] _maxSerial = new ulong[(int)GuildLogTypeCL.End];

	SortedDictionary<ulong, GuildPostInfo> _guildLogDic = new SortedDictionary<ulong, GuildPostInfo>();
	SortedDictionary<ulong, GuildPostInfo> _guildPostDic = new SortedDictionary<ulong, GuildPostInfo>();


	public GuildPostHandler()
	{
		Clear();
	}

	public void Clear()
	{
		_guildLogDic.Clear();
		_guildPostDic.Clear();

		int mark_array_size = (int)GuildLogTypeCL.End;
		for (int index = 0; index < mark_array_size; ++index)
		{
			// long.MaxValue acts as the nothing-loaded value, so the first Add for a type always
			// lowers it.
			_minSerial[index] = (ulong)long.MaxValue;
			_maxSerial[index] = 0;
			_hasMore[index] = true;
		}
	}

	/// <summary>
	/// 길드 로그 재갱신.
	/// </summary>
	/// <param name="_log_type_cl"></param>
	public void ReUpdate(GuildLogTypeCL _log_type_cl)
	{
		SortedDictionary<ulong, GuildPostInfo> logDic = GetLogDic(_log_type_cl);

		// Only the map and the lowest serial are reset; the highest serial and the more-pages flag
		// keep their values. For a non-System type this also empties the entries of every other
		// non-System type, since they share one map.
		logDic.Clear();
		_minSerial[(int)_log_type_cl] = (ulong)long.MaxValue;
	}


	public bool UpdateLog (GuildLogTypeCL _log_type_cl, List<DefGuildLog> _logs)
	{
		bool result = false;

		// A null or empty reply returns true only once, on the call that turns the flag from true
		// to false; later empty replies return false.
		bool hasMore = _hasMore[(int)_log_type_cl];

		// Reset _hasMore
		if ( _logs == null )	// No DefGuildLog; no data
		{
			if ( hasMore )	// Need More; send new packet
			{
				_hasMore[(int)_log_type_cl] = false;
				return true;
			}
			else	// It means have no more; only return
			{
				return false;
			}
		}

		int logsCount = _logs.Count;
		if ( logsCount <= 0 )		// Clinet: max line is 10; Server: pagelength is 10
		{
			if ( hasMore )	// only last packet returned; count is zero
			{
				_hasMore[(int)_log_type_cl] = false;
				return true;
			}
			else
			{
				return false;
			}
		}

		// The result is true if at least one entry was new. A batch of 10 or more keeps the flag
		// true, so 10 entries allow another request and 7 end paging.
		for (int i = 0; i < logsCount; ++i)
		{
			if ( Add(_log_type_cl, _logs[i]) )
			{
				result = true;
			}
		}

		// 클라랑 서버랑 페이지 길이가 달라서 문제가 생김;
		_hasMore[(int)_log_type_cl] = (logsCount >= 10 ) ? true : false;

		return result;
	}


	public bool HasMore(GuildLogTypeCL _log_type_cl)
	{
		return _hasMore[(int)_log_type_cl];
	}


	public bool Add(GuildLogTypeCL _log_type_cl, DefGuildLog _log)
	{
		if (_log == null)
		{
			return false;
		}

		SortedDictionary<ulong, GuildPostInfo> logDic = GetLogDic(_log_type_cl);

		if (logDic.ContainsKey(_log.logUid))
		{
			return false;
		}

		// Null and duplicate entries return above, so the serial range below only moves for newly
		// stored entries.
		logDic.Add(_log.logUid, new GuildPostInfo(_log));

		int index = (int)_log_type_cl;

		if (_log.logUid > _maxSerial[index])
		{
			_maxSerial[index] = _log.logUid;
		}
		if (_log.logUid < _minSerial[index])
		{
			_minSerial[index] = _log.logUid;
		}

		RemoveLimitLog(_log_type_cl);

		return true;
	}

	/// <summary>
	/// 길드 로그 삭제.
	/// </summary>
	/// <param name="_log_type_cl"></param>
	/// <param name="_post_serial_id"></param>
	/// <returns></returns>
	public bool Remove(GuildLogTypeCL _log_type_cl, ulong _post_serial_id)
	{
		// A serial of 0 is rejected. Removal leaves the stored lowest and highest serials
		// unchanged.
		if (_post_serial_id <= 0)
		{
			return false;
		}

		SortedDictionary<ulong, GuildPostInfo> logDic = GetLogDic(_log_type_cl);

		if (logDic.ContainsKey(_post_serial_id) == false)
		{
			return false;
		}

		logDic.Remove(_post_serial_id);

		return true;
	}

	/// <summary>
	/// Only the Post type is capped. While its map holds more than 100 entries, the first key, the
	/// lowest serial, is removed, so adding a 101st entry drops the oldest serial.
	/// </summary>
	void RemoveLimitLog(GuildLogTypeCL _log_type_cl)
	{
		if (_log_type_cl == GuildLogTypeCL.Post)
		{
			SortedDictionary<ulong, GuildPostInfo> logDic = GetLogDic(_log_type_cl);

			while (logDic.Count > 100)
			{
				logDic.Remove(logDic.Keys.ToArray()[0]);
			}
		}
	}

	public ulong MinSerial(GuildLogTypeCL _log_type_cl)
	{
		return _minSerial[(int)_log_type_cl];
	}

	public ulong MaxSerial(GuildLogTypeCL _log_type_cl)
	{
		return _maxSerial[(int)_log_type_cl];
	}

	public int Count(GuildLogTypeCL _log_type_cl)
	{
		SortedDictionary<ulong, GuildPostInfo> logDic = GetLogDic(_log_type_cl);
		return logDic.Count;
	}


	/// <summary>
	/// System maps to its own dictionary; every other type, Post included, maps to the shared post
	/// dictionary.
	/// </summary>
	public SortedDictionary<ulong, GuildPostInfo> GetLogDic(GuildLogTypeCL _log_type_cl)
	{
		if (_log_type_cl == GuildLogTypeCL.System)
		{
			return _guildLogDic;
		}
		else
		{
			return _guildPostDic;
		}
	}

	public bool ExistLog(ulong _log_serial)
	{
		return _guildLogDic.ContainsKey(_log_serial);
	}

	public bool ExistPost(ulong _post_serial)
	{
		return _guildPostDic.ContainsKey(_post_serial);
	}

	public GuildPostInfo GetLog(ulong _log_serial)
	{
		if (_guildLogDic.ContainsKey(_log_serial))
		{
			return _guildLogDic[_log_serial];
		}

		return null;
	}

	public GuildPostInfo GetPost(ulong _post_serial)
	{
		if (_guildPostDic.ContainsKey(_post_serial))
		{
			return _guildPostDic[_post_serial];
		}

		return null;
	}

	public GuildPostInfo GetPostInfo(GuildLogTypeCL _log_type_cl, int _index, bool _revers = false)
	{
		if (0 > _index)
		{
			return null;
		}

		SortedDictionary<ulong, GuildPostInfo> logDic = GetLogDic(_log_type_cl);

		int count = logDic.Count;
		if (count <= 0 || count <= _index)
		{
			return null;
		}

		if (_revers == false)
		{
			return logDic.Values.ElementAt(_index);
		}

		// Values run in ascending serial order. With _revers the index counts from the end, so
		// with 5 entries index 0 returns position 4, the highest serial.
		int reverse_index = count - 1;
		reverse_index -= _index;
		return logDic.Values.ElementAt(reverse_index);
	}
}


public class GuildPostInfo
{
	public GuildPostInfo(DefGuildLog _log)
	{
		postSerialID	= _log.logUid;
		writerSerialID	= _log.accountUid;
		writeTime		= _log.logDate;
		nickName		= _log.nickname;
		accountLv		= _log.level;
		heroID			= _log.heroId;
		// Compared once, at construction, against the current account; the stored flag does not
		// follow a later account change.
		isMy			= (_log.accountUid == AccountMgr.Instance.accountUid);

		logType			= _log.logType;
		value1			= _log.value1;
		value2			= _log.value2;
		value3			= _log.value3;
	}

	public ulong	postSerialID { get; private set; }

	public ulong	writerSerialID { get; private set; }

	public long		writeTime { get; private set; }

	public string	nickName { get; private set; }

	public int		accountLv { get; private set; }

	public int		heroID { get; private set; }

	public bool		isMy { get; private set; }
	

	public int		logType { get; private set; }

	public int		value1 { get; private set;}

	public ulong	value2 { get; private set; }

	public string	value3 { get; private set; }
}
