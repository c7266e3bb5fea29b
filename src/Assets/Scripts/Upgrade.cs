/*
 * A record of one job's four upgrade levels, saved to XML. UpgradeSystem.Save fills one through
 * CreateInstance, and UpgradeSystemIO writes these fields as attributes of the same names and
 * parses them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : ScriptableObject
{
    // XmlSerialize를 위한 ScriptableObject 상속
    // ScriptableObject 생성자 Default
    // Pulbic으로 선언된 변수만 Xml파일로 저장됨

    [System.Xml.Serialization.XmlAttribute("JobName")]
    public string jobName;
    [System.Xml.Serialization.XmlAttribute("AtkInc_LV")]
    public int atkInc_LV;
    [System.Xml.Serialization.XmlAttribute("AtkSpdInc_LV")]
    public int atkSpdInc_LV;
    [System.Xml.Serialization.XmlAttribute("MaxHpInc_LV")]
    public int maxHpInc_LV;
    [System.Xml.Serialization.XmlAttribute("MoveInc_LV")]
    public int moveInc_LV;


    public Upgrade(string jobName, int atkInc_LV, int atkSpdInc_LV, int maxHpInc_LV, int moveInc_LV)
    {
        this.jobName = jobName;
        this.atkInc_LV = atkInc_LV;
        this.atkSpdInc_LV = atkSpdInc_LV;
        this.maxHpInc_LV = maxHpInc_LV;
        this.moveInc_LV = moveInc_LV;
    }
}
