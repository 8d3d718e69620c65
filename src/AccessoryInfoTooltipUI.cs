/*
 * Passes an accessory's ability info and script on to the linked AccessorySetUI, with false as the
 * last argument. With no AccessorySetUI linked, SetInit does nothing.
 */
using UnityEngine;


public class AccessoryInfoTooltipUI : MonoBehaviour
{
    public AccessorySetUI accessorySetUI;

    protected GDS_ClientDefine.GDS_Accessory _accessoryScript;

    public void SetInit(AccessoryAbilityInfo _accessoryAbilityInfo, GDS_ClientDefine.GDS_Accessory _accessoryScript)
    {
        if (accessorySetUI != null)
        {
            accessorySetUI.Init(_accessoryAbilityInfo, _accessoryScript, false);
        }
    }
}
