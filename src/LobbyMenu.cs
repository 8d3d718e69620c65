/*
 * Shows the configured objects when other-player mode is off and hides them when it is on.
 */
using System;
using UnityEngine;

public class LobbyMenu : MonoBehaviour
{
	//---------------------------
	// Field
	//---------------------------
	public GameObject[]		objArray;


	//---------------------------
	// Method
	//---------------------------
	private void SetOtherPlayerMode (Boolean _isOn)
	{
		if(objArray != null && 0 < objArray.Length)
		{
			for(int idx = 0, cnt = objArray.Length; idx<cnt; ++idx)
			{
				objArray[idx].SetActive(!_isOn);
			}
		}
	}
}
