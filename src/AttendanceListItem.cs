using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AttendanceListItem : MonoBehaviour
{
    public Animator clearAni;  
    public GameObject todayEffectImage;

    public RewardItem rewardItem;
    public Text dayText;
    
    //--------------------------------
    private GDS_ClientDefine.GDS_Check_Attendance _attendanceScript = null;

    //--------------------------------

    private IEnumerator OnProcess_Ani()
    {
        // The clear animation starts half a second after this coroutine begins.
        yield return new WaitForSeconds(0.5f);
        clearAni.enabled = true;
    }
}
