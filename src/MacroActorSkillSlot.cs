/*
 * Holds one macro slot view: a hero's serial, class, element and icon, plus the shown portrait and
 * class image. The slot's position (slotIndex) is kept separately from its macro order
 * (skillSlotindex). InitSlot and Clear reset the whole object and toggle it, so an empty slot is
 * hidden rather than drawn blank.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MacroActorSkillSlot : MonoBehaviour
{
	public Image actorImage;
	public Text NumberText;
	public ActorClassUI actorClassUI; 
	public int slotIndex { get; private set; }
	public GrayUI GrayUi;
	/// <summary>
	/// Macro order of the hero in this slot; 0 means not in the macro, and any positive value means
	/// it is.
	/// </summary>
	public int skillSlotindex = 0;
	ulong _actor_serial_id = 0;
	string _actor_icon_name = string.Empty;
	GDE_ActorClass _actor_class_type = GDE_ActorClass.None;
	GDE_ActorElement _actor_element_type = GDE_ActorElement.None;

#region Getter function

	public ulong GetactorSerialId()
	{
		return _actor_serial_id;
	}

#endregion



	public void SetSlotIndex(int _slotIndex)
	{
		slotIndex = _slotIndex;
	}

	public bool InitSlot(ulong serialId, GDE_ActorClass classType,GDE_ActorElement elementType, string iconPath)
	{
		// Clear wipes the old hero and hides the object before the new values are written, so
		// nothing carries over; the object is shown again right after.
		Clear();

		UIMgr.SetActive(gameObject,true);

		_actor_serial_id            = serialId;
		_actor_icon_name            = iconPath;
		_actor_class_type           = classType;
		_actor_element_type         = elementType;
		InitSlotImage(_actor_icon_name);
		SetClassImage(_actor_class_type, _actor_element_type);
		// In the code shown this always reports success.
		return true;
	}

	public void Clear()
	{
		_actor_serial_id            = 0;
		_actor_icon_name            = string.Empty;
		_actor_class_type           = GDE_ActorClass.None;
        _actor_element_type         = GDE_ActorElement.None;

        // A cleared slot reads serial 0 with class and element None, and its object is inactive.
        UIMgr.SetActive(gameObject, false);
	}

	public bool IsUsedMacro()
	{
		return skillSlotindex > 0;
	}

	private void SetClassImage(GDE_ActorClass _classType, GDE_ActorElement _elementType)
	{
		if(null != actorClassUI)
		{
		    actorClassUI.SetClassImage(_classType, _elementType);
		}
	}	

	public void SetGray(bool _is_Gray)
	{
		if (null != GrayUi)
			GrayUi.SetGrayMaterial(_is_Gray);
	}

	void SetNumberText(int number)
	{
		if (null != NumberText)
		{
			// Numbers of 0 or below hide the label and empty its text; 3 shows "3".
			bool temp = number > 0 ? true : false;
			string num = number > 0 ? number.ToString() : string.Empty;
			UIMgr.SetActive(NumberText.gameObject, temp);
			NumberText.text = num;
		}
	}

	/// <summary>
	/// The hero's portrait, loaded through the image's asset icon.
	/// </summary>
	void InitSlotImage(string _icon_name)
	{
		if (null == actorImage)
			return;

		// Without a UIAssetIcon on the image, the portrait is left as it was.
		UIAssetIcon icon = actorImage.GetComponent<UIAssetIcon>();
		if (null != icon)
		{
			icon.iconType = UIAssetIcon.IconType.Actor;
			icon.LoadImage(_icon_name, true);
		}
	}

	/// <summary>
	/// The macro order of the slot (0 = none) and its label.
	/// </summary>
	public void SetNumber(int _number, bool _is_defense)
	{
		skillSlotindex = _number;
		SetNumberText(_number);
	}
}
