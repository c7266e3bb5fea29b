/*
 * Keeps the castle musket's attack and speed levels in CastleMusketUpgrade.xml under
 * persistentDataPath. Awake loads them and applies them to every object tagged CastleMusket. Start
 * sets both levels to 1 when no file exists, then fills the texts. The two buttons spend honor or
 * diamonds, raise a level, reapply, refresh the prices and save both this file and the player.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CastleMusketUpgrade : MonoBehaviour
{
    string path;

    [Header("Castle_Musket")]
    public Text req_Honor_Atk_Inc_Text;
    public Text musket_Attack_LV_Text;
    public int musket_Attack_LV;
    public int req_musket_Atk_honor;

    public Text req_Dia_Spd_Text;
    public Text musket_Spd_LV_Text;
    public int musket_Spd_LV;
    public int req_musket_Spd_dia;

    public static CastleMusketUpgrade instance;

    void Awake()
    {
        instance = this;
        Load();
    }

    void Start()
    {
        if (!File.Exists(Application.persistentDataPath + "/CastleMusketUpgrade.xml"))
        {
            musket_Attack_LV = 1;
            musket_Spd_LV = 1;
        }
        ShowText();
    }

    void ShowText()
    {
        // Prices grow linearly with level. Attack level 3 costs 15 honor, and speed level 3 costs
        // 36 diamonds.
        req_musket_Atk_honor = musket_Attack_LV * 5;
        req_musket_Spd_dia = musket_Spd_LV * 12;

        musket_Attack_LV_Text.text = string.Empty + musket_Attack_LV;
        // Shows MAX from attack level 9999 and speed level 50, the same caps the buttons check.
        req_Honor_Atk_Inc_Text.text = musket_Attack_LV < 9999 ? string.Format("{0:n0}", req_musket_Atk_honor) : "MAX";
        musket_Spd_LV_Text.text = string.Empty + musket_Spd_LV;
        req_Dia_Spd_Text.text = musket_Spd_LV < 50 ? string.Format("{0:n0}", req_musket_Spd_dia) : "MAX";
    }

    void ApplyStat()
    {
        GameObject[] muskets = GameObject.FindGameObjectsWithTag("CastleMusket");
        for (int i = 0; i < muskets.Length; i++)
        {
            // Every object with this tag must carry a CastleMusketController.
            muskets[i].GetComponent<CastleMusketController>().Musket_ApplyStat();
        }
    }

    public void Save()
    {
        List<CastleMusketData> datas = new List<CastleMusketData>();
        CastleMusketData data = ScriptableObject.CreateInstance<CastleMusketData>();
        data.musket_Attack_LV = musket_Attack_LV;
        data.musket_Spd_LV = musket_Spd_LV;
        datas.Add(data);

        CastleMusketDataIO.WriteCastleMusketData(datas, Application.persistentDataPath + "/CastleMusketUpgrade.xml");
    }

    public void Load()
    {
        path = Application.persistentDataPath + "/CastleMusketUpgrade.xml";

        if (File.Exists(path))
        {
            List<CastleMusketData> datas = CastleMusketDataIO.ReadCastleMusketData(path);
            // Save writes one entry. If the file holds several, the last one's levels win.
            for (int i = 0; i < datas.Count; i++)
            {
                musket_Attack_LV = datas[i].musket_Attack_LV;
                musket_Spd_LV = datas[i].musket_Spd_LV;
            }
            // At Awake this reaches only the muskets already in the scene.
            ApplyStat();
        }
    }

    /// <summary>
    /// Does nothing when no save exists. It resets only the attack level; the speed level stays.
    /// </summary>
    public void ResetData()
    {
        if (File.Exists(Application.persistentDataPath + "/CastleMusketUpgrade.xml"))
        {
            musket_Attack_LV = 1;
            ApplyStat();
            ShowText();
            Save();
        }
    }

    public void Atk_Inc_Btn()
    {
        // Compares against the price that the last ShowText computed. The honor is taken straight
        // from the field and the text is then refreshed.
        if (PlayerController.instance.honor >= req_musket_Atk_honor && musket_Attack_LV < 9999)
        {
            PlayerController.instance.honor -= req_musket_Atk_honor;
            PlayerController.instance.GetHonorText();

            // Level up, apply, then ShowText, which computes the next price before the save.
            musket_Attack_LV++;
            ApplyStat();
            ShowText();

            Save();
            PlayerController.instance.Save();
        }
    }

    /// <summary>
    /// Despite the name, this raises the speed level.
    /// </summary>
    public void Range_Inc_Btn()
    {
        if (PlayerController.instance.diamond >= req_musket_Spd_dia && musket_Spd_LV < 50)
        {
            PlayerController.instance.diamond -= req_musket_Spd_dia;
            PlayerController.instance.GetDiamondText();

            musket_Spd_LV++;
            ApplyStat();
            ShowText();

            Save();
            PlayerController.instance.Save();
        }
    }
}
