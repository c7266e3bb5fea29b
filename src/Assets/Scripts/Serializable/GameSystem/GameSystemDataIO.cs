using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// GameSystemDataIO
/// 
/// 게임시스템의 XML 파일을 읽고 쓰는 메서드를 가지는 클래스
/// </summary>
public sealed class GameSystemDataIO
{
    private static int maxWave;
    private static int currentWave;
    private static bool isStart;

    /// <summary>
    /// WriteGameSystemData
    /// 
    /// XML파일을 쓰는 메서드
    /// 암호화 클래스를 통하여 데이터는 암호화하여 저장한다.
    /// </summary>
    /// <param name="gameSystemDatas">파일에 저장할 게임시스템 정보 리스트</param>
    /// <param name="filePath">저장할 파일 경로</param>
    public static void WriteGameSystemData(List<GameSystemData> gameSystemDatas, string filePath)
    {
        XmlDocument doc = new XmlDocument();

        // ReadGameSystemData looks up the root by this exact name.
        XmlElement gameSystemDataRoot = doc.CreateElement("currentGameSystemData");
        doc.AppendChild(gameSystemDataRoot);

        foreach (GameSystemData gameSystemData in gameSystemDatas)
        {
            // The reader walks every child of the root without checking this element name.
            XmlElement gameSystemDataNode = doc.CreateElement("TreasureData");
            // Each value is encrypted on its own, so each attribute is decrypted separately when
            // read.
            gameSystemDataNode.SetAttribute("MaxWave", DataEncryptDecrypt.encryData(gameSystemData.maxWave.ToString()));
            gameSystemDataNode.SetAttribute("CurrentWave", DataEncryptDecrypt.encryData(gameSystemData.currentWave.ToString()));
            gameSystemDataNode.SetAttribute("IsStart", DataEncryptDecrypt.encryData(gameSystemData.isStart.ToString()));
            gameSystemDataRoot.AppendChild(gameSystemDataNode);
        }
        // This overwrites any existing file. An empty list writes just the root element.
        doc.Save(filePath);
    }

    /// <summary>
    /// ReadGameSystemData
    /// 
    /// XML파일을 읽고 데이터를 배열에 저장하는 메서드
    /// 암호화되어있는 데이터를 읽을 수 있도록 복호화 하여 읽는다.
    /// </summary>
    /// <param name="filePath">읽어올 파일 경로</param>
    public static List<GameSystemData> ReadGameSystemData(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(filePath);
        // This is null if the root is missing, which makes the loop below throw.
        XmlElement gameSystemDataRoot = doc["currentGameSystemData"];

        List<GameSystemData> gameSystemDatas = new List<GameSystemData>();

        // Each child is cast to XmlElement, so a comment or other non-element node throws here.
        foreach (XmlElement gameSystemDataNode in gameSystemDataRoot.ChildNodes)
        {
            GameSystemData gameSystemData = ScriptableObject.CreateInstance<GameSystemData>();

            // If a parse fails, the field keeps its default of 0 or false.
            if (int.TryParse(DataEncryptDecrypt.Decrypt(gameSystemDataNode.GetAttribute("MaxWave")), out maxWave))
            {
                gameSystemData.maxWave = maxWave;
            }

            if (int.TryParse(DataEncryptDecrypt.Decrypt(gameSystemDataNode.GetAttribute("CurrentWave")), out currentWave))
            {
                gameSystemData.currentWave = currentWave;
            }

            // bool.ToString writes "True" or "False", and bool.TryParse reads either back
            // regardless of case.
            if (bool.TryParse(DataEncryptDecrypt.Decrypt(gameSystemDataNode.GetAttribute("IsStart")), out isStart))
            {
                gameSystemData.isStart = isStart;
            }

            gameSystemDatas.Add(gameSystemData);
        }

        return gameSystemDatas;
    }
}
