/*
 * Stops the device screen from sleeping once this component awakes.
 */
using UnityEngine;

public class ResolutionScale : MonoBehaviour
{
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
