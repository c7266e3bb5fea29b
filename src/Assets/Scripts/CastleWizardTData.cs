/*
 * Holds the thunder wizard's attack and speed levels and writes or reads them as XML. The writer
 * puts each record in a CastleWizardTData element under a currentCastleWizardTData root, passing
 * each level's text through DataEncryptDecrypt.encryData. The reader reverses this with Decrypt
 * and Convert.ToInt32, building records with ScriptableObject.CreateInstance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// CastleWizardTUpgrade fills both fields from its live levels before saving and copies them back
/// after loading.
/// </summary>
public class CastleWizardTData : ScriptableObject
{
    [XmlAttribute("CastleWizardTAttack_LV")]
    public int wizard_t_Attack_LV;
    [XmlAttribute("CastleWizardTSpd_LV")]
    public int wizard_t_Spd_LV;

    public CastleWizardTData(int wizard_t_Attack_LV, int wizard_t_Spd_LV)
    {
        this.wizard_t_Attack_LV = wizard_t_Attack_LV;
        this.wizard_t_Spd_LV = wizard_t_Spd_LV;
    }
}

public sealed class CastleWizardTDataIO
{
    public static void WriteCastleWizardTData(List<CastleWizardTData> castleWizardTDatas, string filePath)
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("currentCastleWizardTData");
        doc.AppendChild(root);

        foreach (CastleWizardTData castleWizardTData in castleWizardTDatas)
        {
            XmlElement element = doc.CreateElement("CastleWizardTData");

            // Each level becomes an attribute string. The reader looks these names up again, so
            // they must stay in step.
            element.SetAttribute("CastleWizardTAttack_LV", DataEncryptDecrypt.encryData(castleWizardTData.wizard_t_Attack_LV.ToString()));
            element.SetAttribute("CastleWizardTSpd_LV", DataEncryptDecrypt.encryData(castleWizardTData.wizard_t_Spd_LV.ToString()));

            root.AppendChild(element);
        }
        // Replaces any file already at filePath.
        doc.Save(filePath);
    }

    public static List<CastleWizardTData> ReadCastleWizardTData(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs or entities named in the file are not fetched.
        doc.XmlResolver = null;
        doc.Load(filePath);

        // Null if the root is missing, which makes the loop throw. Every child must be an element,
        // or the foreach cast fails.
        XmlElement root = doc["currentCastleWizardTData"];
        List<CastleWizardTData> castleWizardTData = new List<CastleWizardTData>();
        foreach (XmlElement element in root.ChildNodes)
        {
            CastleWizardTData data = ScriptableObject.CreateInstance<CastleWizardTData>();
            // Convert.ToInt32 throws a FormatException when the decrypted text is not a whole
            // number.
            data.wizard_t_Attack_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("CastleWizardTAttack_LV")));
            data.wizard_t_Spd_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("CastleWizardTSpd_LV")));

            castleWizardTData.Add(data);
        }

        return castleWizardTData;
    }
}
