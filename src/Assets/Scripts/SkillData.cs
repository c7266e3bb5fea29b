/*
 * Stores the player's skill save state as XML attributes: three equip flags and, for each of three
 * soldier types, three skills that each have an owned flag and an upgrade count. Each attribute
 * name is given explicitly, so the XML keys stay the same even if a field is renamed. The
 * constructor fills every field from a positional argument list.
 */
using System.Xml.Serialization;
using UnityEngine;

public class SkillData : ScriptableObject
{
	[XmlAttribute("EquipCheck1")]
	public bool equipCheck1;
	[XmlAttribute("EquipCheck2")]
	public bool equipCheck2;
	[XmlAttribute("EquipCheck3")]
	public bool equipCheck3;

	/// <summary>
	/// Each skill is stored as a pair, with hasCheck for ownership and Lv for its upgrade count,
	/// repeated for skills 1 to 3 of each type.
	/// </summary>
	[XmlAttribute("OneSwordSkill1_hasCheck")]
	public bool oneSwordSkill1_hasCheck;
	[XmlAttribute("OneSwordSkill1_Lv")]
	public int oneSwordSkill1_Lv; //스킬 강화 횟수
	[XmlAttribute("OneSwordSkill2_hasCheck")]
	public bool oneSwordSkill2_hasCheck;
	[XmlAttribute("OneSwordSkill2_Lv")]
	public int oneSwordSkill2_Lv; //스킬 강화 횟수
	[XmlAttribute("OneSwordSkill3_hasCheck")]
	public bool oneSwordSkill3_hasCheck;
	[XmlAttribute("OneSwordSkill3_Lv")]
	public int oneSwordSkill3_Lv; //스킬 강화 횟수

	[XmlAttribute("LancerSkill1_hasCheck")]
	public bool lancerSkill1_hasCheck;
	[XmlAttribute("LancerSkill1_Lv")]
	public int lancerSkill1_Lv; //스킬 강화 횟수
	[XmlAttribute("LancerSkill2_hasCheck")]
	public bool lancerSkill2_hasCheck;
	[XmlAttribute("LancerSkill2_Lv")]
	public int lancerSkill2_Lv; //스킬 강화 횟수
	[XmlAttribute("LancerSkill3_hasCheck")]
	public bool lancerSkill3_hasCheck;
	[XmlAttribute("LancerSkill3_Lv")]
	public int lancerSkill3_Lv; //스킬 강화 횟수

	[XmlAttribute("LongBowSkill1_hasCheck")]
	public bool longBowSkill1_hasCheck;
	[XmlAttribute("LongBowSkill1_Lv")]
	public int longBowSkill1_Lv; //스킬 강화 횟수
	[XmlAttribute("LongBowSkill2_hasCheck")]
	public bool longBowSkill2_hasCheck;
	[XmlAttribute("LongBowSkill2_Lv")]
	public int longBowSkill2_Lv; //스킬 강화 횟수
	[XmlAttribute("LongBowSkill3_hasCheck")]
	public bool longBowSkill3_hasCheck;
	[XmlAttribute("LongBowSkill3_Lv")]
	public int longBowSkill3_Lv; //스킬 강화 횟수

	/// <summary>
	/// Takes 21 arguments in field order: the three equip flags, then a has/level pair for each
	/// sword, lancer and long bow skill. Neighbouring arguments of the same type can be swapped and
	/// still compile, and the values then land silently in the wrong fields.
	/// </summary>
	public SkillData(bool equipCheck1, bool equipCheck2, bool equipCheck3,
					bool oneSwordSkill1_hasCheck, int oneSwordSkill1_Lv, bool oneSwordSkill2_hasCheck, int oneSwordSkill2_Lv, bool oneSwordSkill3_hasCheck, int oneSwordSkill3_Lv,
					bool lancerSkill1_hasCheck, int lancerSkill1_Lv, bool lancerSkill2_hasCheck, int lancerSkill2_Lv, bool lancerSkill3_hasCheck, int lancerSkill3_Lv,
					bool longBowSkill1_hasCheck, int longBowSkill1_Lv, bool longBowSkill2_hasCheck, int longBowSkill2_Lv, bool longBowSkill3_hasCheck, int longBowSkill3_Lv)
	{
		// Each assignment copies one argument straight into its field with no range or consistency
		// check, so a level can be set for a skill whose hasCheck is false.
		this.equipCheck1 = equipCheck1;
		this.equipCheck2 = equipCheck2;
		this.equipCheck3 = equipCheck3;

		this.oneSwordSkill1_hasCheck = oneSwordSkill1_hasCheck;
		this.oneSwordSkill1_Lv = oneSwordSkill1_Lv;
		this.oneSwordSkill2_hasCheck = oneSwordSkill2_hasCheck;
		this.oneSwordSkill2_Lv = oneSwordSkill2_Lv;
		this.oneSwordSkill3_hasCheck = oneSwordSkill3_hasCheck;
		this.oneSwordSkill3_Lv = oneSwordSkill3_Lv;

		this.lancerSkill1_hasCheck = lancerSkill1_hasCheck;
		this.lancerSkill1_Lv = lancerSkill1_Lv;
		this.lancerSkill2_hasCheck = lancerSkill2_hasCheck;
		this.lancerSkill2_Lv = lancerSkill2_Lv;
		this.lancerSkill3_hasCheck = lancerSkill3_hasCheck;
		this.lancerSkill3_Lv = lancerSkill3_Lv;

		this.longBowSkill1_hasCheck = longBowSkill1_hasCheck;
		this.longBowSkill1_Lv = longBowSkill1_Lv;
		this.longBowSkill2_hasCheck = longBowSkill2_hasCheck;
		this.longBowSkill2_Lv = longBowSkill2_Lv;
		this.longBowSkill3_hasCheck = longBowSkill3_hasCheck;
		this.longBowSkill3_Lv = longBowSkill3_Lv;
	}
}
