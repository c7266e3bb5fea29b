using UnityEngine;

public class CastleWizardFUpgrade : MonoBehaviour
{
    public static CastleWizardFUpgrade instance;

    public int wizard_f_Attack_LV;
    public int wizard_f_Spd_LV;

    void Awake()
    {
        instance = this;
    }

    public void ResetData()
    {
    }
}
