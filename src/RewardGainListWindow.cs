/*
 * Declares a plain reward record holding type, value and count, together with an empty window
 * behaviour.
 */
using UnityEngine;
using GDS_ClientDefine;


public class RewardData
{
    public GDE_RewardType itemType;
    public int value;
    public int count;
}
public class RewardGainListWindow : MonoBehaviour
{
}
