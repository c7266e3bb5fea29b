/*
 * Tracks three counters (ads watched, monsters killed, potions used) and 33 quest flags, and
 * clears each quest whose goal a counter or a reached round meets. The quests table maps each of
 * four kinds to quest numbers, goals holds the matching thresholds, and the flags are read and
 * written through reflection by the name Q_Clear plus the number. Each clear saves every counter
 * and flag to AchievementsManager.xml under the persistent data path and rebuilds the quest text.
 * Start loads that file before the first display.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so it holds the most recently awakened instance.
    /// </summary>
    public static AchievementsManager instance;

    public int adCount;
    public int killCount;
    public int potionCount;

    public bool Q_Clear1, Q_Clear2, Q_Clear3, Q_Clear4, Q_Clear5, Q_Clear6, Q_Clear7, Q_Clear8, Q_Clear9, Q_Clear10, Q_Clear11;
    public bool Q_Clear12, Q_Clear13, Q_Clear14, Q_Clear15, Q_Clear16, Q_Clear17, Q_Clear18, Q_Clear19, Q_Clear20, Q_Clear21, Q_Clear22;
    public bool Q_Clear23, Q_Clear24, Q_Clear25, Q_Clear26, Q_Clear27, Q_Clear28, Q_Clear29, Q_Clear30, Q_Clear31, Q_Clear32, Q_Clear33;

    // 업적창: 완료한 퀘스트 목록
    public Text questText;

    // 퀘스트 종류: 광고 시청, 몬스터 처치, 포션 사용, 라운드 달성
    static readonly string[] questNames = { "광고 시청 {0}회", "몬스터 처치 {0}마리", "포션 사용 {0}회", "라운드 {0} 달성" };
    /// <summary>
    /// quests and goals line up by index: quests[kind][i] clears at goals[kind][i]. For example,
    /// kind 1's fifth entry is quest 7 at 500 kills, and kind 0's third entry is quest 27 at 50
    /// ads. Across the four kinds the numbers 1 to 33 each appear once.
    /// </summary>
    static readonly int[][] quests =
    {
        new int[] { 1, 2, 27 },
        new int[] { 3, 4, 5, 6, 7, 28, 29, 30, 31, 32, 33 },
        new int[] { 8, 9, 10, 11 },
        new int[] { 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26 }
    };
    static readonly int[][] goals =
    {
        new int[] { 1, 10, 50 },
        new int[] { 10, 50, 100, 300, 500, 1000, 2000, 3000, 5000, 7000, 10000 },
        new int[] { 1, 10, 50, 100 },
        new int[] { 2, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70 }
    };
    // 종류마다 n번째 퀘스트의 명예 보상 = n * honorStep
    const int honorStep = 10;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Load();
        ViewQuest();
    }

    /// <summary>
    /// This only compares the current counter; the class never raises adCount, killCount or
    /// potionCount itself.
    /// </summary>
    public void Q1_Q2Clear()
    {
        QuestClear(0, adCount);
    }

    public void Q3_Q4_Q5_Q6_Q7Clear()
    {
        QuestClear(1, killCount);
    }

    public void Q8_Q9_Q10_Q11Clear()
    {
        QuestClear(2, potionCount);
    }

    /// <summary>
    /// The wave is compared directly, so reaching round 20 clears quests 12 to 16 (goals 2, 5, 10,
    /// 15, 20).
    /// </summary>
    public void QRoundClear(int wave)
    {
        QuestClear(3, wave);
    }

    // 완료한 퀘스트의 명예 보상 합
    public int QuestHonorReturn()
    {
        int honor = 0;
        for (int kind = 0; kind < quests.Length; kind++)
        {
            for (int i = 0; i < quests[kind].Length; i++)
            {
                if (IsClear(quests[kind][i]))
                {
                    // Honor depends on the quest's place in its kind's list, not on its number:
                    // quest 27 is third in kind 0 and gives 30, while quest 26 is fifteenth in
                    // kind 3 and gives 150.
                    honor += (i + 1) * honorStep;
                }
            }
        }
        return honor;
    }

    // 목표에 닿은 퀘스트를 완료하고 저장
    void QuestClear(int kind, int count)
    {
        // Flags are only ever set to true, never back to false. A count below every goal still
        // saves and redraws.
        for (int i = 0; i < quests[kind].Length; i++)
        {
            if (count >= goals[kind][i])
            {
                typeof(AchievementsManager).GetField("Q_Clear" + quests[kind][i]).SetValue(this, true);
            }
        }

        Save();
        ViewQuest();
    }

    bool IsClear(int q)
    {
        return (bool)typeof(AchievementsManager).GetField("Q_Clear" + q).GetValue(this);
    }

    void ViewQuest()
    {
        string text = string.Empty;
        for (int kind = 0; kind < quests.Length; kind++)
        {
            for (int i = 0; i < quests[kind].Length; i++)
            {
                if (IsClear(quests[kind][i]))
                {
                    // Lines come in kind order, not number order; for example, a cleared quest 27
                    // reads "Q27 광고 시청 50회 완료 (명예 30)".
                    text += "Q" + quests[kind][i] + " " + string.Format(questNames[kind], goals[kind][i]) + " 완료 (명예 " + (i + 1) * honorStep + ")\n";
                }
            }
        }
        questText.text = text;
    }

    // Save&Load
    void Save()
    {
        List<AchievementsData> achievementsDatas = new List<AchievementsData>();
        // One AchievementsData holds every counter and flag, and it is written as a one-item list.
        AchievementsData achievementsData = ScriptableObject.CreateInstance<AchievementsData>();

        achievementsData.adCount = adCount;
        achievementsData.killCount = killCount;
        achievementsData.potionCount = potionCount;
        for (int q = 1; q <= 33; q++)
        {
            // The data's field names start with a lowercase q_Clear, while this class uses
            // Q_Clear.
            typeof(AchievementsData).GetField("q_Clear" + q).SetValue(achievementsData, IsClear(q));
        }

        achievementsDatas.Add(achievementsData);

        AchievementsDataIO.WriteAchievementsData(achievementsDatas, Application.persistentDataPath + "/AchievementsManager.xml");
    }

    void Load()
    {
        // With no file, the counters and flags keep their inspector values.
        if (File.Exists(Application.persistentDataPath + "/AchievementsManager.xml"))
        {
            List<AchievementsData> achievementsDatas = AchievementsDataIO.ReadAchievementsData(Application.persistentDataPath + "/AchievementsManager.xml");

            // Each record is applied in turn, so if there are several, the last one's values stay.
            for (int i = 0; i < achievementsDatas.Count; i++)
            {
                adCount = achievementsDatas[i].adCount;
                killCount = achievementsDatas[i].killCount;
                potionCount = achievementsDatas[i].potionCount;
                for (int q = 1; q <= 33; q++)
                {
                    typeof(AchievementsManager).GetField("Q_Clear" + q).SetValue(this, typeof(AchievementsData).GetField("q_Clear" + q).GetValue(achievementsDatas[i]));
                }
            }
        }
    }
}
