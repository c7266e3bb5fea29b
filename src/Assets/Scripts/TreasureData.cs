/*
 * Holds one record of 23 numbered slots as a Unity ScriptableObject, where each slot pairs a bool
 * flag with an int level. TreasureDataIO writes these fields as XML attributes and reads them
 * back, so flag n and level n travel together in the same element. The fields are plain public
 * fields with no checks, so any bool or int, including a negative level, is kept as assigned and
 * handed to the writer unchanged.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.Xml;

/// <summary>
/// Because the class derives from ScriptableObject, the reader creates instances through
/// ScriptableObject.CreateInstance and then fills all 46 fields one at a time, without calling the
/// constructor below. Adding a slot means adding a field here, a constructor parameter and its
/// assignment, and matching write and read lines in TreasureDataIO. Nothing loops over the fields,
/// so each of those places must be changed by hand.
/// </summary>
public class TreasureData : ScriptableObject
{

    /// <summary>
    /// Flags t_hasCheck_1 to t_hasCheck_23 are false on a new instance. On disk each one is the
    /// encrypted text of True or False, and reading throws unless that text decrypts to a form
    /// bool.Parse accepts.
    /// </summary>
    [XmlAttribute("T_hasCheck_1")]
    public bool t_hasCheck_1;//里程碑是否领取 arg1

    [XmlAttribute("T_hasCheck_2")]
    public bool t_hasCheck_2;//里程碑是否领取 arg2

    [XmlAttribute("T_hasCheck_3")]
    public bool t_hasCheck_3;//里程碑是否领取 arg3

    [XmlAttribute("T_hasCheck_4")]
    public bool t_hasCheck_4;//里程碑是否领取 arg4

    [XmlAttribute("T_hasCheck_5")]
    public bool t_hasCheck_5;//里程碑是否领取 arg5

    [XmlAttribute("T_hasCheck_6")]
    public bool t_hasCheck_6;//里程碑是否领取 arg6

    [XmlAttribute("T_hasCheck_7")]
    public bool t_hasCheck_7;//里程碑是否领取 arg7

    [XmlAttribute("T_hasCheck_8")]
    public bool t_hasCheck_8;//里程碑是否领取 arg8

    [XmlAttribute("T_hasCheck_9")]
    public bool t_hasCheck_9;//里程碑是否领取 arg9

    [XmlAttribute("T_hasCheck_10")]
    public bool t_hasCheck_10;//里程碑是否领取 arg10

    [XmlAttribute("T_hasCheck_11")]
    public bool t_hasCheck_11;//里程碑是否领取 arg11

    [XmlAttribute("T_hasCheck_12")]
    public bool t_hasCheck_12;//里程碑是否领取 arg12

    [XmlAttribute("T_hasCheck_13")]
    public bool t_hasCheck_13;//里程碑是否领取 arg13

    [XmlAttribute("T_hasCheck_14")]
    public bool t_hasCheck_14;//里程碑是否领取 arg14

    [XmlAttribute("T_hasCheck_15")]
    public bool t_hasCheck_15;//里程碑是否领取 arg15

    [XmlAttribute("T_hasCheck_16")]
    public bool t_hasCheck_16;//里程碑是否领取 arg16

    [XmlAttribute("T_hasCheck_17")]
    public bool t_hasCheck_17;//里程碑是否领取 arg17

    [XmlAttribute("T_hasCheck_18")]
    public bool t_hasCheck_18;//里程碑是否领取 arg18

    [XmlAttribute("T_hasCheck_19")]
    public bool t_hasCheck_19;//里程碑是否领取 arg19

    [XmlAttribute("T_hasCheck_20")]
    public bool t_hasCheck_20;//里程碑是否领取 arg20

    [XmlAttribute("T_hasCheck_21")]
    public bool t_hasCheck_21;//里程碑是否领取 arg21

    [XmlAttribute("T_hasCheck_22")]
    public bool t_hasCheck_22;//里程碑是否领取 arg22

    [XmlAttribute("T_hasCheck_23")]
    public bool t_hasCheck_23;//里程碑是否领取 arg23

    /// <summary>
    /// Levels t_1_LV to t_23_LV are 0 on a new instance and have no range check here. The names
    /// stored on disk come from string literals in TreasureDataIO, which match these XmlAttribute
    /// tags. Renaming a tag alone does not change what the saved files contain.
    /// </summary>
    [XmlAttribute("T_1_LV")]
    public int t_1_LV;
    [XmlAttribute("T_2_LV")]
    public int t_2_LV;
    [XmlAttribute("T_3_LV")]
    public int t_3_LV;
    [XmlAttribute("T_4_LV")]
    public int t_4_LV;
    [XmlAttribute("T_5_LV")]
    public int t_5_LV;
    [XmlAttribute("T_6_LV")]
    public int t_6_LV;
    [XmlAttribute("T_7_LV")]
    public int t_7_LV;
    [XmlAttribute("T_8_LV")]
    public int t_8_LV;
    [XmlAttribute("T_9_LV")]
    public int t_9_LV;
    [XmlAttribute("T_10_LV")]
    public int t_10_LV;
    [XmlAttribute("T_11_LV")]
    public int t_11_LV;
    [XmlAttribute("T_12_LV")]
    public int t_12_LV;
    [XmlAttribute("T_13_LV")]
    public int t_13_LV;
    [XmlAttribute("T_14_LV")]
    public int t_14_LV;
    [XmlAttribute("T_15_LV")]
    public int t_15_LV;
    [XmlAttribute("T_16_LV")]
    public int t_16_LV;
    [XmlAttribute("T_17_LV")]
    public int t_17_LV;
    [XmlAttribute("T_18_LV")]
    public int t_18_LV;
    [XmlAttribute("T_19_LV")]
    public int t_19_LV;
    [XmlAttribute("T_20_LV")]
    public int t_20_LV;
    [XmlAttribute("T_21_LV")]
    public int t_21_LV;
    [XmlAttribute("T_22_LV")]
    public int t_22_LV;
    /// <summary>
    /// t_23_LV is the last field, and slot 23 is the highest index that TreasureDataIO writes or
    /// reads.
    /// </summary>
    [XmlAttribute("T_23_LV")]
    public int t_23_LV;


    // 构造函数
    public TreasureData(bool t_hasCheck_1, bool t_hasCheck_2, bool t_hasCheck_3, bool t_hasCheck_4, bool t_hasCheck_5, bool t_hasCheck_6, bool t_hasCheck_7, bool t_hasCheck_8, bool t_hasCheck_9, bool t_hasCheck_10, bool t_hasCheck_11, bool t_hasCheck_12, bool t_hasCheck_13, bool t_hasCheck_14, bool t_hasCheck_15, bool t_hasCheck_16, bool t_hasCheck_17, bool t_hasCheck_18, bool t_hasCheck_19, bool t_hasCheck_20, bool t_hasCheck_21, bool t_hasCheck_22, bool t_hasCheck_23
    , int t_1_LV, int t_2_LV, int t_3_LV, int t_4_LV, int t_5_LV, int t_6_LV, int t_7_LV, int t_8_LV, int t_9_LV, int t_10_LV
    , int t_11_LV, int t_12_LV, int t_13_LV, int t_14_LV, int t_15_LV, int t_16_LV, int t_17_LV, int t_18_LV, int t_19_LV, int t_20_LV
    , int t_21_LV, int t_22_LV, int t_23_LV)
    {
        // Copies each argument into the field of the same name. The this. prefix is needed because
        // the parameters shadow the fields. The arguments run as 23 flags and then 23 levels, so a
        // caller that swaps two positions of the same type still compiles but stores the values in
        // the wrong slots.
        this.t_hasCheck_1 = t_hasCheck_1;
        this.t_hasCheck_2 = t_hasCheck_2;
        this.t_hasCheck_3 = t_hasCheck_3;
        this.t_hasCheck_4 = t_hasCheck_4;
        this.t_hasCheck_5 = t_hasCheck_5;
        this.t_hasCheck_6 = t_hasCheck_6;
        this.t_hasCheck_7 = t_hasCheck_7;
        this.t_hasCheck_8 = t_hasCheck_8;
        this.t_hasCheck_9 = t_hasCheck_9;
        this.t_hasCheck_10 = t_hasCheck_10;
        this.t_hasCheck_11 = t_hasCheck_11;
        this.t_hasCheck_12 = t_hasCheck_12;
        this.t_hasCheck_13 = t_hasCheck_13;
        this.t_hasCheck_14 = t_hasCheck_14;
        this.t_hasCheck_15 = t_hasCheck_15;
        this.t_hasCheck_16 = t_hasCheck_16;
        this.t_hasCheck_17 = t_hasCheck_17;
        this.t_hasCheck_18 = t_hasCheck_18;
        this.t_hasCheck_19 = t_hasCheck_19;
        this.t_hasCheck_20 = t_hasCheck_20;
        this.t_hasCheck_21 = t_hasCheck_21;
        this.t_hasCheck_22 = t_hasCheck_22;
        this.t_hasCheck_23 = t_hasCheck_23;
        // The level parameters start after the 23rd flag, so the 24th argument lands in t_1_LV and
        // the 46th lands in t_23_LV.
        this.t_1_LV = t_1_LV;
        this.t_2_LV = t_2_LV;
        this.t_3_LV = t_3_LV;
        this.t_4_LV = t_4_LV;
        this.t_5_LV = t_5_LV;
        this.t_6_LV = t_6_LV;
        this.t_7_LV = t_7_LV;
        this.t_8_LV = t_8_LV;
        this.t_9_LV = t_9_LV;
        this.t_10_LV = t_10_LV;
        this.t_11_LV = t_11_LV;
        this.t_12_LV = t_12_LV;
        this.t_13_LV = t_13_LV;
        this.t_14_LV = t_14_LV;
        this.t_15_LV = t_15_LV;
        this.t_16_LV = t_16_LV;
        this.t_17_LV = t_17_LV;
        this.t_18_LV = t_18_LV;
        this.t_19_LV = t_19_LV;
        this.t_20_LV = t_20_LV;
        this.t_21_LV = t_21_LV;
        this.t_22_LV = t_22_LV;
        this.t_23_LV = t_23_LV;
    }

}
