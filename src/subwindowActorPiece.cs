/*
 * Subwindow of type actorPieceEvent whose setup and open steps do nothing beyond a one-frame wait;
 * closing it stops UI sound.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using System.Collections;


using DefineSound;
using DefineSound.UI;

public class subwindowActorPiece : SubWindow
{
    public List<ActorPieceItem> WebMissionPieceItems;

    private List<ActorData> _actorList = new List<ActorData>();
    private List<GDS_ClientDefine.GDS_WebMission> gdsWebMissions = new List<GDS_ClientDefine.GDS_WebMission>();

    private DateTime _lastDateTime = new DateTime();

    protected override void InitWindow ()
    {


	}

    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }

	protected override IEnumerator OnProcess_Close()
    {
		// Stops UI sound before the close finishes.
		SoundMgr.StopUISound();
		yield return null;
	}

	protected override SubWindowType GetWindowType()
    {
		return SubWindowType.actorPieceEvent;
	}

    /// <summary>
    /// Matches actors whose bundle id is 82, in the shape of a predicate for list searches.
    /// </summary>
    private static bool onCheckActorBundleID(ActorData data)
    {
        return data.actorBundleID.Equals(82);
    }
}
