/*
 * A button handler that opens the acquisition rate window.
 */
using UnityEngine;

public class SummonProbablityLink : MonoBehaviour
{
	public void OnClickOpenProbablity()
	{
		// 획득 확률.
		UIMgr.OpenSubWindow( SubWindowType.probablity );
	}
}
