/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;

public class UIControl_ActorInvenWindow : MonoBehaviour
{

}
