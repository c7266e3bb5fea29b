/*
 * Keeps the castle bow's attack and speed upgrade levels, shows their levels and costs in UI text,
 * and spends player honor or diamonds to raise them. Levels persist in CastleBowUpgrade.xml under
 * persistentDataPath through CastleBowDataIO. After each change, every object tagged CastleBow has
 * ApplyStat called so its CastleBowController picks up the new levels. Costs are always derived
 * from the level: attack costs level × 5 honor and speed costs level × 12 diamonds.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CastleBowUpgrade : MonoBehaviour
{
    string path;

    [Header("Castle_Bow_Soldier")]
    public Text req_Honor_Atk_Inc_Text;
    public Text bowAttack_LV_Text;
    public int bowAttack_LV;
    public int req_bowAtk_honor;

    public Text req_Dia_Spd_Text;
    public Text bowSpd_LV_Text;
    public int bowSpd_LV;
    public int req_bowSpd_dia;

    /// <summary>
    /// Set in Awake so that controllers reading it in their Start find it; if several instances
    /// exist, the last one to wake wins.
    /// </summary>
    public static CastleBowUpgrade instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // No save file means a first run: both levels start at 1, so the costs start at 5 honor
        // and 12 diamonds.
        if (!File.Exists(Application.persistentDataPath + "/CastleBowUpgrade.xml"))
        {
            bowAttack_LV = 1;
            req_bowAtk_honor = 1;

            req_bowAtk_honor = bowAttack_LV * 5;
            bowAttack_LV_Text.text = string.Empty + bowAttack_LV;
            // The {0:n0} format adds group separators and no decimals, e.g. 12000 becomes "12,000"
            // under an English culture.
            req_Honor_Atk_Inc_Text.text = string.Empty + string.Format("{0:n0}", req_bowAtk_honor);

            bowSpd_LV = 1;
            req_bowSpd_dia = 1;

            req_bowSpd_dia = bowSpd_LV * 12;
            bowSpd_LV_Text.text = string.Empty + bowSpd_LV;
            req_Dia_Spd_Text.text = string.Empty + string.Format("{0:n0}", req_bowSpd_dia);
        }
        else
        {
            Load();
            bowAttack_LV_Text.text = string.Empty + bowAttack_LV;
            bowSpd_LV_Text.text = string.Empty + bowSpd_LV;

            req_bowAtk_honor = bowAttack_LV * 5;
            req_bowSpd_dia = bowSpd_LV * 12;

            req_Honor_Atk_Inc_Text.text = string.Empty + string.Format("{0:n0}", req_bowAtk_honor);
            req_Dia_Spd_Text.text = string.Empty + string.Format("{0:n0}", req_bowSpd_dia);

            // Speed is capped at 50, so a loaded level of 50 shows MAX instead of a price.
            if (bowSpd_LV.Equals(50))
            {
                req_Dia_Spd_Text.text = "MAX";
            }
        }
    }

    public void Save()
    {
        List<CastleBowData> datas = new List<CastleBowData>();
        CastleBowData data = CastleBowData.CreateInstance<CastleBowData>();

        data.bowAttack_LV = bowAttack_LV;
        data.bowSpd_LV = bowSpd_LV;

        datas.Add(data);

        CastleBowDataIO.WriteCastleBowData(datas, Application.persistentDataPath + "/CastleBowUpgrade.xml");
    }

    /// <summary>
    /// Path is only assigned when the file exists, and once set it keeps that value on later calls.
    /// After loading, every CastleBow object reapplies its stats.
    /// </summary>
    public void Load()
    {

        if (File.Exists(Application.persistentDataPath + "/CastleBowUpgrade.xml"))
        {
            path = Application.persistentDataPath + "/CastleBowUpgrade.xml";
        }

        if (path != null)
        {
            List<CastleBowData> datas = CastleBowDataIO.ReadCastleBowData(path);

            // If the file holds several entries, the last one wins.
            for (int i = 0; i < datas.Count; i++)
            {
                bowAttack_LV = datas[i].bowAttack_LV;
                bowSpd_LV = datas[i].bowSpd_LV;
            }

            GameObject[] Castle_Bow = GameObject.FindGameObjectsWithTag("CastleBow");

            for (int i = 0; i < Castle_Bow.Length; i++)
            {
                Castle_Bow[i].GetComponent<CastleBowController>().ApplyStat();
            }
        }
    }

    /// <summary>
    /// Resets only the attack level to 1, and only when a save file exists; the speed level and its
    /// cost stay as they were. Saves, then pushes the stats to every bow.
    /// </summary>
    public void ResetData()
    {
        if (File.Exists(Application.persistentDataPath + "/CastleBowUpgrade.xml"))
        {
            bowAttack_LV = 1;
            bowAttack_LV_Text.text = string.Empty + bowAttack_LV;
            req_bowAtk_honor = bowAttack_LV * 5;
            req_Honor_Atk_Inc_Text.text = string.Empty + string.Format("{0:n0}", req_bowAtk_honor);
            Save();

            GameObject[] Bows = GameObject.FindGameObjectsWithTag("CastleBow");
            for (int i = 0; i < Bows.Length; i++)
            {
                Bows[i].GetComponent<CastleBowController>().ApplyStat();
            }
        }
    }

    /// <summary>
    /// If the player lacks honor, nothing changes, even at the cap. The order matters: pay, raise
    /// the level, call ApplyStat (which reads the new level), then recompute the cost from it and
    /// save both this and the player. Example: at level 4 it pays 20 honor, becomes level 5 and the
    /// next cost is 25.
    /// </summary>
    public void Atk_Inc_Btn()
    {
        if (PlayerController.instance.honor >= req_bowAtk_honor)
        {
            if (bowAttack_LV < 9999)
            {
                PlayerController.instance.honor -= req_bowAtk_honor;
                PlayerController.instance.GetHonorText();

                bowAttack_LV++;

                GameObject[] Bows = GameObject.FindGameObjectsWithTag("CastleBow");
                for (int i = 0; i < Bows.Length; i++)
                {
                    Bows[i].GetComponent<CastleBowController>().ApplyStat();
                }

                bowAttack_LV_Text.text = string.Empty + bowAttack_LV;
                req_bowAtk_honor = bowAttack_LV * 5;
                req_Honor_Atk_Inc_Text.text = string.Empty + string.Format("{0:n0}", req_bowAtk_honor);

                Save();
                PlayerController.instance.Save();
            }
            else
            {
                req_Honor_Atk_Inc_Text.text = "Max";
            }
        }
    }

    /// <summary>
    /// Raises the speed level, bowSpd_LV, for diamonds and caps it at 50. Example: at level 49 it
    /// pays 588 diamonds, reaches 50, and the text then shows MAX instead of the 600 computed for
    /// the next step.
    /// </summary>
    public void Range_Inc_Btn()
    {
        if (PlayerController.instance.diamond >= req_bowSpd_dia)
        {
            if (bowSpd_LV < 50)
            {
                PlayerController.instance.diamond -= req_bowSpd_dia;
                PlayerController.instance.GetDiamondText();

                bowSpd_LV++;

                GameObject[] Bows = GameObject.FindGameObjectsWithTag("CastleBow");
                for (int i = 0; i < Bows.Length; i++)
                {
                    Bows[i].GetComponent<CastleBowController>().ApplyStat();
                }

                bowSpd_LV_Text.text = string.Empty + bowSpd_LV;
                req_bowSpd_dia = bowSpd_LV * 12;
                req_Dia_Spd_Text.text = string.Empty + string.Format("{0:n0}", req_bowSpd_dia);
                Save();
                PlayerController.instance.Save();

                if (bowSpd_LV.Equals(50))
                {
                    req_Dia_Spd_Text.text = "MAX";
                }
            }
            else
            {
                req_Dia_Spd_Text.text = "MAX";
            }
        }
    }

}
