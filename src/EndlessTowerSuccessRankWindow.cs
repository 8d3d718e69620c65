/*
 * Abstract sub-window base tied to the success-rank type under the tower window; its open and
 * close steps only wait one frame and its init does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class EndlessTowerSuccessRankWindow : SubWindow {
	
	public EndlessTowerSuccessRankWindow() {}

	protected override SubWindowType GetWindowType() {
		return SubWindowType.endlessTowerSuccessRank;
	}

	protected override WindowType GetParentType() {
		return WindowType.endlessTower;
	}

	protected override void InitWindow() {

	}
	
	protected override IEnumerator OnProcess_Open() {
		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close() {
		
		yield return null;
	}
}
