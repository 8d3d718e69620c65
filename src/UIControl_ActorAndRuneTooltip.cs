using UnityEngine;
using ProtoDefine.GameProtocol;
using UnityEngine.UI;

public partial class UIControl_ActorAndRuneTooltip : MonoBehaviour
{
	/// <summary>
	/// This subscribes to slot clicks when the object is enabled.
	/// </summary>
	void OnEnable()
	{
		TouchSlotUI.eventClick += OnTouchSlot;
	}
}
