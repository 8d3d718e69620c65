/*
 * Offers the friendly-battle choice between arena and team arena, with a map id field for each set
 * in the inspector. Its helpers show or hide each mode's lock image and skip images that are not
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;
using ProtoDefine;

public class GuildSub_SelectFriendshipBattle : GuildSubWindow {

	public GameObject arenalockImageObj;
	public GameObject teamArenalockImageObj;
	public GameObject arenaObj;
	public GameObject teamArenaObj;
	int _teamArenaLevel;

	public int ArenaMapID = 1101;
	public int TeamArenaMapID = 1201;

	void SetPVPActiveLock(bool _active) {
		if(null != arenalockImageObj) {
			arenalockImageObj.SetActive(_active);
		}
	}

	void SetGuildPVPActiveLock(bool _active) {
		if(null != teamArenalockImageObj) {
			teamArenalockImageObj.SetActive(_active);
		}
	}
}
