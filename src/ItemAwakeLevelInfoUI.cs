using UnityEngine;
using UnityEngine.UI;

public class ItemAwakeLevelInfoUI : MonoBehaviour
{
	#region .. members ..
	public Image    img_rock;           // unawake background.
	public Text     txt_rock;           // awake unawake level.
	public Image    img_unrock;         // awake background.
	public Text     txt_abil_name;      // ability name
	public Text     txt_curr_abil;      // curr ability option
	public Text     txt_next_abil;      // next ability option
	
	public GameObject arrowUPObj;  // 우측 화살표 연출
	public TweenColor tweenObj;
	#endregion .. members ..
	
	/// <summary>
	/// Ability Info.
	/// </summary>
	public abilityInfo AbilityInfo;
	
	/// <summary>
	/// 웬만하면 Reset 형태로 사용할 것.
	/// </summary>
	public void SetRock(bool bRock)
	{
		if (false == bRock)
		{
			if (null != img_rock)
				img_rock.gameObject.SetActive(true);
			
			if (null != txt_rock)
				txt_rock.gameObject.SetActive(true);
			
			if (null != img_unrock)
				img_unrock.gameObject.SetActive(false);
			
			if (null != txt_abil_name)
				txt_abil_name.gameObject.SetActive(false);

			// The locked state always stops the open tween, so it will not keep playing on a slot
			// that was reset.
			SetAbilOpenEffect(false);
		}
		else
		{
			if (null != img_rock)
				img_rock.gameObject.SetActive(false);
			
			if (null != txt_rock)
				txt_rock.gameObject.SetActive(false);
			
			if (null != img_unrock)
				img_unrock.gameObject.SetActive(true);
			
			if (null != txt_abil_name)
				txt_abil_name.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// An open ability line: its name and value; one of the main ability's type is highlighted.
	/// </summary>
	public void SetAbil(abilityInfo _info, bool _is_same)
	{
		AbilityInfo = _info;
		SetRock(true);

		if (null != txt_abil_name)
			txt_abil_name.text = LocalizeMgr.GetLocalizeString("ui_" + _info.abilityName);
		if (null != txt_curr_abil)
			txt_curr_abil.text = _info.curability;
		if (null != txt_next_abil)
			txt_next_abil.text = _info.nextability;

		SetAbilOpenEffect(_is_same);
	}

	/// <summary>
	/// Only the locked text changes; its visibility depends on SetRock.
	/// </summary>
	public void SetRockText(string sDesc)
	{
		if (null != txt_rock)
		{
			txt_rock.text = sDesc;
		}
	}
	
	public void SetActiveEffect(bool _isUnRock)
	{
	}
	
	public void SetArrowActive(bool _active)
	{
		if(null != arrowUPObj)
		{
			arrowUPObj.SetActive(_active);
		}
	}

	/// <summary>
	/// Enabling or disabling the TweenColor component starts or pauses the highlight; a null
	/// reference is ignored.
	/// </summary>
	public void SetAbilOpenEffect(bool _open)
	{
		if (null != tweenObj)
		{
			tweenObj.enabled = _open;
		}
	}	
}   // end class ItemAwakeLevelInfoUI
