/*
 * A ScriptableObject holding nine owned-or-not flags, one for each of three grades (N, E, M) of
 * OneSword, Lancer and LongBow. The XmlAttribute names give each flag's attribute name in XML.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
public class CharacterListData : ScriptableObject
{
    [XmlAttribute("OneSword_N_hasCheck")]
    public bool oneSword_N_hasCheck;

    [XmlAttribute("OneSword_E_hasCheck")]
    public bool oneSword_E_hasCheck;

    [XmlAttribute("OneSword_M_hasCheck")]
    public bool oneSword_M_hasCheck;

    [XmlAttribute("Lancer_N_hasCheck")]
    public bool lancer_N_hasCheck;

    [XmlAttribute("Lancer_E_hasCheck")]
    public bool lancer_E_hasCheck;

    [XmlAttribute("Lancer_M_hasCheck")]
    public bool lancer_M_hasCheck;

    [XmlAttribute("LongBow_N_hasCheck")]
    public bool longBow_N_hasCheck;

    [XmlAttribute("LongBow_E_hasCheck")]
    public bool longBow_E_hasCheck;

    [XmlAttribute("LongBow_M_hasCheck")]
    public bool longBow_M_hasCheck;

    /// <summary>
    /// Copies the nine arguments in the same order as the fields.
    /// </summary>
    public CharacterListData(bool oneSword_N_hasCheck, bool oneSword_E_hasCheck, bool oneSword_M_hasCheck,
        bool lancer_N_hasCheck, bool lancer_E_hasCheck, bool lancer_M_hasCheck,
        bool longBow_N_hasCheck, bool longBow_E_hasCheck, bool longBow_M_hasCheck)
    {
        this.oneSword_N_hasCheck = oneSword_N_hasCheck;
        this.oneSword_E_hasCheck = oneSword_E_hasCheck;
        this.oneSword_M_hasCheck = oneSword_M_hasCheck;
        this.lancer_N_hasCheck = lancer_N_hasCheck;
        this.lancer_E_hasCheck = lancer_E_hasCheck;
        this.lancer_M_hasCheck = lancer_M_hasCheck;
        this.longBow_N_hasCheck = longBow_N_hasCheck;
        this.longBow_E_hasCheck = longBow_E_hasCheck;
        this.longBow_M_hasCheck = longBow_M_hasCheck;
    }
}
