using UnityEngine;

public class CastleMusketUpgrade : MonoBehaviour
{
    public static CastleMusketUpgrade instance;

    public int musket_Attack_LV;
    public int musket_Spd_LV;

    void Awake()
    {
        instance = this;
    }

    public void ResetData()
    {
    }
}
