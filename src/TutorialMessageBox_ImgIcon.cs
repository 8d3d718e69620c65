/*
 * Holds the scene references of a tutorial message box: title, description, an OK-only or
 * OK/Cancel button group with their labels, an icon and a shop item image. Clear does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessageBox_ImgIcon : MonoBehaviour 
{
	public Text        titleText     = null;
	public Text        descText      = null;
	
	public GameObject  type_ok       = null; 
	public GameObject  type_ok_cancel= null;
	
	public Text        onlyOkBtnText = null;
	public Text        okBtnText     = null;
	public Text        cancelBtnText = null;

	public Image       imgIcon       = null;
	public Image       shopItemImage = null;

	private bool _recharge           = false;

	public void Clear()
	{
	}
}
