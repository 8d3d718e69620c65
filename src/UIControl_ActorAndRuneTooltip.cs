using UnityEngine;
using B83.Logic.Localize;
using PolProtocol;
using ProtoDefine.GameProtocol;
using UnityEngine.UI;
using ProtoDefine.ProtoName;
using PolProtocol.GameJsonProperty;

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
