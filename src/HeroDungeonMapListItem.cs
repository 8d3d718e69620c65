using UnityEngine;
using UnityEngine.UI;

public class HeroDungeonMapListItem : MonoBehaviour
{
    public ActorSlot actorSlot;
    public LocalizeString mapName;
    public LocalizeString difficultyText;
    public LocalizeString staminaText;
    public GameObject blindObj;

    DungeonData _dungeonData;

    /// <summary>
    /// Without a blind object assigned, the call does nothing.
    /// </summary>
    public void SetActiveBlind(bool _active)
    {
        if ( null != blindObj)
        {
            blindObj.SetActive(_active);
        }
    }
}
