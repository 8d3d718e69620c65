using UnityEngine;
using UnityEngine.UI;
using ClientModel;

/// <summary>
/// Has no members.
/// </summary>
public class ExpeditionRewardPreviewUI : MonoBehaviour
{
}
