/*
 * Saves a list of SkillData objects to an XML file and loads them back. WriteSkillData creates one
 * SkillData element per object under a currentSkillData root. It turns each object's 21 values
 * into strings, passes each through DataEncryptDecrypt.encryData and stores it as an attribute.
 * The 21 values are three equip flags plus, for each of three weapon groups, three skills that
 * each have a held flag and a level. ReadSkillData reverses this: it runs each attribute through
 * DataEncryptDecrypt.Decrypt and parses the result into a new SkillData instance. The two methods
 * are tied only by the attribute names, which must match exactly on both sides, and by the static
 * fields below that reading uses as parse targets.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public sealed class SkillDataIO
{
    /// <summary>
    /// These static fields serve only as out targets for TryParse in ReadSkillData and are
    /// overwritten on every parse. After a call, each one holds the value from the last element
    /// read, or false/0 where that parse failed.
    /// </summary>
    private static bool equipCheck1;
    private static bool equipCheck2;
    private static bool equipCheck3;

    private static bool oneSwordSkill1_hasCheck;
    private static int oneSwordSkill1_Lv;
    private static bool oneSwordSkill2_hasCheck;
    private static int oneSwordSkill2_Lv;
    private static bool oneSwordSkill3_hasCheck;
    private static int oneSwordSkill3_Lv;

    private static bool lancerSkill1_hasCheck;
    private static int lancerSkill1_Lv;

    private static bool lancerSkill2_hasCheck;
    private static int lancerSkill2_Lv;

    private static bool lancerSkill3_hasCheck;
    private static int lancerSkill3_Lv;

    private static bool longBowSkill1_hasCheck;
    private static int longBowSkill1_Lv;

    private static bool longBowSkill2_hasCheck;
    private static int longBowSkill2_Lv;

    private static bool longBowSkill3_hasCheck;
    private static int longBowSkill3_Lv;

    /// <summary>
    /// Builds the whole document in memory and writes it with one Save, replacing any file already
    /// at filePath. An empty list still produces a file holding only an empty currentSkillData
    /// root, which ReadSkillData turns back into an empty list.
    /// </summary>
    public static void WriteSkillData(List<SkillData> skillDatas, string filePath)
    {

        XmlDocument xmlDoc = new XmlDocument();
        XmlElement root = xmlDoc.CreateElement("currentSkillData");
        xmlDoc.AppendChild(root);

        foreach (var data in skillDatas)
        {
            XmlElement element = xmlDoc.CreateElement("SkillData");

            // bool.ToString yields "True" or "False", which bool.TryParse accepts when reading.
            // Each attribute name here must match the one ReadSkillData looks up letter for
            // letter, or that value is not restored.
            element.SetAttribute("EquipCheck1", DataEncryptDecrypt.encryData(data.equipCheck1.ToString()));
            element.SetAttribute("EquipCheck2", DataEncryptDecrypt.encryData(data.equipCheck2.ToString()));
            element.SetAttribute("EquipCheck3", DataEncryptDecrypt.encryData(data.equipCheck3.ToString()));

            element.SetAttribute("OneSwordSkill1_hasCheck", DataEncryptDecrypt.encryData(data.oneSwordSkill1_hasCheck.ToString()));
            // Levels are written with int.ToString, so 3 becomes "3", and are read back with
            // int.TryParse.
            element.SetAttribute("OneSwordSkill1_Lv", DataEncryptDecrypt.encryData(data.oneSwordSkill1_Lv.ToString()));
            element.SetAttribute("OneSwordSkill2_hasCheck", DataEncryptDecrypt.encryData(data.oneSwordSkill2_hasCheck.ToString()));
            element.SetAttribute("OneSwordSkill2_Lv", DataEncryptDecrypt.encryData(data.oneSwordSkill2_Lv.ToString()));
            element.SetAttribute("OneSwordSkill3_hasCheck", DataEncryptDecrypt.encryData(data.oneSwordSkill3_hasCheck.ToString()));
            element.SetAttribute("OneSwordSkill3_Lv", DataEncryptDecrypt.encryData(data.oneSwordSkill3_Lv.ToString()));

            element.SetAttribute("LancerSkill1_hasCheck", DataEncryptDecrypt.encryData(data.lancerSkill1_hasCheck.ToString()));
            element.SetAttribute("LancerSkill1_Lv", DataEncryptDecrypt.encryData(data.lancerSkill1_Lv.ToString()));
            element.SetAttribute("LancerSkill2_hasCheck", DataEncryptDecrypt.encryData(data.lancerSkill2_hasCheck.ToString()));
            element.SetAttribute("LancerSkill2_Lv", DataEncryptDecrypt.encryData(data.lancerSkill2_Lv.ToString()));
            element.SetAttribute("LancerSkill3_hasCheck", DataEncryptDecrypt.encryData(data.lancerSkill3_hasCheck.ToString()));
            element.SetAttribute("LancerSkill3_Lv", DataEncryptDecrypt.encryData(data.lancerSkill3_Lv.ToString()));

            element.SetAttribute("LongBowSkill1_hasCheck", DataEncryptDecrypt.encryData(data.longBowSkill1_hasCheck.ToString()));
            element.SetAttribute("LongBowSkill1_Lv", DataEncryptDecrypt.encryData(data.longBowSkill1_Lv.ToString()));
            element.SetAttribute("LongBowSkill2_hasCheck", DataEncryptDecrypt.encryData(data.longBowSkill2_hasCheck.ToString()));
            element.SetAttribute("LongBowSkill2_Lv", DataEncryptDecrypt.encryData(data.longBowSkill2_Lv.ToString()));
            element.SetAttribute("LongBowSkill3_hasCheck", DataEncryptDecrypt.encryData(data.longBowSkill3_hasCheck.ToString()));
            element.SetAttribute("LongBowSkill3_Lv", DataEncryptDecrypt.encryData(data.longBowSkill3_Lv.ToString()));

            // Elements are appended in list order, so ReadSkillData returns the objects in the
            // same order they were saved.
            root.AppendChild(element);
        }


        xmlDoc.Save(filePath);
    }

    /// <summary>
    /// Returns one new SkillData per child of the root, in file order. When an attribute's
    /// decrypted text does not parse, the matching field keeps whatever value CreateInstance gave
    /// it, so a partly damaged entry still loads. Load throws if the file is missing or is not
    /// well-formed XML.
    /// </summary>
    public static List<SkillData> ReadSkillData(string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver set, Load does not fetch external DTDs or entities that the file refers
        // to.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(filePath);

        // The indexer returns the first child element named currentSkillData. If there is none,
        // root is null and the foreach below throws a NullReferenceException.
        XmlElement root = xmlDoc["currentSkillData"];
        List<SkillData> elements = new List<SkillData>();


        // Every child node is cast to XmlElement and its name is not checked, so the root is
        // expected to hold only the SkillData elements that WriteSkillData writes.
        foreach (XmlElement element in root.ChildNodes)
        {
            // SkillData is a ScriptableObject, so instances come from CreateInstance rather than
            // new.
            SkillData elementData = ScriptableObject.CreateInstance<SkillData>();

            // On failure TryParse still writes false or 0 to the out field, but the if skips the
            // copy, so elementData stays unchanged instead of taking that default.
            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("EquipCheck1")), out equipCheck1))
            {
                elementData.equipCheck1 = equipCheck1;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("EquipCheck2")), out equipCheck2))
            {
                elementData.equipCheck2 = equipCheck2;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("EquipCheck3")), out equipCheck3))
            {
                elementData.equipCheck3 = equipCheck3;
            }


            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("OneSwordSkill1_hasCheck")), out oneSwordSkill1_hasCheck))
            {
                elementData.oneSwordSkill1_hasCheck = oneSwordSkill1_hasCheck;
            }

            // For example, a decrypted "5" sets oneSwordSkill1_Lv to 5, while "5.0" fails
            // int.TryParse and leaves the field untouched.
            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("OneSwordSkill1_Lv")), out oneSwordSkill1_Lv))
            {
                elementData.oneSwordSkill1_Lv = oneSwordSkill1_Lv;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("OneSwordSkill2_hasCheck")), out oneSwordSkill2_hasCheck))
            {
                elementData.oneSwordSkill2_hasCheck = oneSwordSkill2_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("OneSwordSkill2_Lv")), out oneSwordSkill2_Lv))
            {
                elementData.oneSwordSkill2_Lv = oneSwordSkill2_Lv;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("OneSwordSkill3_hasCheck")), out oneSwordSkill3_hasCheck))
            {
                elementData.oneSwordSkill3_hasCheck = oneSwordSkill3_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("OneSwordSkill3_Lv")), out oneSwordSkill3_Lv))
            {
                elementData.oneSwordSkill3_Lv = oneSwordSkill3_Lv;
            }


            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LancerSkill1_hasCheck")), out lancerSkill1_hasCheck))
            {
                elementData.lancerSkill1_hasCheck = lancerSkill1_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LancerSkill1_Lv")), out lancerSkill1_Lv))
            {
                elementData.lancerSkill1_Lv = lancerSkill1_Lv;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LancerSkill2_hasCheck")), out lancerSkill2_hasCheck))
            {
                elementData.lancerSkill2_hasCheck = lancerSkill2_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LancerSkill2_Lv")), out lancerSkill2_Lv))
            {
                elementData.lancerSkill2_Lv = lancerSkill2_Lv;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LancerSkill3_hasCheck")), out lancerSkill3_hasCheck))
            {
                elementData.lancerSkill3_hasCheck = lancerSkill3_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LancerSkill3_Lv")), out lancerSkill3_Lv))
            {
                elementData.lancerSkill3_Lv = lancerSkill3_Lv;
            }


            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LongBowSkill1_hasCheck")), out longBowSkill1_hasCheck))
            {
                elementData.longBowSkill1_hasCheck = longBowSkill1_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LongBowSkill1_Lv")), out longBowSkill1_Lv))
            {
                elementData.longBowSkill1_Lv = longBowSkill1_Lv;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LongBowSkill2_hasCheck")), out longBowSkill2_hasCheck))
            {
                elementData.longBowSkill2_hasCheck = longBowSkill2_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LongBowSkill2_Lv")), out longBowSkill2_Lv))
            {
                elementData.longBowSkill2_Lv = longBowSkill2_Lv;
            }

            if (bool.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LongBowSkill3_hasCheck")), out longBowSkill3_hasCheck))
            {
                elementData.longBowSkill3_hasCheck = longBowSkill3_hasCheck;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(element.GetAttribute("LongBowSkill3_Lv")), out longBowSkill3_Lv))
            {
                elementData.longBowSkill3_Lv = longBowSkill3_Lv;
            }

            // The object is added even if none of its attributes parsed, so the list length equals
            // the number of child elements.
            elements.Add(elementData);

        }

        return elements;

    }
}
