/*
 * Holds the two castle bow upgrade levels and stores lists of them in an XML file. Each level is
 * written as an encrypted string attribute and read back by decrypting and parsing it to an int.
 * Write and read use the same root name, element name and attribute names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The XmlAttribute names match those written by hand in CastleBowDataIO.
/// </summary>
public class CastleBowData : ScriptableObject
{
    [XmlAttribute("BowAttack_LV")]
    public int bowAttack_LV;
    [XmlAttribute("BowSpd_LV")]
    public int bowSpd_LV;
    
    public CastleBowData(int bowAttack_LV, int bowSpd_LV)
    {
        this.bowAttack_LV = bowAttack_LV;
        this.bowSpd_LV = bowSpd_LV;

    }
}

public sealed class CastleBowDataIO
{
    /// <summary>
    /// Builds a root named currentCastleBowData with one CastleBowData element per list entry; Save
    /// overwrites any existing file at filePath.
    /// </summary>
    public static void WriteCastleBowData(List<CastleBowData> castleBowDatas, string filePath)
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("currentCastleBowData");
        doc.AppendChild(root);

        foreach (CastleBowData castleBowData in castleBowDatas)
        {
            XmlElement element = doc.CreateElement("CastleBowData");

            element.SetAttribute("BowAttack_LV", DataEncryptDecrypt.encryData(castleBowData.bowAttack_LV.ToString()));
            element.SetAttribute("BowSpd_LV", DataEncryptDecrypt.encryData(castleBowData.bowSpd_LV.ToString()));

            root.AppendChild(element);
        }
        doc.Save(filePath);
    }


    /// <summary>
    /// Mirrors WriteCastleBowData: it needs the currentCastleBowData root, decrypts each attribute
    /// and parses it with Convert.ToInt32, which throws on text that is not a number.
    /// </summary>
    public static List<CastleBowData> ReadCastleBowData(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        // With XmlResolver set to null, Load does not fetch external DTDs or entities that the
        // file refers to.
        doc.XmlResolver = null;
        doc.Load(filePath);

        XmlElement root = doc["currentCastleBowData"];
        List<CastleBowData> castleBowData = new List<CastleBowData>();
        foreach (XmlElement element in root.ChildNodes)
        {
            // Instances come from CreateInstance rather than the constructor, as Unity requires
            // for ScriptableObject types.
            CastleBowData data = ScriptableObject.CreateInstance<CastleBowData>();
            data.bowAttack_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("BowAttack_LV")));
            data.bowSpd_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(element.GetAttribute("BowSpd_LV")));

            castleBowData.Add(data);
        }

        return castleBowData;
    }
}
