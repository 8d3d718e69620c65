using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 딜레이 후 꺼지는 UI, AnimationEvent로만 실행할 경우 다음번 실행 시 시작되지 않는다
/// </summary>
public class DelayActiveObject : MonoBehaviour
{
    /// <summary>
    /// Time in seconds, scaled by Time.timeScale, before the object turns itself off.
    /// </summary>
    public float delayTime = 3f;

	void OnEnable()
	{
        // The timer restarts on every enable, and disabling the object stops the running
        // coroutine.
        StartCoroutine(OnProcess_Delay());

    }

	IEnumerator OnProcess_Delay()
	{
        yield return new WaitForSeconds(delayTime);
        gameObject.SetActive(false);
    }
}
