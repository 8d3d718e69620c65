/*
 * Fills one row of the material selecter's list with a held hero and shows or hides the row's
 * selection mark.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;

public class TempleSubActorCombineItem : MonoBehaviour
{
	public ActorSlotUI					_actorSlot;
	public Image						_selectImage;
	public Text							_actorName;
	public Text							_actorPowerText;
	public Text							_actorPower;
	public Text							_actorEquipRuneCount;

	ActorData							_actorData = null;
	public ActorData ActorData					{ get { return _actorData; } }

	public void OnSelectActor(bool _on_select)
	{
		if (null != _selectImage)
		{
			_selectImage.gameObject.SetActive(_on_select);
		}
	}

	/// <summary>
	/// One held hero: its card, name, combat power and runes worn.
	/// </summary>
	public void Init(ActorData _actor_data)
	{
		_actorData = _actor_data;
		// The mark is cleared first. A null hero is stored, but the texts keep whatever they
		// showed before.
		OnSelectActor(false);

		if (null == _actor_data)
			return;

		if (null != _actorSlot) _actorSlot.Init(_actor_data);
		if (null != _actorName) _actorName.text = LocalizeMgr.GetLocalizeString(_actor_data.actorScript.InName);
		if (null != _actorPower) _actorPower.text = Helper_Account.ConvertGoodsNumber(_actor_data.combatPower);

		int runeCount = 0;
		// Counts occupied rune equip slots: slots {rune, empty, rune} show 2, and a hero with no
		// rune inventory shows 0.
		for (int i = 0; null != _actor_data.RuneInven && i < _actor_data.RuneInven.EquipSlots.Length; ++i)
		{
			if (null != _actor_data.RuneInven.EquipSlots[i])
				++runeCount;
		}
		if (null != _actorEquipRuneCount) _actorEquipRuneCount.text = runeCount.ToString();
	}
}
