using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_LevelUpIcon : MonoBehaviour
{
    public GameObject newImage;

    void OnEnable()
    {
        // The marker is evaluated each time the icon is shown.
        SetActiveNewImage();
	}
}
