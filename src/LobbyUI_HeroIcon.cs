/*
 * Holds the hero icon's new-mark object; the class has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_HeroIcon : MonoBehaviour 
{
	public GameObject newImage;
}
