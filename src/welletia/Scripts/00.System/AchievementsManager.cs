using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
    public static AchievementsManager instance;

    public int adCount;
    public int killCount;
    public int potionCount;

    public bool Q_Clear11;
    public bool Q_Clear27;
    public bool Q_Clear30;
    public bool Q_Clear33;

    void Awake()
    {
        instance = this;
    }

    public void Q1_Q2Clear() { }
    public void Q3_Q4_Q5_Q6_Q7Clear() { }
    public void Q8_Q9_Q10_Q11Clear() { }
    public void QRoundClear(int wave) { }
    public int QuestHonorReturn() { return 0; }
}
