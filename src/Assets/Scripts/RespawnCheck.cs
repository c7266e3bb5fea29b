using UnityEngine;

public class RespawnCheck : MonoBehaviour
{
    public bool check;
    public static RespawnCheck instance;

    void Awake()
    {
        instance = this;
	}

    // Start is called before the first frame update
    void Start()
    {
        check = true;
    }
}
