using UnityEngine;

public class SummonProbablityLink : MonoBehaviour
{
	/// <summary>
	/// Opens the draw odds popup; the returned window is not used further.
	/// </summary>
	public void OnClickOpenProbablity()
	{
		// 획득 확률.
		SubWindow_Probablity subWindow = UIWindowMgr.Get().OpenWindowType( SubWindowType.probablity ) as SubWindow_Probablity;
	}
}
