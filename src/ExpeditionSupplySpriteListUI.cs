/*
 * Maps a supply type to the sprite assigned in the inspector for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionSupplySpriteListUI : MonoBehaviour
{
    public Sprite sprFirstAid;
    public Sprite sprStunGrenade;
    public Sprite sprFlare;

    public Sprite GetSprite(GDE_SupplyType _type)
    {
        switch (_type)
        {
            case GDE_SupplyType.FirstAid:
                return sprFirstAid;
            case GDE_SupplyType.StunGrenade:
                return sprStunGrenade;
            case GDE_SupplyType.Flare:
                return sprFlare;

            // Unlisted types return null, so callers need a check.
            default: return null;
        }
    }
}
