using UnityEngine;
using System.Collections;

public class UIControl_OptionWindow : MonoBehaviour
{
    public SubWindow_Option.OptionTapType tapType;
    public bool isClickOn = true;

    bool _isTouch = true;

    private void OnEnable()
    {
        // The delay gives SysInfo_Option time to refresh, since it updates after
        // SubWindow_Option.Init; touch is re-enabled after 1.5 seconds.
        _isTouch = isClickOn;
        // SysInfo_Option의 CurInfo의 정보가 갱신되는 시점이 SubWindow_Option의 Init보다 늦기 때문에 Delay 작업을 추가해준다.
        StartCoroutine(OnProcess_Delay());
    }

    IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(1.5f);
        _isTouch = true;
    }
}
