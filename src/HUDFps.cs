/*
 * Optional FPS display on a UI Text. It averages per-frame rates over windows of updateInterval
 * seconds and shows each window's value. At game over, it shows the average and minimum. Recording
 * starts 2 seconds after Start, and the game-over event stops it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;


[RequireComponent(typeof(Text))]
public class HUDFps : MonoBehaviour {
    public float updateInterval = 0.5f;

    // FPS accumulated over the interval
    private float accum = 0;
    private int frames = 0;
    // Frames drawn over the interval
    private float timeleft;
    // Left time for current interval

    Text lbl;
    List<float> fpsList = new List<float>();
    float minFPS = 80f;
    float avg;
    bool firstFrame = true;
    bool logFPSData;
    bool recording;

    void Start() {
        // With logFPSData false, the component disables itself, so Update never runs and no
        // game-over handler is added.
        if (!logFPSData) {
            enabled = false;
        } else {
            if (!lbl) lbl = GetComponent<Text>();
            if (!lbl) lbl = gameObject.AddComponent<Text>();

            timeleft = updateInterval;

            InGameEvents.OnGameOver += InGameEvents_OnGameOver;

            StartCoroutine(WaitAndStartRecording(2f));
        }
    }

    IEnumerator WaitAndStartRecording(float delay) {
        yield return new WaitForSeconds(delay);

        StartRecording();
    }

    void StartRecording() {
        recording = true;
    }

    void InGameEvents_OnGameOver(GameResults obj) {
        // Unsubscribes first, so the summary runs once per subscription.
        InGameEvents.OnGameOver -= InGameEvents_OnGameOver;

        CleanUp();
    }

    void Update() {
        if (!recording) return;
        timeleft -= Time.deltaTime;
        // Adds this frame's rate scaled by timeScale; deltaTime 0.02 at timeScale 1 adds 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0) {
            // Mean of the per-frame rates in the window; 25 frames of 50 give 1250 / 25 = 50.
            var fps = accum / frames;

            // The first window is dropped without resetting the counters, so the next frame closes
            // a window that still includes these frames.
            if (!firstFrame) {
                // minFPS starts at 80, so windows above 80 leave it at 80.
                if (fps < minFPS) minFPS = fps;

                fpsList.Add(fps);

                string format = System.String.Format("{0:F2} FPS", fps);
                lbl.text = format;

                timeleft = updateInterval;
                accum = 0.0f;
                frames = 0;
            } else firstFrame = false;
        }
    }

    void CleanUp() {

        recording = false;

        float total = 0f;
        for (int i = 0; i < fpsList.Count; i++) {
            total += fpsList[i];
        }

        // With no windows recorded, this is 0 / 0 and avg becomes NaN.
        avg = total / fpsList.Count;

        lbl.text = "AVG: " + avg + "\n" + " MIN: " + minFPS;

        StringBuilder sb = new StringBuilder();

        if (logFPSData) {
            for (int i = 0; i < fpsList.Count; i++) {
                sb.Append(fpsList[i].ToString("n2"));
                sb.Append(",");
            }
        }
    }
}
