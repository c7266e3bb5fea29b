using System.Collections.Generic;
using System.Xml;
using System; // Convert
using UnityEngine;

// upgrade를 읽고 write하는 코드 -> UpgradeSystem에 있던걸 분리함
// static 메서드만 가지므로 인스턴스화 없이 호출 가능함
public sealed class UpgradeSystemIO
{
    //text, PlayerPrefs 등의 정렬되지 않은 파일에 비해 xml파일은 정렬된 파일이기 때문에 가시성이 높아 작성하기 편하다.
    //가시성이 높아 파일을 데이터처럼 사용할 수도 있다.
    //또한 txt와 달리 xml은 가시성이 높지만, 어느 정도는 가독성이 낮기 때문에,
    //사용자가 파일을 열더라도 내부 내용을 파악하기가 쉽지 않기 때문에 보안에도 유리하다.
    public static void WriteUpgradeSystem(List<Upgrade> upgrades, string filePath)
    {
        // The file has a root <currentUpgrade> with one <UpgradeSystem> child per record. Each
        // value is stored as an encrypted attribute string.
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement dataList = xmlDoc.CreateElement("currentUpgrade");
        xmlDoc.AppendChild(dataList);

        foreach (Upgrade upgrade in upgrades)
        {
            XmlElement data = xmlDoc.CreateElement("UpgradeSystem");
            if (!string.IsNullOrEmpty(upgrade.jobName))
            {
                data.SetAttribute("JobName", DataEncryptDecrypt.encryData(upgrade.jobName));
            }
            // Zero levels and empty names are omitted. The reader leaves a missing attribute at
            // its default, so 0 comes back as 0 and an empty name comes back as null.
            if (!upgrade.atkInc_LV.Equals(0))
            {
                data.SetAttribute("AtkInc_LV", DataEncryptDecrypt.encryData(upgrade.atkInc_LV.ToString()));
            }
            if (!upgrade.atkSpdInc_LV.Equals(0))
            {
                data.SetAttribute("AtkSpdInc_LV", DataEncryptDecrypt.encryData(upgrade.atkSpdInc_LV.ToString()));
            }
            if (!upgrade.maxHpInc_LV.Equals(0))
            {
                data.SetAttribute("MaxHpInc_LV", DataEncryptDecrypt.encryData(upgrade.maxHpInc_LV.ToString()));
            }
            if (!upgrade.moveInc_LV.Equals(0))
            {
                data.SetAttribute("MoveInc_LV", DataEncryptDecrypt.encryData(upgrade.moveInc_LV.ToString()));
            }
            dataList.AppendChild(data);
        }
        // XmlDocument.Save overwrites any existing file at filePath.
        xmlDoc.Save(filePath);
    }

    // XML 읽어서 리스트로 저장
    public static List<Upgrade> ReadUpgradeSystem(string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver keeps Load from fetching external entities or DTDs.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(filePath);

        // If the root is not <currentUpgrade>, dataList is null and the foreach throws. A child
        // that is not an element, such as a comment, fails the cast to XmlElement.
        XmlElement dataList = xmlDoc["currentUpgrade"];
        List<Upgrade> upgrades = new List<Upgrade>();

        foreach (XmlElement data in dataList.ChildNodes)
        {
            Upgrade upgrade = ScriptableObject.CreateInstance<Upgrade>();
            if (data.Attributes["JobName"] != null)
            {
                upgrade.jobName = DataEncryptDecrypt.Decrypt(data.GetAttribute("JobName"));
            }
            if (data.Attributes["AtkInc_LV"] != null)
            {
                // Convert.ToInt32 throws FormatException when the decrypted text is not an
                // integer.
                upgrade.atkInc_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(data.GetAttribute("AtkInc_LV")));
            }
            if (data.Attributes["AtkSpdInc_LV"] != null)
            {
                upgrade.atkSpdInc_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(data.GetAttribute("AtkSpdInc_LV")));
            }
            if (data.Attributes["MaxHpInc_LV"] != null)
            {
                upgrade.maxHpInc_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(data.GetAttribute("MaxHpInc_LV")));
            }
            if (data.Attributes["MoveInc_LV"] != null)
            {
                upgrade.moveInc_LV = Convert.ToInt32(DataEncryptDecrypt.Decrypt(data.GetAttribute("MoveInc_LV")));
            }
            upgrades.Add(upgrade);
        }
        return upgrades;
    }
}
