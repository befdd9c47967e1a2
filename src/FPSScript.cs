/*
 * Shows a frame-rate readout through OnGUI, recomputed from unscaled real time once per update
 * interval.
 */
using UnityEngine;

public class FPSScript : MonoBehaviour
{

    public float updateInterval = 0.5F;

    float lastInterval;
    int frames = 0;
    float fps;

    public bool isViewFpsRate = true;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {     
        // Display the FPS.
        if (isViewFpsRate)
            GUILayout.Label("<color=white><size=15>" + fps.ToString("f2") + "</size></color>");
    }

    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        // The rate is averaged over the window: 30 frames counted once 0.5 s has passed gives 30 /
        // 0.5 = 60, and the counter then restarts from this moment.
        if (timeNow > lastInterval + updateInterval)
        {
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
