/*
 * Saves a list of TreasureData records to an XML file and loads them back, passing every value
 * through DataEncryptDecrypt on the way. WriteTreasureData builds a root element named
 * currentTreasureData with one TreasureData child per record, in list order, and stores each of
 * the 46 fields as an attribute holding the encrypted string form of the value. ReadTreasureData
 * loads the file, walks the root's children in document order, decrypts each attribute and parses
 * it into a new instance. A file round-trips only when Decrypt returns exactly the text that
 * encryData was given, and both methods must use the same attribute name for every slot.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Only static members do any work here and the class keeps no state, so a write and a later read
/// share nothing but the file path and the attribute names.
/// </summary>
public sealed class TreasureDataIO
{
    /// <summary>
    /// The constructor is empty because both methods are static and nothing needs an instance.
    /// </summary>
    public TreasureDataIO()
    {
    }

    /// <summary>
    /// Replaces the file at filePath with the whole list. An empty list still writes the root
    /// element with no children, which ReadTreasureData turns back into an empty list. A null list
    /// throws as soon as the loop starts.
    /// </summary>
    public static void WriteTreasureData(List<TreasureData> treasureDatas, string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();

        // This root name must match the lookup in ReadTreasureData exactly, because the reader
        // finds records only under currentTreasureData.
        XmlElement root = xmlDoc.CreateElement("currentTreasureData");
        xmlDoc.AppendChild(root);

        //循环起来
        foreach (TreasureData treasureData in treasureDatas)
        {
            // Each record becomes its own TreasureData element. The reader casts every child of
            // the root to XmlElement, so only elements are added here.
            XmlElement element = xmlDoc.CreateElement("TreasureData");
            

            // Concatenating a bool with an empty string gives True or False, the forms bool.Parse
            // accepts when reading, and that text is encrypted before it is set as the attribute
            // value.
            element.SetAttribute("T_hasCheck_1", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_1+""));
            element.SetAttribute("T_hasCheck_2", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_2+""));
            element.SetAttribute("T_hasCheck_3", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_3+""));
            element.SetAttribute("T_hasCheck_4", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_4+""));
            element.SetAttribute("T_hasCheck_5", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_5+""));
            element.SetAttribute("T_hasCheck_6", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_6+""));
            element.SetAttribute("T_hasCheck_7", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_7+""));
            element.SetAttribute("T_hasCheck_8", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_8+""));
            element.SetAttribute("T_hasCheck_9", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_9+""));
            element.SetAttribute("T_hasCheck_10", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_10+""));
            element.SetAttribute("T_hasCheck_11", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_11+""));
            element.SetAttribute("T_hasCheck_12", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_12+""));
            element.SetAttribute("T_hasCheck_13", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_13+""));
            element.SetAttribute("T_hasCheck_14", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_14+""));
            element.SetAttribute("T_hasCheck_15", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_15+""));
            element.SetAttribute("T_hasCheck_16", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_16+""));
            element.SetAttribute("T_hasCheck_17", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_17+""));
            element.SetAttribute("T_hasCheck_18", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_18+""));
            element.SetAttribute("T_hasCheck_19", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_19+""));
            element.SetAttribute("T_hasCheck_20", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_20+""));
            element.SetAttribute("T_hasCheck_21", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_21+""));
            element.SetAttribute("T_hasCheck_22", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_22+""));
            element.SetAttribute("T_hasCheck_23", DataEncryptDecrypt.encryData(treasureData.t_hasCheck_23+""));

            // Levels follow the same path as text. For t_3_LV = 5 the text is 5, which is
            // encrypted and saved under T_3_LV; on reading it is decrypted and int.Parse turns it
            // back into 5.
            element.SetAttribute("T_1_LV", DataEncryptDecrypt.encryData(treasureData.t_1_LV + ""));
            element.SetAttribute("T_2_LV", DataEncryptDecrypt.encryData(treasureData.t_2_LV + ""));
            element.SetAttribute("T_3_LV", DataEncryptDecrypt.encryData(treasureData.t_3_LV + ""));
            element.SetAttribute("T_4_LV", DataEncryptDecrypt.encryData(treasureData.t_4_LV + ""));
            element.SetAttribute("T_5_LV", DataEncryptDecrypt.encryData(treasureData.t_5_LV + ""));
            element.SetAttribute("T_6_LV", DataEncryptDecrypt.encryData(treasureData.t_6_LV + ""));
            element.SetAttribute("T_7_LV", DataEncryptDecrypt.encryData(treasureData.t_7_LV + ""));
            element.SetAttribute("T_8_LV", DataEncryptDecrypt.encryData(treasureData.t_8_LV + ""));
            element.SetAttribute("T_9_LV", DataEncryptDecrypt.encryData(treasureData.t_9_LV + ""));
            element.SetAttribute("T_10_LV", DataEncryptDecrypt.encryData(treasureData.t_10_LV + ""));
            element.SetAttribute("T_11_LV", DataEncryptDecrypt.encryData(treasureData.t_11_LV + ""));
            element.SetAttribute("T_12_LV", DataEncryptDecrypt.encryData(treasureData.t_12_LV + ""));
            element.SetAttribute("T_13_LV", DataEncryptDecrypt.encryData(treasureData.t_13_LV + ""));
            element.SetAttribute("T_14_LV", DataEncryptDecrypt.encryData(treasureData.t_14_LV + ""));
            element.SetAttribute("T_15_LV", DataEncryptDecrypt.encryData(treasureData.t_15_LV + ""));
            element.SetAttribute("T_16_LV", DataEncryptDecrypt.encryData(treasureData.t_16_LV + ""));
            element.SetAttribute("T_17_LV", DataEncryptDecrypt.encryData(treasureData.t_17_LV + ""));
            element.SetAttribute("T_18_LV", DataEncryptDecrypt.encryData(treasureData.t_18_LV + ""));
            element.SetAttribute("T_19_LV", DataEncryptDecrypt.encryData(treasureData.t_19_LV + ""));
            element.SetAttribute("T_20_LV", DataEncryptDecrypt.encryData(treasureData.t_20_LV + ""));
            element.SetAttribute("T_21_LV", DataEncryptDecrypt.encryData(treasureData.t_21_LV + ""));
            element.SetAttribute("T_22_LV", DataEncryptDecrypt.encryData(treasureData.t_22_LV + ""));
            element.SetAttribute("T_23_LV", DataEncryptDecrypt.encryData(treasureData.t_23_LV + ""));

            // Appending each element only after all its attributes are set keeps the child order
            // equal to the list order, and the reader reproduces that order.
            root.AppendChild(element);
        }
        // Nothing reaches the disk until this call, so an exception thrown earlier, for example
        // inside encryData, leaves any existing file unchanged.
        xmlDoc.Save(filePath);
    }


    /// <summary>
    /// Returns one new TreasureData per child element of the root, in file order. Any unreadable
    /// value throws, and no partial list is returned.
    /// </summary>
    public static List<TreasureData> ReadTreasureData(string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver set, Load does not fetch any external DTDs or entities that the file
        // references.
        xmlDoc.XmlResolver = null;
        // Load throws if the file is missing or is not well-formed XML.
        xmlDoc.Load(filePath);

        // The indexer returns the first child element named currentTreasureData. When the
        // document's root has a different name it returns null, and the loop below then throws a
        // NullReferenceException.
        XmlElement root = xmlDoc["currentTreasureData"];
        List<TreasureData> treasureDataList = new List<TreasureData>();

        // The foreach casts each child node to XmlElement. Load drops insignificant whitespace
        // between elements by default, but a comment or text node under the root would throw
        // InvalidCastException.
        foreach (XmlElement element in root.ChildNodes)
        {
            // Instances are made with ScriptableObject.CreateInstance, as Unity expects for this
            // base type. They start with false flags and zero levels until the parsed attributes
            // overwrite them.
            TreasureData treasureData = ScriptableObject.CreateInstance<TreasureData>();

            // bool.Parse ignores case and surrounding whitespace but throws FormatException for
            // any other decrypted text, so one bad flag aborts the whole read.
            treasureData.t_hasCheck_1 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_1")));
            treasureData.t_hasCheck_2 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_2")));
            treasureData.t_hasCheck_3 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_3")));
            treasureData.t_hasCheck_4 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_4")));
            treasureData.t_hasCheck_5 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_5")));
            treasureData.t_hasCheck_6 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_6")));
            treasureData.t_hasCheck_7 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_7")));
            treasureData.t_hasCheck_8 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_8")));
            treasureData.t_hasCheck_9 =  bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_9")));
            treasureData.t_hasCheck_10 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_10")));
            treasureData.t_hasCheck_11 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_11")));
            treasureData.t_hasCheck_12 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_12")));
            treasureData.t_hasCheck_13 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_13")));
            treasureData.t_hasCheck_14 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_14")));
            treasureData.t_hasCheck_15 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_15")));
            treasureData.t_hasCheck_16 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_16")));
            treasureData.t_hasCheck_17 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_17")));
            treasureData.t_hasCheck_18 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_18")));
            treasureData.t_hasCheck_19 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_19")));
            treasureData.t_hasCheck_20 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_20")));
            treasureData.t_hasCheck_21 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_21")));
            treasureData.t_hasCheck_22 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_22")));
            treasureData.t_hasCheck_23 = bool.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_hasCheck_23")));

            // int.Parse throws FormatException for non-numeric text and OverflowException for
            // values outside the int range, and either exception ends the read.
            treasureData.t_1_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_1_LV")));
            treasureData.t_2_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_2_LV")));
            treasureData.t_3_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_3_LV")));
            treasureData.t_4_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_4_LV")));
            treasureData.t_5_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_5_LV")));
            treasureData.t_6_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_6_LV")));
            treasureData.t_7_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_7_LV")));
            treasureData.t_8_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_8_LV")));
            treasureData.t_9_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_9_LV")));
            treasureData.t_10_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_10_LV")));
            treasureData.t_11_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_11_LV")));
            treasureData.t_12_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_12_LV")));
            treasureData.t_13_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_13_LV")));
            treasureData.t_14_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_14_LV")));
            treasureData.t_15_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_15_LV")));
            treasureData.t_16_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_16_LV")));
            treasureData.t_17_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_17_LV")));
            treasureData.t_18_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_18_LV")));
            treasureData.t_19_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_19_LV")));
            treasureData.t_20_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_20_LV")));
            treasureData.t_21_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_21_LV")));
            treasureData.t_22_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_22_LV")));
            treasureData.t_23_LV = int.Parse(DataEncryptDecrypt.Decrypt(element.GetAttribute("T_23_LV")));

            // The record is added only after all 46 of its fields have parsed, so the list never
            // holds a half-filled instance.
            treasureDataList.Add(treasureData);
        }

        // The list is empty when the root element has no children.
        return treasureDataList;
    }
}
