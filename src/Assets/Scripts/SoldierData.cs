/*
 * Persists soldier count values as an XML file in which every value is encrypted. SoldierData
 * holds six integers. SoldierDataIO.WriteSoldierData turns each list entry into one SoldierData
 * element under a currentSoldierData root, storing each integer as encrypted text in a named
 * attribute. ReadSoldierData reverses this by decrypting each attribute and parsing it back to an
 * integer. The attribute names written and read must stay identical, and both sides rely on
 * DataEncryptDecrypt.Decrypt undoing encryData.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class SoldierData : ScriptableObject
{

    [XmlAttribute("CastleBowCount")]
    public int castleBowCount;
    [XmlAttribute("CastleBowMaxNum")]
    public int castleBowMaxNum;
    [XmlAttribute("CreateCurrentCount")]
    public int createCurrentCount;
    [XmlAttribute("CastleWizardTCount")]
    public int castleWizard_T_Count;
    [XmlAttribute("CastleWizardFCount")]
    public int castleWizard_F_Count;
    [XmlAttribute("CastleMusketCount")]
    public int castleMusket_Count;

    /// <summary>
    /// Sets all six counts in one call; ReadSoldierData instead creates instances through
    /// ScriptableObject.CreateInstance and assigns the fields directly.
    /// </summary>
    public SoldierData(int castleBowCount, int castleBowMaxNum, int createCurrentCount,
        int castleWizard_T_Count, int castleWizard_F_Count, int castleMusket_Count)
    {
        this.castleBowCount = castleBowCount;
        this.castleBowMaxNum = castleBowMaxNum;
        this.createCurrentCount = createCurrentCount;
        this.castleWizard_T_Count = castleWizard_T_Count;
        this.castleWizard_F_Count = castleWizard_F_Count;
        this.castleMusket_Count = castleMusket_Count;
    }
}

public sealed class SoldierDataIO
{
    /// <summary>
    /// Builds the whole document in memory and writes it with one Save call, replacing any file at
    /// filePath; an empty list produces a root element with no children.
    /// </summary>
    public static void WriteSoldierData(List<SoldierData> soldierDatas, string filePath)
    {
        XmlDocument doc = new XmlDocument();
        XmlElement curSoldiersData = doc.CreateElement("currentSoldierData");
        doc.AppendChild(curSoldiersData);

        foreach (SoldierData soldierData in soldierDatas)
        {
            XmlElement xsoldierData = doc.CreateElement("SoldierData");
            // Each int is turned into text with ToString before encryption, so the reader must
            // decrypt first and only then parse with Convert.ToInt32.
            xsoldierData.SetAttribute("CastleBowCount", DataEncryptDecrypt.encryData(soldierData.castleBowCount.ToString()));
            xsoldierData.SetAttribute("CastleBowMaxNum", DataEncryptDecrypt.encryData(soldierData.castleBowMaxNum.ToString()));
            xsoldierData.SetAttribute("CreateCurrentCount", DataEncryptDecrypt.encryData(soldierData.createCurrentCount.ToString()));
            xsoldierData.SetAttribute("CastleWizardTCount", DataEncryptDecrypt.encryData(soldierData.castleWizard_T_Count.ToString()));
            xsoldierData.SetAttribute("CastleWizardFCount", DataEncryptDecrypt.encryData(soldierData.castleWizard_F_Count.ToString()));
            xsoldierData.SetAttribute("CastleMusketCount", DataEncryptDecrypt.encryData(soldierData.castleMusket_Count.ToString()));
            curSoldiersData.AppendChild(xsoldierData);
        }

        doc.Save(filePath);
    }
    public static List<SoldierData> ReadSoldierData(string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external resources the document refers to, such as a DTD, are not
        // fetched while loading.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(filePath);
        // If the root element is not named currentSoldierData, this is null and the loop below
        // throws.
        XmlElement xSoldierDatas = xmlDoc["currentSoldierData"];
        List<SoldierData> resultSoldierData = new List<SoldierData>();

        // Every child of the root is cast to XmlElement, so a non-element child such as a comment
        // makes the loop throw; each element becomes one SoldierData, in file order.
        foreach (XmlElement xsoldierData in xSoldierDatas.ChildNodes)
        {
            SoldierData soldierData = ScriptableObject.CreateInstance<SoldierData>();
            // A decrypted value that is not an integer string makes Convert.ToInt32 throw, which
            // fails the whole read.
            soldierData.castleBowCount = Convert.ToInt32(DataEncryptDecrypt.Decrypt(xsoldierData.GetAttribute("CastleBowCount")));
            soldierData.castleBowMaxNum = Convert.ToInt32(DataEncryptDecrypt.Decrypt(xsoldierData.GetAttribute("CastleBowMaxNum")));
            soldierData.createCurrentCount = Convert.ToInt32(DataEncryptDecrypt.Decrypt(xsoldierData.GetAttribute("CreateCurrentCount")));
            soldierData.castleWizard_T_Count = Convert.ToInt32(DataEncryptDecrypt.Decrypt(xsoldierData.GetAttribute("CastleWizardTCount")));
            soldierData.castleWizard_F_Count = Convert.ToInt32(DataEncryptDecrypt.Decrypt(xsoldierData.GetAttribute("CastleWizardFCount")));
            soldierData.castleMusket_Count = Convert.ToInt32(DataEncryptDecrypt.Decrypt(xsoldierData.GetAttribute("CastleMusketCount")));

            resultSoldierData.Add(soldierData);
        }

        return resultSoldierData;
    }
}
