/*
 * Scenario map row subclass that adds a button, a map type text and a drop slot. Its own Clear
 * only hides the inherited blind cover.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;


public class subScnarioMapListItem : ScenarioMapListItem
{
    /// <summary>
    /// A separate field from the base class's _mapScript of the same name.
    /// </summary>
    private GDS_ClientDefine.GDS_Map _mapScript;

    public Button _activeButton;
    public Text MapTypeText;
    public ScenarioDropSlot _DropSlot;

    private bool IsScenario = false;

    private string mainTextName = string.Empty;

    private void Clear()
    {
        blindImage.SetActive(false);
    }
}
