/*
 * Numbers its stage icons consecutively after StartFloor, e.g. StartFloor 10 gives floors 11, 12
 * and onward.
 */
using UnityEngine;

public class EndlessTowerStageGroup : MonoBehaviour {
    [SerializeField]
	private int StartFloor;
	[SerializeField]
	private EndlessTowerStageIconUI[] Stage;

	public void StageInit() {
		for(int i = 0; i < Stage.Length; ++i) {
			Stage[i].Init(StartFloor + i + 1);
		}
	}
}
