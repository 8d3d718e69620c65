using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

/// <summary>
/// Start and Update are empty, so this component has no behavior yet.
/// </summary>
public class GuildShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
