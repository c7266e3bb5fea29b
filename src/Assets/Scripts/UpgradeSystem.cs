/*
 * Holds the attack, attack-speed, max-HP and move upgrade levels for one job and sells level-ups
 * for player gold. It saves the levels to an XML file named after jobName and pushes them, with
 * derived stats, onto the matching soldier controller. soldierLayer picks sword (10), lancer (11)
 * or longbow (12), and ratings picks which "(Clone)" object is searched for. Every LV_UP method
 * checks the price, raises the level, deducts gold, saves both this data and the player, and ends
 * with ShowStat. ShowStat pushes levels to the controller, recomputes speed, recovery, HP and
 * move, refreshes labels and SoldierInfoText, then calls TreasureManager.ApplyTreasure.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSystem : MonoBehaviour
{
    /// <summary>
    /// Set by DeleteSaveData and Load to the per-job file path, jobName + ".xml".
    /// </summary>
    private string path;

    /// <summary>
    /// Read by SoldierInfoText, the LV_UP methods and AllUpgradeReset. ShowStat has a parameter
    /// with the same name that hides this field inside it.
    /// </summary>
    public int soldierLayer;
    public int soldierIdx;

    public List<GameObject> upgradeBtns;

    public Text jobName_Text;
    public Text info_Text;

    /// <summary>
    /// Forms the save file name. Load also replaces it with the name stored in the file.
    /// </summary>
    public string jobName;
    /// <summary>
    /// Compared against "Normal", "Expert" and "Master" to choose which clone name the controller
    /// lookups search for.
    /// </summary>
    public string ratings;

    /// <summary>
    /// All price and level labels are optional; ShowStat checks each one for null before writing to
    /// it.
    /// </summary>
    public Text atkIncReqGoldText;
    public Text atkIncLVText;

    public Text atkSpdIncReqGoldText;
    public Text atkSpdIncLVText;

    public Text maxHpIncReqGoldText;
    public Text maxHpIncLVText;

    public Text moveIncReqGoldText;
    public Text moveIncLVText;

    public Text buildingLogInfoText;

    /// <summary>
    /// These levels are the values that get saved. ShowStat copies them onto the controller, and
    /// the purchase price is computed from the controller's copy.
    /// </summary>
    [Header("Attack")]
    public int atkInc_LV;
    /// <summary>
    /// Holds the last computed attack price; it is recalculated on every purchase attempt.
    /// </summary>
    public int atkInc_LV_Amount;

    public int atkSpdInc_LV;
    /// <summary>
    /// Holds the last computed attack-speed price, recalculated on every purchase attempt.
    /// </summary>
    public int aktSpdInc_LV_Amount;

    [Header("Health")]
    public int maxHpInc_LV;
    public int maxHpInc_LV_Amount;

    [Header("Move")]
    public int moveInc_LV;
    public int moveInc_LV_Amount;

    public GameObject oneSwordImg;
    public GameObject lancerImg;
    public GameObject longBowImg;

    MySoldierManager mySoldierManager;

    /// <summary>
    /// Cached by the *ControllerComponent methods and only looked up again while null.
    /// </summary>
    public SwordController swordController;
    public LancerController lancerController;
    public LongBowController longBowController;


    /// <summary>
    /// TreasureManager reads atkInc_LV and maxHpInc_LV through this instance when computing damage
    /// and HP.
    /// </summary>
    public static UpgradeSystem instance;
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Found by tag, the same lookup TreasureManager uses.
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();      
    }

    /// <summary>
    /// The argument selects the controller to update. The info panel and treasure bonuses that run
    /// at the end use soldierLayer and the player's layer instead.
    /// </summary>
    public void ShowStat(int soldierLayer)
    {
        switch (soldierLayer)
        {
            //검사
            case 10:
                #region Sword
                // Resolves the controller by clone name if it is not cached yet; if nothing is
                // found, this whole case is skipped.
                SwordControllerComponent();

                if (swordController != null)
                {
                    // The controller's levels are overwritten from this component, which the price
                    // labels and the next purchase then read.
                    swordController.atkInc_LV = atkInc_LV;
                    swordController.atkSpdInc_LV = atkSpdInc_LV;
                    swordController.maxHpInc_LV = maxHpInc_LV;
                    swordController.moveInc_LV = moveInc_LV;

                    //공격속도
                    //기본 공격속도는 0.8
                    float t_attackSpeed = 0.8f + atkSpdInc_LV / 100f;
                    // t_attackSpeed is 0.8 plus one hundredth per level; level 1 gives 0.81 and
                    // level 20 gives 1.0. It drives both the animator parameter and the stored
                    // attackSpeed.
                    swordController.m_Animator.SetFloat("attackSpeed", t_attackSpeed);
                    swordController.attackSpeed = t_attackSpeed;

                    //포션 회복량 조정 //LV증가시 1LV당 2증가
                    PlayerController.instance.recoveryAmount = maxHpInc_LV * 2 + 5 + PlayerController.instance.t_recoveryAmount;
                    // Recovery is 2 per max-HP level plus 5 plus the player's t_recoveryAmount.
                    // For example, level 3 with no bonus gives 11, shown as "+11".
                    ItemCoolTimeController.instance.RecoveryText.text = "+" + PlayerController.instance.recoveryAmount;

                    // Copies the controller's current maxHp. ApplyTreasure, called at the end of
                    // this method, recomputes that value from defaults, upgrades and treasures.
                    PlayerController.instance.maxHp = swordController.maxHp;
                    PlayerController.instance.hpSlider.maxValue = swordController.maxHp;
                    swordController.hpSlider.maxValue = swordController.maxHp;

                    // For example, defaultMoveSpeed 2 with moveInc_LV 3 × moveInc 0.1 gives 2.3.
                    swordController.moveSpeed = swordController.defaultMoveSpeed + moveInc_LV * swordController.moveInc;

                    // The shown price uses the same level × Magnification formula the purchase
                    // uses. For example, level 4 × 100 is shown as "400"; {0:n0} adds group
                    // separators and drops decimals.
                    if (atkIncReqGoldText != null)
                    {
                        atkIncReqGoldText.text = "" + string.Format("{0:n0}", swordController.atkInc_LV * swordController.atkInc_LV_Magnification);
                    }

                    if (atkIncLVText != null)
                    {
                        atkIncLVText.text = "LV." + string.Format("{0:n0}", swordController.atkInc_LV);
                    }


                    if (maxHpIncReqGoldText != null)
                    {
                        maxHpIncReqGoldText.text = "" + string.Format("{0:n0}", swordController.maxHpInc_LV * swordController.maxHpInc_LV_Magnification);
                    }

                    if (maxHpIncLVText != null)
                    {
                        maxHpIncLVText.text = "LV." + string.Format("{0:n0}", swordController.maxHpInc_LV);
                    }


                    if (atkSpdIncReqGoldText != null)
                    {
                        atkSpdIncReqGoldText.text = "" + string.Format("{0:n0}", swordController.atkSpdInc_LV * swordController.aktSpdInc_LV_Magnification);
                    }

                    if (atkSpdIncLVText != null)
                    {
                        atkSpdIncLVText.text = "LV." + string.Format("{0:n0}", swordController.atkSpdInc_LV);
                    }


                    if (moveIncReqGoldText != null)
                    {
                        moveIncReqGoldText.text = "" + string.Format("{0:n0}", swordController.moveInc_LV * swordController.moveInc_LV_Magnification);
                    }

                    if (moveIncLVText != null)
                    {
                        moveIncLVText.text = "LV." + string.Format("{0:n0}", swordController.moveInc_LV);
                    }
                }
                #endregion
                break;

            //창병
            case 11:
                #region Lancer
                // Same steps as the sword case, applied to the lancer controller.
                LancerControllerComponent();

                if (lancerController != null)
                {
                    lancerController.atkInc_LV = atkInc_LV;
                    lancerController.atkSpdInc_LV = atkSpdInc_LV;
                    lancerController.maxHpInc_LV = maxHpInc_LV;
                    lancerController.moveInc_LV = moveInc_LV;

                    //공격속도
                    //기본 공격속도는 0.8
                    float t_attackSpeed = 0.8f + atkSpdInc_LV / 100f;
                    lancerController.m_Animator.SetFloat("attackSpeed", t_attackSpeed);
                    lancerController.attackSpeed = t_attackSpeed;

                    //포션 회복량 조정 //LV증가시 1LV당 2증가
                    PlayerController.instance.recoveryAmount = maxHpInc_LV * 2 + 5 + PlayerController.instance.t_recoveryAmount;
                    ItemCoolTimeController.instance.RecoveryText.text = "+" + PlayerController.instance.recoveryAmount;

                    PlayerController.instance.maxHp = lancerController.maxHp;
                    PlayerController.instance.hpSlider.maxValue = lancerController.maxHp;
                    lancerController.hpSlider.maxValue = lancerController.maxHp;

                    lancerController.moveSpeed = lancerController.defaultMoveSpeed + moveInc_LV * lancerController.moveInc;

                    if (atkIncReqGoldText != null)
                    {
                        atkIncReqGoldText.text = "" + string.Format("{0:n0}", lancerController.atkInc_LV * lancerController.atkInc_LV_Magnification);
                    }

                    if (atkIncLVText != null)
                    {
                        atkIncLVText.text = "LV." + string.Format("{0:n0}", lancerController.atkInc_LV);
                    }


                    if (maxHpIncReqGoldText != null)
                    {
                        maxHpIncReqGoldText.text = "" + string.Format("{0:n0}", lancerController.maxHpInc_LV * lancerController.maxHpInc_LV_Magnification);
                    }

                    if (maxHpIncLVText != null)
                    {
                        maxHpIncLVText.text = "LV." + string.Format("{0:n0}", lancerController.maxHpInc_LV);
                    }


                    if (atkSpdIncReqGoldText != null)
                    {
                        atkSpdIncReqGoldText.text = "" + string.Format("{0:n0}", lancerController.atkSpdInc_LV * lancerController.aktSpdInc_LV_Magnification);
                    }

                    if (atkSpdIncLVText != null)
                    {
                        atkSpdIncLVText.text = "LV." + string.Format("{0:n0}", lancerController.atkSpdInc_LV);
                    }


                    if (moveIncReqGoldText != null)
                    {
                        moveIncReqGoldText.text = "" + string.Format("{0:n0}", lancerController.moveInc_LV * lancerController.moveInc_LV_Magnification);
                    }

                    if (moveIncLVText != null)
                    {
                        moveIncLVText.text = "LV." + string.Format("{0:n0}", lancerController.moveInc_LV);
                    }
                }
                #endregion
                break;

            //궁수
            case 12:
                #region LongBow
                // Same steps as the sword case, applied to the longbow controller.
                LongBowControllerComponent();

                if (longBowController != null)
                {
                    longBowController.atkInc_LV = atkInc_LV;
                    longBowController.atkSpdInc_LV = atkSpdInc_LV;
                    longBowController.maxHpInc_LV = maxHpInc_LV;
                    longBowController.moveInc_LV = moveInc_LV;

                    //공격속도
                    //기본 공격속도는 0.8
                    float t_attackSpeed = 0.8f + atkSpdInc_LV / 100f;
                    longBowController.m_Animator.SetFloat("attackSpeed", t_attackSpeed);
                    longBowController.attackSpeed = t_attackSpeed;

                    //포션 회복량 조정 //LV증가시 1LV당 2증가
                    PlayerController.instance.recoveryAmount = maxHpInc_LV * 2 + 5 + PlayerController.instance.t_recoveryAmount;
                    ItemCoolTimeController.instance.RecoveryText.text = "+" + PlayerController.instance.recoveryAmount;

                    PlayerController.instance.maxHp = longBowController.maxHp;
                    PlayerController.instance.hpSlider.maxValue = longBowController.maxHp;
                    longBowController.hpSlider.maxValue = longBowController.maxHp;

                    longBowController.moveSpeed = longBowController.defaultMoveSpeed + moveInc_LV * longBowController.moveInc;

                    if (atkIncReqGoldText != null)
                    {
                        atkIncReqGoldText.text = "" + string.Format("{0:n0}", longBowController.atkInc_LV * longBowController.atkInc_LV_Magnification);
                    }

                    if (atkIncLVText != null)
                    {
                        atkIncLVText.text = "LV." + string.Format("{0:n0}", longBowController.atkInc_LV);
                    }


                    if (maxHpIncReqGoldText != null)
                    {
                        maxHpIncReqGoldText.text = "" + string.Format("{0:n0}", longBowController.maxHpInc_LV * longBowController.maxHpInc_LV_Magnification);
                    }

                    if (maxHpIncLVText != null)
                    {
                        maxHpIncLVText.text = "LV." + string.Format("{0:n0}", longBowController.maxHpInc_LV);
                    }


                    if (atkSpdIncReqGoldText != null)
                    {
                        atkSpdIncReqGoldText.text = "" + string.Format("{0:n0}", longBowController.atkSpdInc_LV * longBowController.aktSpdInc_LV_Magnification);
                    }

                    if (atkSpdIncLVText != null)
                    {
                        atkSpdIncLVText.text = "LV." + string.Format("{0:n0}", longBowController.atkSpdInc_LV);
                    }


                    if (moveIncReqGoldText != null)
                    {
                        moveIncReqGoldText.text = "" + string.Format("{0:n0}", longBowController.moveInc_LV * longBowController.moveInc_LV_Magnification);
                    }

                    if (moveIncLVText != null)
                    {
                        moveIncLVText.text = "LV." + string.Format("{0:n0}", longBowController.moveInc_LV);
                    }
                }
                #endregion
                break;
        }

        // Uses the soldierLayer field rather than this method's argument.
        SoldierInfoText();

        // Applies treasure bonuses for the player's own layer after the upgrade stats have been
        // pushed. ApplyTreasure rebuilds damage and maxHp from the defaults, so repeated ShowStat
        // calls do not stack them.
        if(PlayerController.instance.player != null)
        {
            TreasureManager.instance.ApplyTreasure(PlayerController.instance.player.layer);
        }
    }

    /// <summary>
    /// Shows only the portrait for the selected class and fills the title and stat text from the
    /// cached controller. A jobName matching none of the three tiers leaves the previous title in
    /// place.
    /// </summary>
    public void SoldierInfoText()
    {
        switch (soldierLayer)
        {
            //검사
            case 10:
                #region Sword
                SwordControllerComponent();

                if (swordController != null)
                {
                    oneSwordImg.SetActive(true);
                    lancerImg.SetActive(false);
                    longBowImg.SetActive(false);

                    //직업 이름
                    if (swordController.jobName.Equals("OneSwordNormal"))
                    {
                        jobName_Text.text = "초급기사";
                    }
                    else if (swordController.jobName.Equals("OneSwordExpert"))
                    {
                        jobName_Text.text = "숙련기사";
                    }
                    else if (swordController.jobName.Equals("OneSwordMaster"))
                    {
                        jobName_Text.text = "소드마스터";
                    }

                    //직업별 정보
                    info_Text.text = "공격력 : " + swordController.damage +
                        "\n타겟 수 : " + swordController.targetNum +
                        "\n공격속도 : " + swordController.attackSpeed +
                        "\n체력 : " + swordController.currentHp + " / " + swordController.maxHp +
                        "\n이동속도 : " + swordController.moveSpeed +
                        "\n체력흡수량 : " + swordController.hpAbsorption +
                        "\n넉백확률 : " + swordController.knockBackPer +
                        "\n공격력 증가율 : " + swordController.t_damage +
                        "\n데미지 감소량 : " + swordController.t_shootedDamage +
                        "\n포션 회복량 : " + PlayerController.instance.recoveryAmount;
                }

                #endregion
                break;

            //창병
            case 11:
                #region Lancer
                LancerControllerComponent();

                if (lancerController != null)
                {
                    oneSwordImg.SetActive(false);
                    lancerImg.SetActive(true);
                    longBowImg.SetActive(false);

                    //직업 이름
                    if (lancerController.jobName.Equals("LancerNormal"))
                    {
                        jobName_Text.text = "초급랜서";
                    }
                    else if (lancerController.jobName.Equals("LancerExpert"))
                    {
                        jobName_Text.text = "숙련랜서";
                    }
                    else if (lancerController.jobName.Equals("LancerMaster"))
                    {
                        jobName_Text.text = "랜스마스터";
                    }

                    //직업별 정보
                    info_Text.text = "공격력 : " + lancerController.damage +
                        "\n타겟 수 : " + lancerController.targetNum +
                        "\n공격속도 : " + lancerController.attackSpeed +
                        "\n체력 : " + lancerController.currentHp + " / " + lancerController.maxHp +
                        "\n이동속도 : " + lancerController.moveSpeed +
                        "\n체력흡수량 : " + lancerController.hpAbsorption +
                        "\n넉백확률 : " + lancerController.knockBackPer +
                        "\n공격력 증가율 : " + lancerController.t_damage +
                        "\n데미지 감소량 : " + lancerController.t_shootedDamage +
                        "\n포션 회복량 : " + PlayerController.instance.recoveryAmount;
                }
                #endregion
                break;

            //궁수
            case 12:
                #region LongBow
                LongBowControllerComponent();

                if (longBowController != null)
                {
                    oneSwordImg.SetActive(false);
                    lancerImg.SetActive(false);
                    longBowImg.SetActive(true);

                    //직업 이름
                    if (longBowController.jobName.Equals("LongBowNormal"))
                    {
                        jobName_Text.text = "초급롱보우";
                    }
                    else if (longBowController.jobName.Equals("LongBowExpert"))
                    {
                        jobName_Text.text = "숙련롱보우";
                    }
                    else if (longBowController.jobName.Equals("LongBowMaster"))
                    {
                        jobName_Text.text = "롱보우마스터";
                    }

                    //직업별 정보
                    info_Text.text = "공격력 : " + longBowController.damage +
                        "\n타겟 수 : " + longBowController.targetNum +
                        "\n공격속도 : " + longBowController.attackSpeed +
                        "\n체력 : " + longBowController.currentHp + " / " + longBowController.maxHp +
                        "\n이동속도 : " + longBowController.moveSpeed +
                        "\n체력흡수량 : " + longBowController.hpAbsorption +
                        "\n넉백확률 : " + longBowController.knockBackPer +
                        "\n공격력 증가율 : " + longBowController.t_damage +
                        "\n데미지 감소량 : " + longBowController.t_shootedDamage +
                        "\n포션 회복량 : " + PlayerController.instance.recoveryAmount;
                }
                #endregion
                break;
        }
    }


    //획득한 골드를 체크해서 골드가 아이템 구매 가격 이상이 되면 구매 가능하게한다
    //===========
    //1. Attack
    public void AtkInc_LV_UP()
    {
        // Only the attack purchase refreshes equipped skills, and it does so before any price
        // check.
        SkillManager.instance.ApplyEquipSkill();
        
        switch (soldierLayer)
        {
            //검사
            case 10:
                SwordControllerComponent();
                if (swordController != null)
                {
                    // The price is the controller's current level times its magnification. For
                    // example, level 3 × 500 costs 1500, and level 0 would cost nothing.
                    atkInc_LV_Amount = swordController.atkInc_LV * swordController.atkInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= atkInc_LV_Amount)
                    {
                        // Only this component's level rises here; the controller gets the new
                        // level when ShowStat runs at the end.
                        atkInc_LV++;

                        PlayerController.instance.gold -= atkInc_LV_Amount;
                        PlayerController.instance.GetGoldText();

                        // Both the upgrade levels and the player's reduced gold are saved right
                        // away, so the two files stay in step.
                        Save();
                        PlayerController.instance.Save();
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //창병
            case 11:
                LancerControllerComponent();
                if (lancerController != null)
                {
                    atkInc_LV_Amount = lancerController.atkInc_LV * lancerController.atkInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= atkInc_LV_Amount)
                    {
                        atkInc_LV++;

                        PlayerController.instance.gold -= atkInc_LV_Amount;
                        PlayerController.instance.GetGoldText();

                        Save();
                        PlayerController.instance.Save();
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //궁수
            case 12:
                LongBowControllerComponent();
                if (longBowController != null)
                {
                    atkInc_LV_Amount = longBowController.atkInc_LV * longBowController.atkInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= atkInc_LV_Amount)
                    {
                        atkInc_LV++;

                        PlayerController.instance.gold -= atkInc_LV_Amount;
                        PlayerController.instance.GetGoldText();

                        Save();
                        PlayerController.instance.Save();
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;
        }
        // Runs whether or not the purchase succeeded, so labels always show the current level and
        // price.
        ShowStat(soldierLayer);
    }

    //2. AtkSpd
    public void AtkSpdInc_LV_UP()
    {
        switch (soldierLayer)
        {
            //검사
            case 10:
                SwordControllerComponent();
                if (swordController != null)
                {
                    aktSpdInc_LV_Amount = swordController.atkSpdInc_LV * swordController.aktSpdInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= aktSpdInc_LV_Amount)
                    {
                        // The cap is checked only after the gold check, so a player short of gold
                        // at the cap sees the gold message. Because the test is <, the level can
                        // reach maxAtkSpdInc_LV.
                        if (swordController.atkSpdInc_LV < swordController.maxAtkSpdInc_LV)
                        {
                            atkSpdInc_LV++;

                            PlayerController.instance.gold -= aktSpdInc_LV_Amount;
                            PlayerController.instance.GetGoldText();

                            Save();
                            PlayerController.instance.Save();
                        }
                        else
                        {
                            InfoTextController.instance.Text("더 이상 업그레이드가 불가능합니다");
                        }
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //창병
            case 11:
                LancerControllerComponent();
                if (lancerController != null)
                {
                    aktSpdInc_LV_Amount = lancerController.atkSpdInc_LV * lancerController.aktSpdInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= aktSpdInc_LV_Amount)
                    {
                        if (lancerController.atkSpdInc_LV < lancerController.maxAtkSpdInc_LV)
                        {
                            atkSpdInc_LV++;

                            PlayerController.instance.gold -= aktSpdInc_LV_Amount;
                            PlayerController.instance.GetGoldText();

                            Save();
                            PlayerController.instance.Save();
                        }
                        else
                        {
                            InfoTextController.instance.Text("더 이상 업그레이드가 불가능합니다");
                        }
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //궁수
            case 12:
                LongBowControllerComponent();
                if (longBowController != null)
                {
                    aktSpdInc_LV_Amount = longBowController.atkSpdInc_LV * longBowController.aktSpdInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= aktSpdInc_LV_Amount)
                    {
                        if (longBowController.atkSpdInc_LV < longBowController.maxAtkSpdInc_LV)
                        {
                            atkSpdInc_LV++;

                            PlayerController.instance.gold -= aktSpdInc_LV_Amount;
                            PlayerController.instance.GetGoldText();

                            Save();
                            PlayerController.instance.Save();
                        }
                        else
                        {
                            InfoTextController.instance.Text("더 이상 업그레이드가 불가능합니다");
                        }
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;
        }
        // Refreshes stats and labels after any attack-speed attempt.
        ShowStat(soldierLayer);
    }

    //3. MaxHp
    public void MaxHpInc_LV_UP()
    {
        // Max HP has no level cap; only gold limits it.
        switch (soldierLayer)
        {
            //검사
            case 10:
                SwordControllerComponent();
                if (swordController != null)
                {
                    maxHpInc_LV_Amount = swordController.maxHpInc_LV * swordController.maxHpInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= maxHpInc_LV_Amount)
                    {
                        maxHpInc_LV++;

                        PlayerController.instance.gold -= maxHpInc_LV_Amount;
                        PlayerController.instance.GetGoldText();

                        Save();
                        PlayerController.instance.Save();
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //창병
            case 11:
                LancerControllerComponent();
                if (lancerController != null)
                {
                    maxHpInc_LV_Amount = lancerController.maxHpInc_LV * lancerController.maxHpInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= maxHpInc_LV_Amount)
                    {
                        maxHpInc_LV++;

                        PlayerController.instance.gold -= maxHpInc_LV_Amount;
                        PlayerController.instance.GetGoldText();

                        Save();
                        PlayerController.instance.Save();

                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //궁수
            case 12:
                LongBowControllerComponent();
                if (longBowController != null)
                {
                    maxHpInc_LV_Amount = longBowController.maxHpInc_LV * longBowController.maxHpInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= maxHpInc_LV_Amount)
                    {
                        maxHpInc_LV++;

                        PlayerController.instance.gold -= maxHpInc_LV_Amount;
                        PlayerController.instance.GetGoldText();

                        Save();
                        PlayerController.instance.Save();
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;
        }
        // Refreshes stats and labels after any max-HP attempt.
        ShowStat(soldierLayer);
    }

    //4. Move
    public void MoveInc_LV_UP()
    {
        switch (soldierLayer)
        {
            //검사
            case 10:
                SwordControllerComponent();
                if (swordController != null)
                {
                    moveInc_LV_Amount = swordController.moveInc_LV * swordController.moveInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= moveInc_LV_Amount)
                    {
                        // The move cap is checked the same way as attack speed: gold first, then
                        // level < maxMoveInc_LV.
                        if (swordController.moveInc_LV < swordController.maxMoveInc_LV)
                        {
                            moveInc_LV++;

                            PlayerController.instance.gold -= moveInc_LV_Amount;
                            PlayerController.instance.GetGoldText();

                            Save();
                            PlayerController.instance.Save();
                        }
                        else
                        {
                            InfoTextController.instance.Text("더 이상 업그레이드가 불가능합니다");
                        }
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //창병
            case 11:
                LancerControllerComponent();
                if (lancerController != null)
                {
                    moveInc_LV_Amount = lancerController.moveInc_LV * lancerController.moveInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= moveInc_LV_Amount)
                    {
                        if (lancerController.moveInc_LV < lancerController.maxMoveInc_LV)
                        {
                            moveInc_LV++;

                            PlayerController.instance.gold -= moveInc_LV_Amount;
                            PlayerController.instance.GetGoldText();

                            Save();
                            PlayerController.instance.Save();
                        }
                        else
                        {
                            InfoTextController.instance.Text("더 이상 업그레이드가 불가능합니다");
                        }
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;

            //궁수
            case 12:
                LongBowControllerComponent();
                if (longBowController != null)
                {
                    moveInc_LV_Amount = longBowController.moveInc_LV * longBowController.moveInc_LV_Magnification;

                    //금액 맞추면 해당 LV 올리면서 구매
                    if (PlayerController.instance.gold >= moveInc_LV_Amount)
                    {
                        if (longBowController.moveInc_LV < longBowController.maxMoveInc_LV)
                        {
                            moveInc_LV++;

                            PlayerController.instance.gold -= moveInc_LV_Amount;
                            PlayerController.instance.GetGoldText();

                            Save();
                            PlayerController.instance.Save();
                        }
                        else
                        {
                            InfoTextController.instance.Text("더 이상 업그레이드가 불가능합니다");
                        }
                    }
                    else
                    {
                        InfoTextController.instance.Text("골드가 부족합니다");
                    }
                }
                break;
        }
        // Refreshes stats and labels after any move attempt.
        ShowStat(soldierLayer);
    }

    //전체 업그레이드 초기화
    public void AllUpgradeReset()
    {
        // Levels reset to 1 rather than 0. The XML writer skips zero-valued levels, and prices are
        // level times magnification.
        atkInc_LV = 1;
        atkSpdInc_LV = 1;
        maxHpInc_LV = 1;
        moveInc_LV = 1;


        switch (soldierLayer)
        {
            //검사
            case 10:
                SwordControllerComponent();
                if (swordController != null)
                {
                    swordController.atkInc_LV = 1;
                    swordController.atkSpdInc_LV = 1;
                    swordController.maxHpInc_LV = 1;
                    swordController.moveInc_LV = 1;
                }
                break;

            //창병
            case 11:
                LancerControllerComponent();
                if (lancerController != null)
                {
                    lancerController.atkInc_LV = 1;
                    lancerController.atkSpdInc_LV = 1;
                    lancerController.maxHpInc_LV = 1;
                    lancerController.moveInc_LV = 1;
                }
                break;

            //궁수
            case 12:
                LongBowControllerComponent();
                if (longBowController != null)
                {
                    longBowController.atkInc_LV = 1;
                    longBowController.atkSpdInc_LV = 1;
                    longBowController.maxHpInc_LV = 1;
                    longBowController.moveInc_LV = 1;
                }
                break;
        }

        // Deletes the save file but neither saves nor calls ShowStat, so the reset exists only in
        // memory until something else saves or refreshes.
        DeleteSaveData();
    }

    /// <summary>
    /// Searches only while the cache is empty, and only for the clone name that matches ratings.
    /// Once found, the controller is kept even if ratings changes later.
    /// </summary>
    public void SwordControllerComponent()
    {
        if (swordController == null)
        {
            if (ratings.Equals("Normal"))
            {
                if (GameObject.Find("OneSwordNormal(Clone)") != null)
                {
                    swordController = GameObject.Find("OneSwordNormal(Clone)").GetComponent<SwordController>();
                }
            }
        }
        if (swordController == null)
        {
            if (ratings.Equals("Expert"))
            {
                if (GameObject.Find("OneSwordExpert(Clone)") != null)
                {
                    swordController = GameObject.Find("OneSwordExpert(Clone)").GetComponent<SwordController>();
                }
            }
        }
        if (swordController == null)
        {
            if (ratings.Equals("Master"))
            {
                if (GameObject.Find("OneSwordMaster(Clone)") != null)
                {
                    swordController = GameObject.Find("OneSwordMaster(Clone)").GetComponent<SwordController>();
                }
            }
        }
    }

    /// <summary>
    /// Same lookup rules as SwordControllerComponent, using the lancer clone names.
    /// </summary>
    public void LancerControllerComponent()
    {
        if (lancerController == null)
        {
            if (ratings.Equals("Normal"))
            {
                if (GameObject.Find("LancerNormal(Clone)") != null)
                {
                    lancerController = GameObject.Find("LancerNormal(Clone)").GetComponent<LancerController>();
                }
            }
        }
        if (lancerController == null)
        {
            if (ratings.Equals("Expert"))
            {
                if (GameObject.Find("LancerExpert(Clone)") != null)
                {
                    lancerController = GameObject.Find("LancerExpert(Clone)").GetComponent<LancerController>();
                }
            }
        }
        if (lancerController == null)
        {
            if (ratings.Equals("Master"))
            {
                if (GameObject.Find("LancerMaster(Clone)") != null)
                {
                    lancerController = GameObject.Find("LancerMaster(Clone)").GetComponent<LancerController>();
                }
            }
        }
    }

    /// <summary>
    /// Same lookup rules as SwordControllerComponent, using the longbow clone names.
    /// </summary>
    public void LongBowControllerComponent()
    {
        if (longBowController == null)
        {
            if (ratings.Equals("Normal"))
            {
                if (GameObject.Find("LongBowNormal(Clone)") != null)
                {
                    longBowController = GameObject.Find("LongBowNormal(Clone)").GetComponent<LongBowController>();
                }
            }
        }
        if (longBowController == null)
        {
            if (ratings.Equals("Expert"))
            {
                if (GameObject.Find("LongBowExpert(Clone)") != null)
                {
                    longBowController = GameObject.Find("LongBowExpert(Clone)").GetComponent<LongBowController>();
                }
            }
        }
        if (longBowController == null)
        {
            if (ratings.Equals("Master"))
            {
                if (GameObject.Find("LongBowMaster(Clone)") != null)
                {
                    longBowController = GameObject.Find("LongBowMaster(Clone)").GetComponent<LongBowController>();
                }
            }
        }
    }

    /// <summary>
    /// The file name depends on jobName, so it must be set to the job whose data should be removed.
    /// </summary>
    public void DeleteSaveData()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + jobName + ".xml"))
        {
            path = Application.persistentDataPath + "/" + jobName + ".xml";
            System.IO.File.Delete(path);
        }
    }

    /// <summary>
    /// Writes a single record to jobName + ".xml". Levels of 0 and an empty jobName are left out of
    /// the file by the writer.
    /// </summary>
    public void Save()
    {
        List<Upgrade> upgrades = new List<Upgrade>();

        Upgrade upgrade = ScriptableObject.CreateInstance<Upgrade>();
        upgrade.jobName = jobName;
        upgrade.atkInc_LV = atkInc_LV;
        upgrade.atkSpdInc_LV = atkSpdInc_LV;
        upgrade.maxHpInc_LV = maxHpInc_LV;
        upgrade.moveInc_LV = moveInc_LV;

        upgrades.Add(upgrade);

        UpgradeSystemIO.WriteUpgradeSystem(upgrades, Application.persistentDataPath + "/" + jobName + ".xml");
    }

    /// <summary>
    /// Without a file the levels are left untouched. With several records the last one wins, and an
    /// attribute missing from the file reads back as 0 or null.
    /// </summary>
    public void Load()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + jobName + ".xml"))
        {
            path = Application.persistentDataPath + "/" + jobName + ".xml";

            if (path != null)
            {
                List<Upgrade> upgrades = UpgradeSystemIO.ReadUpgradeSystem(path);

                for (int i = 0; i < upgrades.Count; i++)
                {
                    jobName = upgrades[i].jobName;

                    atkInc_LV = upgrades[i].atkInc_LV;
                    atkSpdInc_LV = upgrades[i].atkSpdInc_LV;

                    maxHpInc_LV = upgrades[i].maxHpInc_LV;

                    moveInc_LV = upgrades[i].moveInc_LV;
                }
            }
        }
    }
}
