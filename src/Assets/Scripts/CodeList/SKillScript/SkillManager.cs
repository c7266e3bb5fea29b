using UnityEngine;

public class SkillManager : MonoBehaviour
{
    public static SkillManager instance;

    public bool equipCheck1;
    public bool equipCheck2;
    public bool equipCheck3;

    void Awake()
    {
        instance = this;
    }

    public void Save() { }
    public void Load() { }
    public void ViewSkill() { }
    public void AllEquipHighLightedFalse() { }
    public void ApplyEquipSkill() { }
    public void GetOneSwordSkill1() { }
    public void GetOneSwordSkill2() { }
    public void GetOneSwordSkill3() { }
    public void GetLancerSkill1() { }
    public void GetLancerSkill2() { }
    public void GetLancerSkill3() { }
    public void GetLongBowSkill1() { }
    public void GetLongBowSkill2() { }
    public void GetLongBowSkill3() { }
}
