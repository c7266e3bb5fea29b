/*
 * Saves a list of AchievementsData objects to an XML file and loads them back, passing every
 * stored value through DataEncryptDecrypt on the way out and on the way in. WriteAchievementsData
 * builds a root element named currentAchievementsData with one AchievementsData child per list
 * entry, and stores each value as an attribute. ReadAchievementsData walks those children in file
 * order and rebuilds one instance per child. The two methods share no state. They agree only on
 * the attribute names, which must match character for character, and they rely on Decrypt
 * recovering the text that encryData was given. The three counters are written only when they are
 * nonzero, while the 66 quest flags are always written.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Holds only static methods and no fields, so callers need no instance and no call affects another
/// except through the file on disk.
/// </summary>
public sealed class AchievementsDataIO
{
  /// <summary>
  /// Builds the whole document in memory and writes it only at the end, so nothing reaches filePath
  /// until every entry has been converted. List order becomes child order, and ReadAchievementsData
  /// keeps that order. An empty list still produces a file with an empty root, which reads back as
  /// an empty list.
  /// </summary>
  public static void WriteAchievementsData(List<AchievementsData> achievementsDatas, string filePath)
  {
    XmlDocument document = new XmlDocument();
    XmlElement root = document.CreateElement("currentAchievementsData");
    // The root must be attached as the document element, because the reader looks it up by exactly
    // this name.
    document.AppendChild(root);
    // Each entry's fields are read directly, so every list element is expected to be non-null.
    foreach (AchievementsData current in achievementsDatas)
    {
      XmlElement element = document.CreateElement("AchievementsData");
      // Zero counters are left out rather than written. With adCount 0 no AdCount attribute
      // appears, and with adCount 3 the attribute holds the encrypted form of "3". On reading, a
      // missing attribute leaves the field at whatever value a new instance starts with.
      if (!current.adCount.Equals(0))
        element.SetAttribute("AdCount", DataEncryptDecrypt.encryData(current.adCount.ToString()));
      // KillCount follows the same zero rule as AdCount. A stored 0 and a missing attribute read
      // back the same only if a new instance starts the field at 0.
      if (!current.killCount.Equals(0))
        element.SetAttribute("KillCount", DataEncryptDecrypt.encryData(current.killCount.ToString()));
      if (!current.potionCount.Equals(0))
        element.SetAttribute("PotionCount", DataEncryptDecrypt.encryData(current.potionCount.ToString()));
      // Each flag is written unconditionally as the encrypted text of bool.ToString(), which is
      // "True" or "False", and Convert.ToBoolean parses that text back on read. The number in each
      // attribute name pairs with the field of the same number, 1 to 33.
      element.SetAttribute("Q_Clear1", DataEncryptDecrypt.encryData(current.q_Clear1.ToString()));
      element.SetAttribute("Q_Clear2", DataEncryptDecrypt.encryData(current.q_Clear2.ToString()));
      element.SetAttribute("Q_Clear3", DataEncryptDecrypt.encryData(current.q_Clear3.ToString()));
      element.SetAttribute("Q_Clear4", DataEncryptDecrypt.encryData(current.q_Clear4.ToString()));
      element.SetAttribute("Q_Clear5", DataEncryptDecrypt.encryData(current.q_Clear5.ToString()));
      element.SetAttribute("Q_Clear6", DataEncryptDecrypt.encryData(current.q_Clear6.ToString()));
      element.SetAttribute("Q_Clear7", DataEncryptDecrypt.encryData(current.q_Clear7.ToString()));
      element.SetAttribute("Q_Clear8", DataEncryptDecrypt.encryData(current.q_Clear8.ToString()));
      element.SetAttribute("Q_Clear9", DataEncryptDecrypt.encryData(current.q_Clear9.ToString()));
      element.SetAttribute("Q_Clear10", DataEncryptDecrypt.encryData(current.q_Clear10.ToString()));
      element.SetAttribute("Q_Clear11", DataEncryptDecrypt.encryData(current.q_Clear11.ToString()));
      element.SetAttribute("Q_Clear12", DataEncryptDecrypt.encryData(current.q_Clear12.ToString()));
      element.SetAttribute("Q_Clear13", DataEncryptDecrypt.encryData(current.q_Clear13.ToString()));
      element.SetAttribute("Q_Clear14", DataEncryptDecrypt.encryData(current.q_Clear14.ToString()));
      element.SetAttribute("Q_Clear15", DataEncryptDecrypt.encryData(current.q_Clear15.ToString()));
      element.SetAttribute("Q_Clear16", DataEncryptDecrypt.encryData(current.q_Clear16.ToString()));
      element.SetAttribute("Q_Clear17", DataEncryptDecrypt.encryData(current.q_Clear17.ToString()));
      element.SetAttribute("Q_Clear18", DataEncryptDecrypt.encryData(current.q_Clear18.ToString()));
      element.SetAttribute("Q_Clear19", DataEncryptDecrypt.encryData(current.q_Clear19.ToString()));
      element.SetAttribute("Q_Clear20", DataEncryptDecrypt.encryData(current.q_Clear20.ToString()));
      element.SetAttribute("Q_Clear21", DataEncryptDecrypt.encryData(current.q_Clear21.ToString()));
      element.SetAttribute("Q_Clear22", DataEncryptDecrypt.encryData(current.q_Clear22.ToString()));
      element.SetAttribute("Q_Clear23", DataEncryptDecrypt.encryData(current.q_Clear23.ToString()));
      element.SetAttribute("Q_Clear24", DataEncryptDecrypt.encryData(current.q_Clear24.ToString()));
      element.SetAttribute("Q_Clear25", DataEncryptDecrypt.encryData(current.q_Clear25.ToString()));
      element.SetAttribute("Q_Clear26", DataEncryptDecrypt.encryData(current.q_Clear26.ToString()));
      element.SetAttribute("Q_Clear27", DataEncryptDecrypt.encryData(current.q_Clear27.ToString()));
      element.SetAttribute("Q_Clear28", DataEncryptDecrypt.encryData(current.q_Clear28.ToString()));
      element.SetAttribute("Q_Clear29", DataEncryptDecrypt.encryData(current.q_Clear29.ToString()));
      element.SetAttribute("Q_Clear30", DataEncryptDecrypt.encryData(current.q_Clear30.ToString()));
      element.SetAttribute("Q_Clear31", DataEncryptDecrypt.encryData(current.q_Clear31.ToString()));
      element.SetAttribute("Q_Clear32", DataEncryptDecrypt.encryData(current.q_Clear32.ToString()));
      element.SetAttribute("Q_Clear33", DataEncryptDecrypt.encryData(current.q_Clear33.ToString()));
      // The Recieve flags follow the same pattern as the Q_Clear flags, one per index from 1 to
      // 33. The spelling of these names is part of the file format and must match the reader
      // exactly.
      element.SetAttribute("Q1Recieve", DataEncryptDecrypt.encryData(current.q1Recieve.ToString()));
      element.SetAttribute("Q2Recieve", DataEncryptDecrypt.encryData(current.q2Recieve.ToString()));
      element.SetAttribute("Q3Recieve", DataEncryptDecrypt.encryData(current.q3Recieve.ToString()));
      element.SetAttribute("Q4Recieve", DataEncryptDecrypt.encryData(current.q4Recieve.ToString()));
      element.SetAttribute("Q5Recieve", DataEncryptDecrypt.encryData(current.q5Recieve.ToString()));
      element.SetAttribute("Q6Recieve", DataEncryptDecrypt.encryData(current.q6Recieve.ToString()));
      element.SetAttribute("Q7Recieve", DataEncryptDecrypt.encryData(current.q7Recieve.ToString()));
      element.SetAttribute("Q8Recieve", DataEncryptDecrypt.encryData(current.q8Recieve.ToString()));
      element.SetAttribute("Q9Recieve", DataEncryptDecrypt.encryData(current.q9Recieve.ToString()));
      element.SetAttribute("Q10Recieve", DataEncryptDecrypt.encryData(current.q10Recieve.ToString()));
      element.SetAttribute("Q11Recieve", DataEncryptDecrypt.encryData(current.q11Recieve.ToString()));
      element.SetAttribute("Q12Recieve", DataEncryptDecrypt.encryData(current.q12Recieve.ToString()));
      element.SetAttribute("Q13Recieve", DataEncryptDecrypt.encryData(current.q13Recieve.ToString()));
      element.SetAttribute("Q14Recieve", DataEncryptDecrypt.encryData(current.q14Recieve.ToString()));
      element.SetAttribute("Q15Recieve", DataEncryptDecrypt.encryData(current.q15Recieve.ToString()));
      element.SetAttribute("Q16Recieve", DataEncryptDecrypt.encryData(current.q16Recieve.ToString()));
      element.SetAttribute("Q17Recieve", DataEncryptDecrypt.encryData(current.q17Recieve.ToString()));
      element.SetAttribute("Q18Recieve", DataEncryptDecrypt.encryData(current.q18Recieve.ToString()));
      element.SetAttribute("Q19Recieve", DataEncryptDecrypt.encryData(current.q19Recieve.ToString()));
      element.SetAttribute("Q20Recieve", DataEncryptDecrypt.encryData(current.q20Recieve.ToString()));
      element.SetAttribute("Q21Recieve", DataEncryptDecrypt.encryData(current.q21Recieve.ToString()));
      element.SetAttribute("Q22Recieve", DataEncryptDecrypt.encryData(current.q22Recieve.ToString()));
      element.SetAttribute("Q23Recieve", DataEncryptDecrypt.encryData(current.q23Recieve.ToString()));
      element.SetAttribute("Q24Recieve", DataEncryptDecrypt.encryData(current.q24Recieve.ToString()));
      element.SetAttribute("Q25Recieve", DataEncryptDecrypt.encryData(current.q25Recieve.ToString()));
      element.SetAttribute("Q26Recieve", DataEncryptDecrypt.encryData(current.q26Recieve.ToString()));
      element.SetAttribute("Q27Recieve", DataEncryptDecrypt.encryData(current.q27Recieve.ToString()));
      element.SetAttribute("Q28Recieve", DataEncryptDecrypt.encryData(current.q28Recieve.ToString()));
      element.SetAttribute("Q29Recieve", DataEncryptDecrypt.encryData(current.q29Recieve.ToString()));
      element.SetAttribute("Q30Recieve", DataEncryptDecrypt.encryData(current.q30Recieve.ToString()));
      element.SetAttribute("Q31Recieve", DataEncryptDecrypt.encryData(current.q31Recieve.ToString()));
      element.SetAttribute("Q32Recieve", DataEncryptDecrypt.encryData(current.q32Recieve.ToString()));
      element.SetAttribute("Q33Recieve", DataEncryptDecrypt.encryData(current.q33Recieve.ToString()));
      // The element is attached only after all its attributes are set. Attribute order inside the
      // element does not matter, because the reader looks attributes up by name.
      root.AppendChild(element);
    }
    // XmlDocument.Save creates the file or replaces an existing one, so the previous contents are
    // overwritten rather than merged.
    document.Save(filePath);
  }

  /// <summary>
  /// Returns a fresh list of new instances, one per child of the root, in file order. For example,
  /// a file written from a two-entry list yields a list of two, with counters restored only where
  /// the writer stored them.
  /// </summary>
  public static List<AchievementsData> ReadAchievementsData(string filePath)
  {
    XmlDocument xmlDocument = new XmlDocument();
    // Load throws if the file is missing or is not well-formed XML. The method catches nothing, so
    // the caller receives the exception.
    xmlDocument.Load(filePath);
    List<AchievementsData> achievementsDatas = new List<AchievementsData>();
    // The indexer returns the root only when its name is exactly currentAchievementsData, and
    // returns null otherwise, in which case the loop cannot start. The foreach casts each child to
    // XmlElement, so the root is expected to hold only elements.
    foreach (XmlElement current in xmlDocument["currentAchievementsData"].ChildNodes)
    {
      // Unity creates ScriptableObject types through CreateInstance rather than new. The object is
      // not saved as an asset here; it is only returned in the list.
      AchievementsData data = ScriptableObject.CreateInstance<AchievementsData>();
      // The presence check mirrors the zero skip on write. Attributes returns null for an absent
      // name, and then adCount keeps its starting value. A present value is decrypted and parsed
      // with Convert.ToInt32, which throws if the decrypted text is not an integer.
      if (current.Attributes["AdCount"] != null)
        data.adCount = System.Convert.ToInt32(DataEncryptDecrypt.Decrypt(current.GetAttribute("AdCount")));
      // KillCount is restored under the same presence rule, so a kill count of 5 saved as the
      // encrypted "5" reads back as 5.
      if (current.Attributes["KillCount"] != null)
        data.killCount = System.Convert.ToInt32(DataEncryptDecrypt.Decrypt(current.GetAttribute("KillCount")));
      if (current.Attributes["PotionCount"] != null)
        data.potionCount = System.Convert.ToInt32(DataEncryptDecrypt.Decrypt(current.GetAttribute("PotionCount")));
      // These reads have no presence check, so each element is expected to carry every Q_Clear
      // attribute the writer emits. A decrypted "True" sets the flag and "False" clears it;
      // Convert.ToBoolean ignores case.
      data.q_Clear1 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear1")));
      data.q_Clear2 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear2")));
      data.q_Clear3 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear3")));
      data.q_Clear4 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear4")));
      data.q_Clear5 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear5")));
      data.q_Clear6 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear6")));
      data.q_Clear7 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear7")));
      data.q_Clear8 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear8")));
      data.q_Clear9 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear9")));
      data.q_Clear10 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear10")));
      data.q_Clear11 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear11")));
      data.q_Clear12 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear12")));
      data.q_Clear13 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear13")));
      data.q_Clear14 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear14")));
      data.q_Clear15 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear15")));
      data.q_Clear16 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear16")));
      data.q_Clear17 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear17")));
      data.q_Clear18 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear18")));
      data.q_Clear19 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear19")));
      data.q_Clear20 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear20")));
      data.q_Clear21 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear21")));
      data.q_Clear22 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear22")));
      data.q_Clear23 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear23")));
      data.q_Clear24 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear24")));
      data.q_Clear25 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear25")));
      data.q_Clear26 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear26")));
      data.q_Clear27 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear27")));
      data.q_Clear28 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear28")));
      data.q_Clear29 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear29")));
      data.q_Clear30 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear30")));
      data.q_Clear31 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear31")));
      data.q_Clear32 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear32")));
      data.q_Clear33 = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q_Clear33")));
      // The Recieve flags are read the same way, by name, for indexes 1 to 33, and each one also
      // has no presence check.
      data.q1Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q1Recieve")));
      data.q2Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q2Recieve")));
      data.q3Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q3Recieve")));
      data.q4Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q4Recieve")));
      data.q5Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q5Recieve")));
      data.q6Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q6Recieve")));
      data.q7Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q7Recieve")));
      data.q8Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q8Recieve")));
      data.q9Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q9Recieve")));
      data.q10Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q10Recieve")));
      data.q11Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q11Recieve")));
      data.q12Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q12Recieve")));
      data.q13Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q13Recieve")));
      data.q14Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q14Recieve")));
      data.q15Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q15Recieve")));
      data.q16Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q16Recieve")));
      data.q17Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q17Recieve")));
      data.q18Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q18Recieve")));
      data.q19Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q19Recieve")));
      data.q20Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q20Recieve")));
      data.q21Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q21Recieve")));
      data.q22Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q22Recieve")));
      data.q23Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q23Recieve")));
      data.q24Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q24Recieve")));
      data.q25Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q25Recieve")));
      data.q26Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q26Recieve")));
      data.q27Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q27Recieve")));
      data.q28Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q28Recieve")));
      data.q29Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q29Recieve")));
      data.q30Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q30Recieve")));
      data.q31Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q31Recieve")));
      data.q32Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q32Recieve")));
      data.q33Recieve = System.Convert.ToBoolean(DataEncryptDecrypt.Decrypt(current.GetAttribute("Q33Recieve")));
      // Entries are added in the order their elements appear, which is the order in which the
      // writer received them.
      achievementsDatas.Add(data);
    }
    // If the root has no children, the result is an empty list rather than null.
    return achievementsDatas;
  }
}
