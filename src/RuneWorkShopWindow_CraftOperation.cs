using UnityEngine;
using UnityEngine.UI;
using GDS.Resource;
using PolProtocol;
using GDS.Prime.Collections;


/// <summary>
/// Declares no members, so this component carries no state or behaviour.
/// </summary>
public class RuneWorkShopWindow_CraftOperation : MonoBehaviour
{

}
