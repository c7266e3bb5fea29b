/*
 * Holds achievement progress as three integer counters and two sets of 33 boolean flags, numbered
 * 1 through 33, one set under the Q_Clear names and one under the Recieve names. Each field
 * carries an XmlAttribute, so System.Xml.Serialization writes every value as an attribute of a
 * single element, keyed by the quoted name rather than the field name. Because they are public
 * fields on a ScriptableObject, Unity also serializes the same values. The only method is a
 * constructor that copies 69 positional arguments into the fields of the same name, with no checks
 * and no derived values.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Derives from Unity's ScriptableObject, so an instance is a standalone Unity object rather than a
/// component attached to a GameObject.
/// </summary>
public class AchievementsData : ScriptableObject {
    /// <summary>
    /// The quoted string, not the field name, is the key in the XML. Renaming the field leaves
    /// stored XML readable, but changing the quoted string means values already written under the
    /// old name are no longer read into this field.
    /// </summary>
    [XmlAttribute("AdCount")]        public int adCount;
    [XmlAttribute("KillCount")]        public int killCount;
    /// <summary>
    /// Like the other two counters, this is a plain int with no bounds check here, so any value,
    /// including a negative one, is stored exactly as given.
    /// </summary>
    [XmlAttribute("PotionCount")]        public int potionCount;
    /// <summary>
    /// First of 33 Q_Clear flags. The trailing number is the only link to the qNRecieve flag with
    /// the same number, and this class enforces no relation between the two, so a receive flag can
    /// be true while its clear flag is false.
    /// </summary>
    [XmlAttribute("Q_Clear1")]       public bool q_Clear1;
    [XmlAttribute("Q_Clear2")]       public bool q_Clear2;
    [XmlAttribute("Q_Clear3")]       public bool q_Clear3;
    [XmlAttribute("Q_Clear4")]       public bool q_Clear4;
    [XmlAttribute("Q_Clear5")]       public bool q_Clear5;
    [XmlAttribute("Q_Clear6")]       public bool q_Clear6;
    [XmlAttribute("Q_Clear7")]       public bool q_Clear7;
    [XmlAttribute("Q_Clear8")]       public bool q_Clear8;
    [XmlAttribute("Q_Clear9")]       public bool q_Clear9;
    [XmlAttribute("Q_Clear10")]      public bool q_Clear10;
    [XmlAttribute("Q_Clear11")]      public bool q_Clear11;
    [XmlAttribute("Q_Clear12")]      public bool q_Clear12;
    [XmlAttribute("Q_Clear13")]      public bool q_Clear13;
    [XmlAttribute("Q_Clear14")]      public bool q_Clear14;
    [XmlAttribute("Q_Clear15")]      public bool q_Clear15;
    [XmlAttribute("Q_Clear16")]      public bool q_Clear16;
    [XmlAttribute("Q_Clear17")]      public bool q_Clear17;
    [XmlAttribute("Q_Clear18")]      public bool q_Clear18;
    [XmlAttribute("Q_Clear19")]      public bool q_Clear19;
    [XmlAttribute("Q_Clear20")]      public bool q_Clear20;
    [XmlAttribute("Q_Clear21")]      public bool q_Clear21;
    [XmlAttribute("Q_Clear22")]      public bool q_Clear22;
    [XmlAttribute("Q_Clear23")]      public bool q_Clear23;
    [XmlAttribute("Q_Clear24")]      public bool q_Clear24;
    [XmlAttribute("Q_Clear25")]      public bool q_Clear25;
    [XmlAttribute("Q_Clear26")]      public bool q_Clear26;
    [XmlAttribute("Q_Clear27")]      public bool q_Clear27;
    [XmlAttribute("Q_Clear28")]      public bool q_Clear28;
    [XmlAttribute("Q_Clear29")]      public bool q_Clear29;
    [XmlAttribute("Q_Clear30")]      public bool q_Clear30;
    [XmlAttribute("Q_Clear31")]      public bool q_Clear31;
    [XmlAttribute("Q_Clear32")]      public bool q_Clear32;
    [XmlAttribute("Q_Clear33")]      public bool q_Clear33;
    /// <summary>
    /// Recieve is spelled this way in both the field name and the XML name. Correcting either
    /// spelling changes what calling code or stored XML must use.
    /// </summary>
    [XmlAttribute("Q1Recieve")]      public bool q1Recieve;
    [XmlAttribute("Q2Recieve")]      public bool q2Recieve;
    [XmlAttribute("Q3Recieve")]      public bool q3Recieve;
    [XmlAttribute("Q4Recieve")]      public bool q4Recieve;
    [XmlAttribute("Q5Recieve")]      public bool q5Recieve;
    [XmlAttribute("Q6Recieve")]      public bool q6Recieve;
    [XmlAttribute("Q7Recieve")]      public bool q7Recieve;
    [XmlAttribute("Q8Recieve")]      public bool q8Recieve;
    [XmlAttribute("Q9Recieve")]      public bool q9Recieve;
    [XmlAttribute("Q10Recieve")]     public bool q10Recieve;
    [XmlAttribute("Q11Recieve")]     public bool q11Recieve;
    [XmlAttribute("Q12Recieve")]     public bool q12Recieve;
    [XmlAttribute("Q13Recieve")]     public bool q13Recieve;
    [XmlAttribute("Q14Recieve")]     public bool q14Recieve;
    [XmlAttribute("Q15Recieve")]     public bool q15Recieve;
    [XmlAttribute("Q16Recieve")]     public bool q16Recieve;
    [XmlAttribute("Q17Recieve")]     public bool q17Recieve;
    [XmlAttribute("Q18Recieve")]     public bool q18Recieve;
    [XmlAttribute("Q19Recieve")]     public bool q19Recieve;
    [XmlAttribute("Q20Recieve")]     public bool q20Recieve;
    [XmlAttribute("Q21Recieve")]     public bool q21Recieve;
    [XmlAttribute("Q22Recieve")]     public bool q22Recieve;
    [XmlAttribute("Q23Recieve")]     public bool q23Recieve;
    [XmlAttribute("Q24Recieve")]     public bool q24Recieve;
    [XmlAttribute("Q25Recieve")]     public bool q25Recieve;
    [XmlAttribute("Q26Recieve")]     public bool q26Recieve;
    [XmlAttribute("Q27Recieve")]     public bool q27Recieve;
    [XmlAttribute("Q28Recieve")]     public bool q28Recieve;
    [XmlAttribute("Q29Recieve")]     public bool q29Recieve;
    [XmlAttribute("Q30Recieve")]     public bool q30Recieve;
    [XmlAttribute("Q31Recieve")]     public bool q31Recieve;
    [XmlAttribute("Q32Recieve")]     public bool q32Recieve;
    [XmlAttribute("Q33Recieve")]     public bool q33Recieve;

    /// <summary>
    /// Takes 69 arguments in this order: adCount, killCount, potionCount, then q_Clear1 to
    /// q_Clear33, then q1Recieve to q33Recieve. All 66 flags are bool, so a caller that swaps two
    /// of them still compiles and silently stores each value in the other's field; named arguments
    /// at the call site make a swap visible.
    /// </summary>
    public AchievementsData(int adCount,int killCount,int potionCount,bool q_Clear1, bool q_Clear2, bool q_Clear3, bool q_Clear4, bool q_Clear5, bool q_Clear6, bool q_Clear7,bool q_Clear8,bool q_Clear9, bool q_Clear10,bool q_Clear11,
    bool q_Clear12, bool q_Clear13,bool q_Clear14, bool q_Clear15, bool q_Clear16, bool q_Clear17, bool q_Clear18,bool q_Clear19,
    bool q_Clear20, bool q_Clear21, bool q_Clear22, bool q_Clear23, bool q_Clear24, bool q_Clear25, bool q_Clear26, bool q_Clear27, bool q_Clear28,
    bool q_Clear29,bool q_Clear30,bool q_Clear31,bool q_Clear32,bool q_Clear33, 
    bool q1Recieve,bool q2Recieve,bool q3Recieve,bool q4Recieve,bool q5Recieve,bool q6Recieve,bool q7Recieve,
    bool q8Recieve,bool q9Recieve,bool q10Recieve,bool q11Recieve,bool q12Recieve,bool q13Recieve,bool q14Recieve,
    bool q15Recieve,bool q16Recieve,bool q17Recieve,bool q18Recieve,bool q19Recieve,
    bool q20Recieve,bool q21Recieve,bool q22Recieve,bool q23Recieve,bool q24Recieve,bool q25Recieve,bool q26Recieve,
    bool q27Recieve,bool q28Recieve,bool q29Recieve,bool q30Recieve,bool q31Recieve,bool q32Recieve,bool q33Recieve)
    {
        // The this. prefix is required because each parameter shadows the field of the same name.
        // Without it, the line would assign the parameter to itself and leave the field at its
        // default.
        this.adCount=adCount;
        this.killCount=killCount;
        this.potionCount=potionCount;
        // The assignments are grouped seven to a line only for layout. Their order has no effect,
        // since each one writes a distinct field and none reads another.
        this.q_Clear1=q_Clear1;        this.q_Clear2=q_Clear2;        this.q_Clear3=q_Clear3;        this.q_Clear4=q_Clear4;        this.q_Clear5=q_Clear5;        this.q_Clear6=q_Clear6;        this.q_Clear7=q_Clear7;
        this.q_Clear8=q_Clear8;        this.q_Clear9=q_Clear9;        this.q_Clear10=q_Clear10;        this.q_Clear11=q_Clear11;        this.q_Clear12=q_Clear12;        this.q_Clear13=q_Clear13;        this.q_Clear14=q_Clear14;
        this.q_Clear15=q_Clear15;        this.q_Clear16=q_Clear16;        this.q_Clear17=q_Clear17;        this.q_Clear18=q_Clear18;        this.q_Clear19=q_Clear19;        this.q_Clear20=q_Clear20;        this.q_Clear21=q_Clear21;

        this.q_Clear22=q_Clear22;        this.q_Clear23=q_Clear23;        this.q_Clear24=q_Clear24;        this.q_Clear25=q_Clear25;        this.q_Clear26=q_Clear26;        this.q_Clear27=q_Clear27;        this.q_Clear28=q_Clear28;
        // q_Clear33 is the last clear flag. Adding a 34th would need a field, an XmlAttribute
        // name, a constructor parameter and an assignment here, all kept in step.
        this.q_Clear29=q_Clear29;        this.q_Clear30=q_Clear30;        this.q_Clear31=q_Clear31;        this.q_Clear32=q_Clear32;        this.q_Clear33=q_Clear33;


        this.q1Recieve=q1Recieve;        this.q2Recieve=q2Recieve;        this.q3Recieve=q3Recieve;        this.q4Recieve=q4Recieve;        this.q5Recieve=q5Recieve;        this.q6Recieve=q6Recieve;        this.q7Recieve=q7Recieve;
        this.q8Recieve=q8Recieve;        this.q9Recieve=q9Recieve;        this.q10Recieve=q10Recieve;        this.q11Recieve=q11Recieve;        this.q12Recieve=q12Recieve;        this.q13Recieve=q13Recieve;        this.q14Recieve=q14Recieve;
        this.q15Recieve=q15Recieve;        this.q16Recieve=q16Recieve;        this.q17Recieve=q17Recieve;        this.q18Recieve=q18Recieve;        this.q19Recieve=q19Recieve;
        this.q20Recieve=q20Recieve;        this.q21Recieve=q21Recieve;        this.q22Recieve=q22Recieve;        this.q23Recieve=q23Recieve;        this.q24Recieve=q24Recieve;        this.q25Recieve=q25Recieve;        this.q26Recieve=q26Recieve;
        // q33Recieve closes the 69 assignments, so every field declared above is set by the
        // constructor and none is left at its default.
        this.q27Recieve=q27Recieve;        this.q28Recieve=q28Recieve;        this.q29Recieve=q29Recieve;        this.q30Recieve=q30Recieve;        this.q31Recieve=q31Recieve;        this.q32Recieve=q32Recieve;        this.q33Recieve=q33Recieve;
    }
}
