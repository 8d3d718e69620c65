/*
 * Caches the Text component on this object in Awake, and on each enable restarts timeleft from
 * updateInterval.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {
    
    public float updateInterval = 0.5f;
 
    private float accum;
    private int frames;
    private float timeleft;
    Text label_fps;

    void Awake ()
    {
        label_fps = GetComponent<Text>();
    }

    void OnEnable()
    {
        timeleft = updateInterval;
    }
    
}
