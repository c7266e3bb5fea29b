/*
 * Writes and reads the fire wizard's attack and speed levels as XML, one CastleWizardFData element
 * per record under a currentCastleWizardFData root. Each level is stored as text passed through
 * DataEncryptDecrypt.encryData and is restored with Decrypt and Convert.ToInt32.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public sealed class CastleWizardFDataIO
{
    public static void WriteCastleWizardFData(List<CastleWizardFData> castleWizardFDatas, string filePath)
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("currentCastleWizardFData");
        doc.AppendChild(root);

        foreach (CastleWizardFData castleWizardFData in castleWizardFDatas)
        {
            XmlElement element = doc.CreateElement("CastleWizardFData");

            element.SetAttribute("CastleWizardFAttack_LV", DataEncryptDecrypt.encryData(castleWizardFData.wizard_f_Attack_LV.ToString()));
            element.SetAttribute("CastleWizardFSpd_LV", DataEncryptDecrypt.encryData(castleWizardFData.wizard_f_Spd_LV.ToString()));

            root.AppendChild(element);
        }
        // Overwrites any file already at filePath.
        doc.Save(filePath);
    }

    public static List<CastleWizardFData> ReadCastleWizardFData(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        // No resolver, so external DTDs or entities named in the file are not fetched.
        doc.XmlResolver = null;
        doc.Load(filePath);

        // Null when the root element is missing, which makes the loop below throw.
        XmlElement root = doc["currentCastleWizardFData"];
        List<CastleWizardFData> castleWizardFData = new List<CastleWizardFData>();
        foreach (XmlElement element in root.ChildNodes)
        {
            CastleWizardFData data = ScriptableObject.CreateInstance<CastleWizardFData>();
            // These attribute names must match the ones the writer uses, or the levels do not
            // round-trip.
            data.wizard_f_Attack_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("CastleWizardFAttack_LV")));
            data.wizard_f_Spd_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("CastleWizardFSpd_LV")));

            castleWizardFData.Add(data);
        }

        return castleWizardFData;
    }
}
