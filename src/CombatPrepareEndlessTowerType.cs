/*
 * Holds one editor-assigned Text reference and no behaviour.
 */
using ProtoBuf;
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;

public class CombatPrepareEndlessTowerType : MonoBehaviour
{
	public Text clearText;
}
