/*
 * Empty component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;


public class RuneWorkShopWindow_CraftOperation : MonoBehaviour
{

}
