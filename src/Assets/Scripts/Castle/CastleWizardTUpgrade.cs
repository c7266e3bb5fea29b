using UnityEngine;

public class CastleWizardTUpgrade : MonoBehaviour
{
    public static CastleWizardTUpgrade instance;

    public int wizard_t_Attack_LV;
    public int wizard_t_Spd_LV;

    void Awake()
    {
        instance = this;
    }

    public void ResetData()
    {
    }
}
