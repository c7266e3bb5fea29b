using UnityEngine;

public class MySoldierButton : MonoBehaviour
{
    public static MySoldierButton instance;

    void Awake()
    {
        instance = this;
    }

    public void ButtonOpen() { }
    public void ButtonClose() { }
}
