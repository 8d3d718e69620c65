using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item/Title Ability Info UI.
/// </summary>
public class ItemAbilityInfoUI : MonoBehaviour
{
	#region .. members ..
	public Text txt_abil_name;            // ability name
	public Text txt_curr_abil;            // curr ability option
	public Text txt_next_abil;            // next ability option
	
	public GameObject arrowUPObj;         // 우측 화살표 연출
	#endregion .. members ..
	
	/// <summary>
	/// Ability Info.
	/// </summary>
	public abilityInfo AbilityInfo;
	
	/// <summary>
	/// Only hides the panel; the text fields and the arrow keep their last values.
	/// </summary>
	public void    Clear()  {
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A null arrow reference is ignored, so the prefab may leave it empty.
	/// </summary>
	public void SetArrowActive(bool _active)
	{
		if(null != arrowUPObj)
		{
			arrowUPObj.SetActive(_active);
		}
	}
}   // end class ItemAbilityInfoUI
