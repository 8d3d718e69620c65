/*
 * Capture settings for a sequence view: whether to capture, whether screen effects apply, and the
 * camera.
 */
using UnityEngine;



public struct SequenceViewCaptureData
{
    public bool isCapture;
    public bool useScreenEffect;
    public Camera mainCamera;
}
