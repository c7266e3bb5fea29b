/*
 * Holds the maximum wave, the current wave and a started flag. The XmlAttribute names match the
 * names GameSystemDataIO reads and writes, and its reader creates instances with CreateInstance
 * and sets the fields directly.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// GameSystemData
/// 
/// 게임시스템의 현재 웨이브와 시작여부를 가지고 있는 클래스
/// </summary>
public class GameSystemData : ScriptableObject {
    [XmlAttribute("MaxWave")]
    public int maxWave;

    [XmlAttribute("CurrentWave")]
    public int currentWave;

    [XmlAttribute("IsStart")]
    public bool isStart;

    public GameSystemData(int maxWave, int currentWave, bool isStart)
    {
        this.maxWave = maxWave;
        this.currentWave = currentWave;
        this.isStart = isStart;
    }
}
