/*
 * Holds the musket's attack and speed levels and writes or reads them as XML.
 * WriteCastleMusketData puts each record in a CastleMusketData element under a
 * currentCastleMusketData root, passing each level's text through DataEncryptDecrypt.encryData.
 * ReadCastleMusketData reverses this with Decrypt and Convert.ToInt32.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class CastleMusketData : ScriptableObject
{
    [XmlAttribute("CastleMusketAttack_LV")]
    public int musket_Attack_LV;
    [XmlAttribute("CastleMusketSpd_LV")]
    public int musket_Spd_LV;

    public CastleMusketData(int musket_Attack_LV, int musket_Spd_LV)
    {
        this.musket_Attack_LV = musket_Attack_LV;
        this.musket_Spd_LV = musket_Spd_LV;
    }
}

public sealed class CastleMusketDataIO
{
    public static void WriteCastleMusketData(List<CastleMusketData> castleMusketDatas, string filePath)
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("currentCastleMusketData");
        doc.AppendChild(root);

        foreach (CastleMusketData castleMusketData in castleMusketDatas)
        {
            XmlElement element = doc.CreateElement("CastleMusketData");

            // Levels are stored as attribute strings. The reader must use these exact attribute
            // names.
            element.SetAttribute("CastleMusketAttack_LV", DataEncryptDecrypt.encryData(castleMusketData.musket_Attack_LV.ToString()));
            element.SetAttribute("CastleMusketSpd_LV", DataEncryptDecrypt.encryData(castleMusketData.musket_Spd_LV.ToString()));

            root.AppendChild(element);
        }
        // XmlDocument.Save replaces any file already at filePath.
        doc.Save(filePath);
    }

    public static List<CastleMusketData> ReadCastleMusketData(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, loading does not fetch external DTDs or entities named in the file.
        doc.XmlResolver = null;
        doc.Load(filePath);

        // If the root element is missing this is null and the loop throws. Every child of the root
        // must be an element, or the foreach cast fails.
        XmlElement root = doc["currentCastleMusketData"];
        List<CastleMusketData> castleMusketData = new List<CastleMusketData>();
        foreach (XmlElement element in root.ChildNodes)
        {
            CastleMusketData data = ScriptableObject.CreateInstance<CastleMusketData>();
            // Convert.ToInt32 throws a FormatException when the decrypted text is not a whole
            // number.
            data.musket_Attack_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("CastleMusketAttack_LV")));
            data.musket_Spd_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("CastleMusketSpd_LV")));

            castleMusketData.Add(data);
        }

        return castleMusketData;
    }
}
