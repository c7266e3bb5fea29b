using UnityEngine;

public class DayNightCycle2D : MonoBehaviour
{
    public bool day;
    public float colorValue;
}
