/*
 * Publishes the latest instance statically and sets its check flag to true on Awake.
 */
using UnityEngine;

public class RespawnCheck : MonoBehaviour
{
    public bool check;
    public static RespawnCheck instance;

    void Awake()
    {
        instance = this;
        check = true;
	}
}
