/*
 * Shows a frame rate averaged over updateInterval seconds in a label and, on request, samples it
 * for a level. Update sums per-frame rates scaled by timeScale; when the interval runs out it
 * shows accum / frames with two decimals and resets. After SetFpsCount starts a run, each interval
 * adds its rounded rate to the static FpsList until it holds 100 samples. The integer average is
 * then sent as an FPS event through GameTalkingData and kept for GetFps. The statics are shared by
 * every Fps instance.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Fps : MonoBehaviour {
    public ObscuredFloat updateInterval = 0.5F;
    public UILabel fpsText;
    private ObscuredFloat accum = 0; // FPS accumulated over the interval
    private ObscuredFloat frames = 0; // Frames drawn over the interval
    private ObscuredFloat timeleft; // Left time for current interval
    private static List<int> FpsList;
    private static int FpsCountLevel;
    private static int PreFps;

    void Start() {
        if (!fpsText) {
            Debug.LogError("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    private static bool FpsCount = false;
    void Update() {
        timeleft -= Time.deltaTime;
        // At timeScale 1, a 0.02 s frame adds 50 to accum.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0) {
            // display two fractional digits (f2 format)
            var fps = accum / frames;
            fpsText.text = "" + fps.ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;

            //自动统计FPS
            if (FpsCount) {
                // With the default 0.5 s interval, 100 samples take about 50 seconds.
                if (FpsList.Count < 100) {
                    FpsList.Add(Mathf.RoundToInt(fps));
                    if (FpsList.Count >= 100) {
                        //统计完成后自动提交
                        FpsCount = false;
                        int AVG = GetFpsAVG();
                        GameTalkingData.getInstance().OnEvent("FPS", "Num", AVG.ToString(), "Level", FpsCountLevel.ToString());
                        PreFps = AVG;
                        Debug.Log("FPS AVG :" + AVG);
                    }
                }
            }
        }
    }

    //数组求平均值
    private static int GetFpsAVG() {
        int fpsAVG = 0;
        for (int a = 0; a < FpsList.Count; a++) {
            fpsAVG += FpsList[a];
        }
        // Integer division truncates: samples summing to 5999 give 59.
        return fpsAVG / FpsList.Count;
    }

    /// <summary>
    /// 统计关卡fps
    /// </summary>
    /// <param name="Level"></param>
    public static void SetFpsCount(int Level) {
        // A call made while a run is active is ignored, so the earlier level keeps the run until
        // it completes.
        if (!FpsCount) {
            FpsCountLevel = Level;
            if (FpsList == null) {
                FpsList = new List<int>();
            }
            FpsList.Clear();
            FpsCount = true;
        }
    }

    public static int GetFps() {
        // Returns 0 until a first run has completed.
        return PreFps;
    }
}
