using UnityEngine;
using System.Linq;

/*  DevCheckSprite  
* 	개발용  - 스프라이트별 이름과 메모리 확인용
*	또한 FindObjectsOfTypeIncludingAssets 사용하면
*	업무양이 많을때 기기에서 손실 나오기 때문에 사용하지 않도록함. 
*/  
public class DevCheckSprite : MonoBehaviour 
{
	/// <summary>
	/// Lists every loaded sprite with its runtime memory size once each time the component is
	/// enabled, so toggling it re-runs the scan.
	/// </summary>
	void OnEnable () 
	{
		// Sorted ascending by memory, so the reverse loop below logs the largest sprites first.
		var spriteList = FindObjectsOfTypeIncludingAssets(typeof (Sprite)).OrderBy(go => Profiler.GetRuntimeMemorySize(go)).ToList();
		Debug.Log("================ Sprite name start Count : " + spriteList.Count + "================");
		int totalMemSize = 0;
		// totalMemSize is a running sum from largest to smallest; each line shows the cumulative
		// size so far, not the grand total. For example, with sprites of 300, 200 and 100 bytes it
		// logs 300, 500, 600.
		for (var i = spriteList.Count-1; i >= 0; i--) 
		{
			totalMemSize += Profiler.GetRuntimeMemorySize(spriteList[i]);
			Debug.Log(i+")Sprite name: " + spriteList[i].name + " || memory : "+Profiler.GetRuntimeMemorySize(spriteList[i])+" || memorySize :"+totalMemSize);
		}
		Debug.Log("===================================================");
	}
}
