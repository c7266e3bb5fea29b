/*
 * Stores two integer level values as a Unity asset; XML serialization writes each one as a named
 * attribute.
 */
using System.Xml.Serialization;
using UnityEngine;

public class CastleWizardFData : ScriptableObject
{
    /// <summary>
    /// The attribute names in these tags, not the field names, appear in the XML.
    /// </summary>
    [XmlAttribute("CastleWizardFAttack_LV")]
    public int wizard_f_Attack_LV;
    [XmlAttribute("CastleWizardFSpd_LV")]
    public int wizard_f_Spd_LV;

    public CastleWizardFData(int wizard_f_Attack_LV, int wizard_f_Spd_LV)
    {
        this.wizard_f_Attack_LV = wizard_f_Attack_LV;
        this.wizard_f_Spd_LV = wizard_f_Spd_LV;
    }
}
