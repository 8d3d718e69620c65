/*
 * Static wrappers that pass an object straight to Unity's Destroy or DestroyObject.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public class PolObjectUtil : MonoBehaviour
{
    public static void SwitchDestroy(UnityEngine.Object obj)
    {
        UnityEngine.Object.Destroy(obj);
    }
    
    public static void SwitchDestroyObject(UnityEngine.Object obj)
    {
        UnityEngine.Object.DestroyObject(obj);
    }
}
