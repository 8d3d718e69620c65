/*
 * Plays the UI sound chosen in soundType each time the Button on the same GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[DisallowMultipleComponent]
[AddComponentMenu("M3/Sound/Button")]
public partial class ButtonSound : MonoBehaviour
{
	public DefineSound.UI.UISoundType soundType;

	void Awake()
	{
		var button = GetComponent<Button>();
		if (null != button)
		{
			button.onClick.AddListener(() => { PlaySound();});
		}
	}

	void PlaySound()
	{
		SoundMgr.PlayUISound(soundType);
	}
}
