using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;

/// <summary>
/// One row in the combine material list, showing a single owned actor.
/// </summary>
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

	/// <summary>
	/// Toggles only the highlight image; the actor data is not touched.
	/// </summary>
	public void OnSelectActor(bool _on_select)
	{
		if (null != _selectImage)
		{
			_selectImage.gameObject.SetActive(_on_select);
		}
	}
}
