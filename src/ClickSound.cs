/*
 * Plays the UI sound chosen in soundType when the pointer clicks this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class ClickSound : MonoBehaviour, IPointerClickHandler
{
	public DefineSound.UI.UISoundType soundType;

	public void OnPointerClick(PointerEventData eventData)
	{
		SoundMgr.PlayUISound(soundType);
	}
}
