using UnityEngine;

public class DiaBirdController : MonoBehaviour
{
    public static DiaBirdController instance;

    void Awake()
    {
        instance = this;
    }

    public void DiaBirdStartPosition() { }
    public void ReceiveDia() { }
}
