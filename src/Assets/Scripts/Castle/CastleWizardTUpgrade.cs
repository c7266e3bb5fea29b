/*
 * Keeps the thunder wizard's attack and speed levels, turns them into upgrade prices and stores
 * them in CastleWizardTUpgrade.xml under persistentDataPath. Awake reads any saved levels and
 * pushes them to every object tagged CastleWizardT. Start sets both levels to 1 when no file
 * exists, then draws the prices. Each upgrade button spends the player's honor or diamonds, raises
 * one level, reapplies stats, redraws, and saves both this data and the player.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CastleWizardTUpgrade : MonoBehaviour
{
    /// <summary>
    /// Set by Load; Save, Start and ResetData build the same path again instead of reading this
    /// field.
    /// </summary>
    string path;

    [Header("Castle_Wizard_Thunder")]
    public Text req_Honor_Atk_Inc_Text;
    public Text wizard_t_Attack_LV_Text;
    public int wizard_t_Attack_LV;
    public int req_wizard_t_Atk_honor;

    public Text req_Dia_Spd_Text;
    public Text wizard_t_Spd_LV_Text;
    public int wizard_t_Spd_LV;
    public int req_wizard_t_Spd_dia;

    public static CastleWizardTUpgrade instance;

    void Awake()
    {
        instance = this;
        Load();
    }

    void Start()
    {
        // Without a save file, Load changed nothing, so both levels start at 1 here; with a file
        // they keep what Load read.
        if (!File.Exists(Application.persistentDataPath + "/CastleWizardTUpgrade.xml"))
        {
            wizard_t_Attack_LV = 1;
            wizard_t_Spd_LV = 1;
        }
        ShowText();
    }

    void ShowText()
    {
        // Prices are recomputed only here, so the buttons rely on ShowText having run since the
        // last level change; e.g. attack level 5 costs 100 honor and speed level 3 costs 36
        // diamonds.
        req_wizard_t_Atk_honor = wizard_t_Attack_LV * 20;
        req_wizard_t_Spd_dia = wizard_t_Spd_LV * 12;

        wizard_t_Attack_LV_Text.text = string.Empty + wizard_t_Attack_LV;
        // Past the caps the label reads MAX: attack at 9999 and speed at 50, the same limits the
        // buttons check.
        req_Honor_Atk_Inc_Text.text = wizard_t_Attack_LV < 9999 ? string.Format("{0:n0}", req_wizard_t_Atk_honor) : "MAX";
        wizard_t_Spd_LV_Text.text = string.Empty + wizard_t_Spd_LV;
        req_Dia_Spd_Text.text = wizard_t_Spd_LV < 50 ? string.Format("{0:n0}", req_wizard_t_Spd_dia) : "MAX";
    }

    void ApplyStat()
    {
        // Every object with this tag must carry a CastleWizardController, or GetComponent returns
        // null and the call throws.
        GameObject[] wizards = GameObject.FindGameObjectsWithTag("CastleWizardT");
        for (int i = 0; i < wizards.Length; i++)
        {
            wizards[i].GetComponent<CastleWizardController>().Wizard_T_ApplyStat();
        }
    }

    public void Save()
    {
        List<CastleWizardTData> datas = new List<CastleWizardTData>();
        CastleWizardTData data = ScriptableObject.CreateInstance<CastleWizardTData>();
        data.wizard_t_Attack_LV = wizard_t_Attack_LV;
        data.wizard_t_Spd_LV = wizard_t_Spd_LV;
        datas.Add(data);

        CastleWizardTDataIO.WriteCastleWizardTData(datas, Application.persistentDataPath + "/CastleWizardTUpgrade.xml");
    }

    public void Load()
    {
        path = Application.persistentDataPath + "/CastleWizardTUpgrade.xml";

        if (File.Exists(path))
        {
            List<CastleWizardTData> datas = CastleWizardTDataIO.ReadCastleWizardTData(path);
            // Save writes a single record; if the file held several, the last one's levels would
            // win.
            for (int i = 0; i < datas.Count; i++)
            {
                wizard_t_Attack_LV = datas[i].wizard_t_Attack_LV;
                wizard_t_Spd_LV = datas[i].wizard_t_Spd_LV;
            }
            ApplyStat();
        }
    }

    public void ResetData()
    {
        if (File.Exists(Application.persistentDataPath + "/CastleWizardTUpgrade.xml"))
        {
            wizard_t_Attack_LV = 1;
            ApplyStat();
            ShowText();
            Save();
        }
    }

    public void Atk_Inc_Btn()
    {
        if (PlayerController.instance.honor >= req_wizard_t_Atk_honor && wizard_t_Attack_LV < 9999)
        {
            PlayerController.instance.honor -= req_wizard_t_Atk_honor;
            PlayerController.instance.GetHonorText();

            // ShowText runs after the increment, so the stored price is for the next level; saving
            // the player too keeps the spent currency and the new level on disk together.
            wizard_t_Attack_LV++;
            ApplyStat();
            ShowText();

            Save();
            PlayerController.instance.Save();
        }
    }

    public void Range_Inc_Btn()
    {
        // Spends diamonds to raise the speed level, up to 50.
        if (PlayerController.instance.diamond >= req_wizard_t_Spd_dia && wizard_t_Spd_LV < 50)
        {
            PlayerController.instance.diamond -= req_wizard_t_Spd_dia;
            PlayerController.instance.GetDiamondText();

            wizard_t_Spd_LV++;
            ApplyStat();
            ShowText();

            Save();
            PlayerController.instance.Save();
        }
    }
}
