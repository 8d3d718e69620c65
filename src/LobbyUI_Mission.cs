/*
 * Holds a reference to the mission's complete-mark object, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_Mission : MonoBehaviour
{
    public GameObject completeImage;
}
