/*
 * Keeps the fire wizard's attack and speed levels in CastleWizardFUpgrade.xml under
 * persistentDataPath. Awake loads them and applies them to every object tagged CastleWizardF.
 * Start sets both levels to 1 when no file exists, then fills the texts. The two buttons spend
 * honor or diamonds, raise a level, reapply, refresh the prices and save both this file and the
 * player.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CastleWizardFUpgrade : MonoBehaviour
{
    string path;

    [Header("Castle_Wizard_Fire")]
    public Text req_Honor_Atk_Inc_Text;
    public Text wizard_f_Attack_LV_Text;
    public int wizard_f_Attack_LV;
    public int req_wizard_f_Atk_honor;

    public Text req_Dia_Spd_Text;
    public Text wizard_f_Spd_LV_Text;
    public int wizard_f_Spd_LV;
    public int req_wizard_f_Spd_dia;

    public static CastleWizardFUpgrade instance;

    void Awake()
    {
        instance = this;
        Load();
    }

    void Start()
    {
        if (!File.Exists(Application.persistentDataPath + "/CastleWizardFUpgrade.xml"))
        {
            wizard_f_Attack_LV = 1;
            wizard_f_Spd_LV = 1;
        }
        ShowText();
    }

    void ShowText()
    {
        // Attack costs 10 honor per level, so level 3 costs 30. Speed costs 12 diamonds per level,
        // so level 3 costs 36.
        req_wizard_f_Atk_honor = wizard_f_Attack_LV * 10;
        req_wizard_f_Spd_dia = wizard_f_Spd_LV * 12;

        wizard_f_Attack_LV_Text.text = string.Empty + wizard_f_Attack_LV;
        // Shows MAX from attack level 9999 and speed level 50, matching the buttons' caps.
        req_Honor_Atk_Inc_Text.text = wizard_f_Attack_LV < 9999 ? string.Format("{0:n0}", req_wizard_f_Atk_honor) : "MAX";
        wizard_f_Spd_LV_Text.text = string.Empty + wizard_f_Spd_LV;
        req_Dia_Spd_Text.text = wizard_f_Spd_LV < 50 ? string.Format("{0:n0}", req_wizard_f_Spd_dia) : "MAX";
    }

    void ApplyStat()
    {
        GameObject[] wizards = GameObject.FindGameObjectsWithTag("CastleWizardF");
        for (int i = 0; i < wizards.Length; i++)
        {
            // Every object tagged CastleWizardF must carry a CastleWizardController. This calls
            // its fire-wizard stat method.
            wizards[i].GetComponent<CastleWizardController>().Wizard_F_ApplyStat();
        }
    }

    public void Save()
    {
        List<CastleWizardFData> datas = new List<CastleWizardFData>();
        CastleWizardFData data = ScriptableObject.CreateInstance<CastleWizardFData>();
        data.wizard_f_Attack_LV = wizard_f_Attack_LV;
        data.wizard_f_Spd_LV = wizard_f_Spd_LV;
        datas.Add(data);

        CastleWizardFDataIO.WriteCastleWizardFData(datas, Application.persistentDataPath + "/CastleWizardFUpgrade.xml");
    }

    public void Load()
    {
        path = Application.persistentDataPath + "/CastleWizardFUpgrade.xml";

        if (File.Exists(path))
        {
            List<CastleWizardFData> datas = CastleWizardFDataIO.ReadCastleWizardFData(path);
            // Only one entry is written. If there are more, the last one's levels are kept.
            for (int i = 0; i < datas.Count; i++)
            {
                wizard_f_Attack_LV = datas[i].wizard_f_Attack_LV;
                wizard_f_Spd_LV = datas[i].wizard_f_Spd_LV;
            }
            // At Awake this applies only to fire wizards already in the scene.
            ApplyStat();
        }
    }

    /// <summary>
    /// Runs only when a save file exists, and sets only the attack level back to 1.
    /// </summary>
    public void ResetData()
    {
        if (File.Exists(Application.persistentDataPath + "/CastleWizardFUpgrade.xml"))
        {
            wizard_f_Attack_LV = 1;
            ApplyStat();
            ShowText();
            Save();
        }
    }

    public void Atk_Inc_Btn()
    {
        // Uses the price from the last ShowText. The honor is subtracted from the field directly,
        // then its text is refreshed.
        if (PlayerController.instance.honor >= req_wizard_f_Atk_honor && wizard_f_Attack_LV < 9999)
        {
            PlayerController.instance.honor -= req_wizard_f_Atk_honor;
            PlayerController.instance.GetHonorText();

            // ShowText comes after the level up, so the next price and the texts match the new
            // level before saving.
            wizard_f_Attack_LV++;
            ApplyStat();
            ShowText();

            Save();
            PlayerController.instance.Save();
        }
    }

    /// <summary>
    /// This button raises the speed level, charging diamonds.
    /// </summary>
    public void Range_Inc_Btn()
    {
        if (PlayerController.instance.diamond >= req_wizard_f_Spd_dia && wizard_f_Spd_LV < 50)
        {
            PlayerController.instance.diamond -= req_wizard_f_Spd_dia;
            PlayerController.instance.GetDiamondText();

            wizard_f_Spd_LV++;
            ApplyStat();
            ShowText();

            Save();
            PlayerController.instance.Save();
        }
    }
}
