/*
 * Holds scene references to soldier spawn points, the soldier parent, soldier counts and the three
 * hero controllers, published through a static instance.
 */
using UnityEngine;

public class MySoldierManager : MonoBehaviour
{
    public static MySoldierManager instance;

    public GameObject respawnPoint;
    public Transform mySoldiersTr;
    public RespawnCheck[] rangeRespawnPoint;
    public GameObject musket_RespawnPoint;
    public GameObject wizard_T_RespawnPoint;
    public GameObject wizard_F_RespawnPoint;

    public GameObject mySoldier;
    public GameObject mySoldiersHierarchy;
    public int currentSoldierNum;
    public int maxSoldierNum;

    /// <summary>
    /// SkillManager.ApplyEquipSkill picks from these by player layer minus 10, in this order, and
    /// skips a null one.
    /// </summary>
    public SwordController swordController;
    public LancerController lancerController;
    public LongBowController longBowController;

    void Awake()
    {
        instance = this;
    }
}
