using UnityEngine;

public class FloatingTextController : MonoBehaviour
{
    public static void CreateNormalDamageFloatingText(string text, Transform location)
    {
    }

    public static void CreatePlayerDamageFloatingText(string text, Transform location)
    {
    }

    public static void CreatePlayerRecoveryFloatingText(string text, Transform location)
    {
    }
}
