/*
 * Stores the six key counts (lion and gorilla, each easy, normal and hard) in KeyData objects and
 * writes them to or reads them from an XML file. WriteKeyData puts one "KeyData" element per
 * object under a "currentKeyData" root, storing each nonzero count as an encrypted attribute, and
 * ReadKeyData reverses this with DataEncryptDecrypt.Decrypt. Counts of zero are left out when
 * writing and come back as the field default 0 when reading.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


/// <summary>
/// Holds one set of key counts; ReadKeyData builds it with ScriptableObject.CreateInstance and sets
/// the fields one by one.
/// </summary>
public class KeyData : ScriptableObject
{

    /// <summary>
    /// The attribute names given here are the same strings KeyDataIO uses when it builds and reads
    /// the XML by hand.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("LionKey_Easy_Num")]// 태그 안에 들어갈 속성 이름 지칭
    public int lionKey_Easy_Num;
    [System.Xml.Serialization.XmlAttribute("LionKey_Normal_Num")]// 태그 안에 들어갈 속성 이름 지칭
    public int lionKey_Normal_Num;
    [System.Xml.Serialization.XmlAttribute("LionKey_Hard_Num")]// 태그 안에 들어갈 속성 이름 지칭
    public int lionKey_Hard_Num;
    [System.Xml.Serialization.XmlAttribute("GorillaKey_Easy_Num")]// 태그 안에 들어갈 속성 이름 지칭
    public int gorillaKey_Easy_Num;
    [System.Xml.Serialization.XmlAttribute("GorillaKey_Normal_Num")]// 태그 안에 들어갈 속성 이름 지칭
    public int gorillaKey_Normal_Num;
    [System.Xml.Serialization.XmlAttribute("GorillaKey_Hard_Num")]// 태그 안에 들어갈 속성 이름 지칭
    public int gorillaKey_Hard_Num;

    //생성자 만들어두기
    public KeyData(int lionKey_Easy_Num, int lionKey_Normal_Num, int lionKey_Hard_Num, int gorillaKey_Easy_Num, int gorillaKey_Normal_Num, int gorillaKey_Hard_Num)
    {
        // Copies each argument into the field of the same name.
        this.lionKey_Easy_Num = lionKey_Easy_Num;
        this.lionKey_Normal_Num = lionKey_Normal_Num;
        this.lionKey_Hard_Num = lionKey_Hard_Num;
        this.gorillaKey_Easy_Num = gorillaKey_Easy_Num;
        this.gorillaKey_Normal_Num = gorillaKey_Normal_Num;
        this.gorillaKey_Hard_Num = gorillaKey_Hard_Num;
    }
}

/// <summary>
/// Static helpers that convert between a KeyData list and the XML file.
/// </summary>
public sealed class KeyDataIO
{

    /// <summary>
    /// Builds the whole document in memory and saves it to filePath in one step.
    /// </summary>
    public static void WriteKeyData(List<KeyData> keyDatas, string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();

        // ReadKeyData looks this root name up, so both methods must use the same string.
        XmlElement root = xmlDoc.CreateElement("currentKeyData");
        xmlDoc.AppendChild(root);

        foreach (KeyData item in keyDatas)
        {
            // Element
            XmlElement child = xmlDoc.CreateElement("KeyData");

            // Attribute
            if (item.lionKey_Easy_Num != 0)
            {
                // The count is turned into a string and passed through encryData before it is
                // stored, so the file does not hold the plain number.
                child.SetAttribute("LionKey_Easy_Num", DataEncryptDecrypt.encryData(item.lionKey_Easy_Num.ToString()));
            }

            if (item.lionKey_Normal_Num != 0)
            {
                child.SetAttribute("LionKey_Normal_Num", DataEncryptDecrypt.encryData(item.lionKey_Normal_Num.ToString()));
            }

            if (item.lionKey_Hard_Num != 0)
            {
                child.SetAttribute("LionKey_Hard_Num", DataEncryptDecrypt.encryData(item.lionKey_Hard_Num.ToString()));
            }

            if (item.gorillaKey_Easy_Num != 0)
            {
                child.SetAttribute("GorillaKey_Easy_Num", DataEncryptDecrypt.encryData(item.gorillaKey_Easy_Num.ToString()));
            }

            if (item.gorillaKey_Normal_Num != 0)
            {
                child.SetAttribute("GorillaKey_Normal_Num", DataEncryptDecrypt.encryData(item.gorillaKey_Normal_Num.ToString()));
            }

            if (item.gorillaKey_Hard_Num != 0)
            {
                child.SetAttribute("GorillaKey_Hard_Num", DataEncryptDecrypt.encryData(item.gorillaKey_Hard_Num.ToString()));
            }

            root.AppendChild(child);
        }

        // Writes the document to filePath, replacing the file if it already exists.
        xmlDoc.Save(filePath);
    }



    /// <summary>
    /// Returns one KeyData per child element of the root, in file order. An empty root gives an
    /// empty list.
    /// </summary>
    public static List<KeyData> ReadKeyData(string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.Load(filePath);

        // Gives null when the file has no "currentKeyData" root, and the loop below then throws.
        XmlElement root = xmlDoc["currentKeyData"];

        List<KeyData> keyDataList = new List<KeyData>();

        // Each child is cast to XmlElement; files written by WriteKeyData contain only KeyData
        // elements.
        foreach (XmlElement item in root.ChildNodes)
        {

            // Fields start at 0, so any attribute that is absent stays 0, matching the zero counts
            // WriteKeyData leaves out.
            KeyData keyData = ScriptableObject.CreateInstance<KeyData>();

            if (item.Attributes["LionKey_Easy_Num"] != null)
            {
                // Decrypts the attribute and parses it; Convert.ToInt32 throws if the decrypted
                // text is not an integer.
                keyData.lionKey_Easy_Num = Convert.ToInt32(DataEncryptDecrypt.Decrypt(item.GetAttribute("LionKey_Easy_Num")));
            }

            if (item.Attributes["LionKey_Normal_Num"] != null)
            {
                keyData.lionKey_Normal_Num = Convert.ToInt32(DataEncryptDecrypt.Decrypt(item.GetAttribute("LionKey_Normal_Num")));
            }

            if (item.Attributes["LionKey_Hard_Num"] != null)
            {
                keyData.lionKey_Hard_Num = Convert.ToInt32(DataEncryptDecrypt.Decrypt(item.GetAttribute("LionKey_Hard_Num")));
            }

            if (item.Attributes["GorillaKey_Easy_Num"] != null)
            {
                keyData.gorillaKey_Easy_Num = Convert.ToInt32(DataEncryptDecrypt.Decrypt(item.GetAttribute("GorillaKey_Easy_Num")));
            }

            if (item.Attributes["GorillaKey_Normal_Num"] != null)
            {
                keyData.gorillaKey_Normal_Num = Convert.ToInt32(DataEncryptDecrypt.Decrypt(item.GetAttribute("GorillaKey_Normal_Num")));
            }

            if (item.Attributes["GorillaKey_Hard_Num"] != null)
            {
                keyData.gorillaKey_Hard_Num = Convert.ToInt32(DataEncryptDecrypt.Decrypt(item.GetAttribute("GorillaKey_Hard_Num")));
            }

            // Every element adds an entry, even one with no attributes, which reads back as all
            // zeros.
            keyDataList.Add(keyData);
        }
        return keyDataList;
    }
}
