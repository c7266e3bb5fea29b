/*
 * colorValue climbs from 0 to 0.5 over halfCycleTime seconds, then resets and flips day. At 30
 * seconds and 60 fps, each frame adds 1/3600.
 */
using UnityEngine;

public class DayNightCycle2D : MonoBehaviour
{
    public bool day;
    public float colorValue;
    // 낮 또는 밤이 지나는 시간 (초)
    public float halfCycleTime = 30f;

    void Update()
    {
        colorValue += Time.deltaTime / halfCycleTime * 0.5f;

        if (colorValue >= 0.5f)
        {
            colorValue = 0f;
            day = !day;
        }
    }
}
