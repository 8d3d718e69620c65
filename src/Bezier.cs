/*
 * Evaluates a quadratic Bezier curve running from start, pulled toward via, to target. Each axis
 * is weighted by the three polynomial terms of fNormal.
 */
using UnityEngine;

public class Bezier
{
    public static Vector3 GetPosition(Vector3 start, Vector3 via, Vector3 target, float fNormal)
    {
        Vector3 buff = Vector3.zero;
        buff.x = target.x * B1(fNormal) + via.x * B2(fNormal) + start.x * B3(fNormal);
        buff.y = target.y * B1(fNormal) + via.y * B2(fNormal) + start.y * B3(fNormal);
        buff.z = target.z * B1(fNormal) + via.z * B2(fNormal) + start.z * B3(fNormal);
        return buff;
    }
    /// <summary>
    /// The weights always sum to 1. At fNormal 0.5 they are 0.25 for target, 0.5 for via and 0.25
    /// for start.
    /// </summary>
    private static float B1(float v) { return (v) * (v); }
    private static float B2(float v) { return (2 * v * (1 - v)); }
    private static float B3(float v) { return ((1 - v) * (1 - v)); }
}
