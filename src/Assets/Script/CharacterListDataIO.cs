/*
 * Saves and loads a list of CharacterListData records as XML, with one CharacterListData element
 * per record under a root currentCharacterListData element. On writing, each of the nine boolean
 * flags is converted to its string form, passed through DataEncryptDecrypt.encryData and stored as
 * an attribute. Reading reverses this with DataEncryptDecrypt.Decrypt and Convert.ToBoolean. The
 * two methods must use exactly the same attribute names, so a flag added to one must also be added
 * to the other.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System;

public sealed class CharacterListDataIO
{
    public static void WriteCharacterData(List<CharacterListData> characterListDatas, string filePath)
    {
        XmlDocument xmlDocument = new XmlDocument();
        // The reader looks up this root name, so renaming it here breaks loading of files already
        // saved.
        XmlElement characterListDataElement = xmlDocument.CreateElement("currentCharacterListData");
        xmlDocument.AppendChild(characterListDataElement);

        foreach(CharacterListData characterListData in characterListDatas)
        {
            XmlElement element = xmlDocument.CreateElement("CharacterListData");
            element.SetAttribute("OneSword_N_hasCheck" , DataEncryptDecrypt.encryData(characterListData.oneSword_N_hasCheck.ToString())  );
            element.SetAttribute("OneSword_E_hasCheck" , DataEncryptDecrypt.encryData(characterListData.oneSword_E_hasCheck.ToString())  );
            element.SetAttribute("OneSword_M_hasCheck" , DataEncryptDecrypt.encryData(characterListData.oneSword_M_hasCheck.ToString())  );
            element.SetAttribute("Lancer_N_hasCheck" , DataEncryptDecrypt.encryData(characterListData.lancer_N_hasCheck.ToString())  );
            element.SetAttribute("Lancer_E_hasCheck" , DataEncryptDecrypt.encryData(characterListData.lancer_E_hasCheck.ToString())  );
            element.SetAttribute("Lancer_M_hasCheck" , DataEncryptDecrypt.encryData(characterListData.lancer_M_hasCheck.ToString())  );
            element.SetAttribute("LongBow_N_hasCheck" , DataEncryptDecrypt.encryData(characterListData.longBow_N_hasCheck.ToString())  );
            element.SetAttribute("LongBow_E_hasCheck" , DataEncryptDecrypt.encryData(characterListData.longBow_E_hasCheck.ToString())  );
            element.SetAttribute("LongBow_M_hasCheck" , DataEncryptDecrypt.encryData(characterListData.longBow_M_hasCheck.ToString())  );
            characterListDataElement.AppendChild(element);
        }

        // Save creates or overwrites the file. An empty list still writes a root element with no
        // children.
        xmlDocument.Save(filePath);
    }

    public static List<CharacterListData> ReadCharacterListData(string filePath) 
    {
        XmlDocument xmlDocument = new XmlDocument();
        // With a null resolver, Load does not fetch external DTDs or entities that the file
        // references.
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(filePath);

        // The indexer returns null if the root element is absent, and then the next line throws.
        XmlNode characterListDataNode = xmlDocument["currentCharacterListData"];
        XmlNodeList innerList =  characterListDataNode.ChildNodes;
        List<CharacterListData> characterListDatas = new List<CharacterListData>();

        // Each child of the root must be an element, because the loop casts every child node to
        // XmlElement.
        foreach (XmlElement el in innerList)
        {
            // Records are ScriptableObject instances, so they are created through CreateInstance
            // rather than new.
            CharacterListData item = ScriptableObject.CreateInstance<CharacterListData>();
            // Convert.ToBoolean accepts "True" or "False" in any case, matching bool.ToString
            // output, and throws FormatException for any other text.
            item.oneSword_N_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("OneSword_N_hasCheck")));
            item.oneSword_E_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("OneSword_E_hasCheck")));
            item.oneSword_M_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("OneSword_M_hasCheck")));
            item.lancer_N_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("Lancer_N_hasCheck")));
            item.lancer_E_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("Lancer_E_hasCheck")));
            item.lancer_M_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("Lancer_M_hasCheck")));
            item.longBow_N_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("LongBow_N_hasCheck")));
            item.longBow_E_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("LongBow_E_hasCheck")));
            item.longBow_M_hasCheck = Convert.ToBoolean(DataEncryptDecrypt.Decrypt(el.GetAttribute("LongBow_M_hasCheck")));

            characterListDatas.Add(item);
        }

        // The list keeps the element order of the file, which is the order of the list that was
        // written.
        return characterListDatas;
    }
}
