using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same layout as the other message boxes, without an icon.
/// </summary>
public class TutorialMessageBox_Skip : MonoBehaviour {

	//	refernce
	public Text        titleText     = null;
	public Text        descText      = null;
	
	public GameObject  type_ok       = null; 
	public GameObject  type_ok_cancel= null;
	
	public Text        onlyOkBtnText = null;
	public Text        okBtnText     = null;
	public Text        cancelBtnText = null;

	/// <summary>
	/// Shows the box with the button group of the type.
	/// </summary>
	public void Init(MessageButtonType _type)
	{
		UIMgr.SetActive(type_ok, MessageButtonType.OK == _type);
		UIMgr.SetActive(type_ok_cancel, MessageButtonType.OK != _type);
		UIMgr.SetActive(gameObject, true);
	}

	/// <summary>
	/// OK skips the tutorial: it ends as its last step ends it.
	/// </summary>
	public void OnClick_Ok()
	{
		UIMgr.SetActive(gameObject, false);
		Object.FindObjectOfType<TutorialWindow>().TutorialEnd();
	}

	/// <summary>
	/// Cancel plays the tutorial from its first step.
	/// </summary>
	public void OnClick_Cancel()
	{
		UIMgr.SetActive(gameObject, false);
		Object.FindObjectOfType<TutorialWindow>().Process_Task();
	}

	/// <summary>
	/// Has no behaviour.
	/// </summary>
	public void Clear()
	{
	}
}
