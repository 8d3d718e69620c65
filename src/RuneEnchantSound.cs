/*
 * Holds a UI sound type in soundType and defines no methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RuneEnchantSound : MonoBehaviour
{
	public DefineSound.UI.UISoundType soundType;
}
