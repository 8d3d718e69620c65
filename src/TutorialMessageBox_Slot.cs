/*
 * Holds the scene references of a tutorial message box that shows a reward item, with title,
 * description and OK-only or OK/Cancel buttons. Clear does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessageBox_Slot : MonoBehaviour 
{
	public Text        titleText      = null;
	public Text        descText       = null;

	public GameObject  type_ok        = null; 
	public GameObject  type_ok_cancel = null;

	public Text        onlyOkBtnText  = null;
	public Text        okBtnText      = null;
	public Text        cancelBtnText  = null;

	public RewardItem rewardItem      = null;
		
	public void Clear()
    {
    }
}
