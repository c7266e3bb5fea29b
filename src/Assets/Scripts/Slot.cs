/*
 * Displays and manages the player's deployed soldier from a UI slot. SelectSoldier is the click
 * entry point. When MySoldierManager counts at least one soldier, it toggles the upgrade menu, but
 * only once the game has started, and then calls ApplySoldier. ApplySoldier branches on the player
 * object's layer: 10 uses SwordController, 11 uses LancerController and 12 uses LongBowController.
 * After the start it writes the live soldier's stats into the two text fields and hands its rating
 * and job name to UpgradeSystem; before the start it only applies default stats through
 * CreateSoldierManager. A dead soldier gets the resurrect button after a three-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
    public Image image;
    /// <summary>
    /// Slot index copied into CreateSoldierManager.idx and UpgradeSystem.soldierIdx whenever
    /// ApplySoldier runs with a player present.
    /// </summary>
    public int idx;
    /// <summary>
    /// Open or closed state of the upgrade menu as toggled by SelectSoldier; Start resets it to
    /// false, so the first click after the game starts opens the menu.
    /// </summary>
    public bool changeCheck;
    public Text jobName_Text;
    public Text info_Text;

    MySoldierManager mySoldierManager;
    /// <summary>
    /// The sword, lancer and longbow references are overwritten on each ApplySoldier call for the
    /// matching layer, so they hold whichever controller was looked up last rather than a fixed
    /// assignment.
    /// </summary>
    public SwordController swordController;
    public LancerController lancerController;
    public LongBowController longBowController;
    GameSystem gameSystem;
    UpgradeSystem upgradeSystem;
    CreateSoldierManager createSoldierManager;

    MenuController menuController;

    /// <summary>
    /// Static handle set in Awake; with several Slot objects in a scene, the one that wakes last is
    /// the one stored.
    /// </summary>
    public static Slot instance;

    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Dependencies are looked up once by tag here, so each tagged object must exist when the
        // scene starts; if none carries the tag, FindGameObjectWithTag returns null and the
        // GetComponent call throws.
        createSoldierManager = GameObject.FindGameObjectWithTag("CreateSoldierManager").GetComponent<CreateSoldierManager>();
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
        gameSystem = GameObject.FindGameObjectWithTag("GameSystem").GetComponent<GameSystem>();
        menuController = GameObject.FindGameObjectWithTag("Menu").GetComponent<MenuController>();
        changeCheck = false;
    }

    public void SelectSoldier()
    {
        // Clicks are ignored entirely while MySoldierManager counts no soldier.
        if(mySoldierManager.currentSoldierNum >= 1)
        {
            // Before the game starts the menu is left alone and only ApplySoldier runs, which then
            // applies default stats instead of reading live ones.
            if (gameSystem.isStart.Equals(true))
            {
                if (changeCheck.Equals(false))
                {
                    menuController.Menu_Upgrade_Open();
                    changeCheck = true;
                }
                else
                {
                    menuController.Menu_Upgrade_Close();
                    changeCheck = false;
                }
            }
            // Runs on both the opening and the closing click, so the shown stats are refreshed
            // each time.
            ApplySoldier();
        }
    }

    public void ApplySoldier()
    {
        // Without a player object nothing happens: idx is not copied and the text fields keep
        // their previous contents.
        if (PlayerController.instance.player != null)
        {
            // Set before the layer switch, so CreateSoldierManager receives this slot's index even
            // for a layer outside 10 to 12, which otherwise falls through with no further effect.
            createSoldierManager.idx = idx;

            // The player's Unity layer selects the soldier class: 10 sword, 11 lancer, 12 longbow.
            // All three cases follow the same steps with their own controller type.
            switch (PlayerController.instance.player.layer)
            {
                case 10: // 검병
                    if (gameSystem.isStart.Equals(true))
                    {
                        swordController = null;
                        // In the started game the live stats come from MySoldierManager.mySoldier,
                        // not from the player object used by the pre-start branch; the component
                        // must be present there or the next line throws.
                        swordController = mySoldierManager.mySoldier.GetComponent<SwordController>();

                        // The three known job names map to Korean rank titles; any other name
                        // leaves jobName_Text showing whatever it showed before.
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

                        // Builds a ten-line stat sheet, one labelled value per line: damage,
                        // target count, attack speed, current and max HP, move speed, HP
                        // absorption, knockback chance, damage increase rate, damage reduction,
                        // then the player's potion recovery amount. For example, currentHp 80 and
                        // maxHp 120 give a line ending in 80 / 120.
                        info_Text.text = "공격력 : " + swordController.damage + "\n" + "타겟 수 : " + swordController.targetNum + "\n" + "공격속도 : "
                            + swordController.attackSpeed + "\n" + "체력 : " + swordController.currentHp + " / " + swordController.maxHp + "\n" + "이동속도 : " + swordController.moveSpeed + "\n" + "체력흡수량 : "
                            + swordController.hpAbsorption + "\n" + "넉백확률 : " + swordController.knockBackPer + "\n" +
                            "공격력 증가율 : " + swordController.t_damage + "\n" + "데미지 감소량 : " + swordController.t_shootedDamage + "\n" +
                            "포션 회복량 : " + PlayerController.instance.recoveryAmount;
                        
                        // UpgradeSystem is found by tag on each call rather than in Start. It then
                        // receives this soldier's layer, slot index, rating and job name before
                        // ShowStat is called with the same layer.
                        upgradeSystem = GameObject.FindGameObjectWithTag("UpgradeSystem").GetComponent<UpgradeSystem>();
                        upgradeSystem.soldierLayer = 10;
                        upgradeSystem.soldierIdx = idx;
                        upgradeSystem.swordController = null;
                        upgradeSystem.ratings = swordController.ratings;
                        upgradeSystem.jobName = swordController.jobName;
                        upgradeSystem.ShowStat(10);

                        // All upgrade buttons are hidden and then the first four are shown, so
                        // upgradeBtns must hold at least four entries.
                        for (int i = 0; i < upgradeSystem.upgradeBtns.Count; i++)
                        {
                            upgradeSystem.upgradeBtns[i].SetActive(false);
                        }
                        upgradeSystem.upgradeBtns[0].SetActive(true);
                        upgradeSystem.upgradeBtns[1].SetActive(true);
                        upgradeSystem.upgradeBtns[2].SetActive(true);
                        upgradeSystem.upgradeBtns[3].SetActive(true);
                        upgradeSystem.ShowStat(upgradeSystem.soldierLayer);

                        // A dead soldier gets the resurrect button only after ResurrectBtnActive's
                        // three-second wait. A living one has any pending wait cancelled and the
                        // button hidden at once, so a delay started for an earlier death cannot
                        // show it later; the coroutine is started by name so that the name-based
                        // StopCoroutine can reach it.
                        if (swordController.isDead.Equals(true))
                        {
                            StartCoroutine("ResurrectBtnActive");
                        }
                        else
                        {
                            StopCoroutine("ResurrectBtnActive");
                            menuController.resurrectBtn.SetActive(false);
                        }
                    }
                    else
                    {
                        // Before the start the controller is taken from the player object itself
                        // and only reset to default stats; neither the texts nor UpgradeSystem are
                        // touched.
                        swordController = PlayerController.instance.player.GetComponent<SwordController>();
                        createSoldierManager.SwordDefaultStat(swordController);
                    }
                    
                    break;
                case 11: // 랜서
                    // Same steps as the sword case, using LancerController and layer 11.
                    if (gameSystem.isStart.Equals(true))
                    {
                        lancerController = null;
                        lancerController = mySoldierManager.mySoldier.GetComponent<LancerController>();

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

                        info_Text.text = "공격력 : " + lancerController.damage + "\n" + "타겟 수 : " + lancerController.targetNum + "\n" + "공격속도 : "
                            + lancerController.attackSpeed + "\n" + "체력 : " + lancerController.currentHp + " / " + lancerController.maxHp + "\n" + "이동속도 : " + lancerController.moveSpeed + "\n" + "체력흡수량 : "
                            + lancerController.hpAbsorption + "\n" + "넉백확률 : " + lancerController.knockBackPer + "\n" +
                            "공격력 증가율 : " + lancerController.t_damage + "\n" + "데미지 감소량 : " + lancerController.t_shootedDamage + "\n"
                            + "포션 회복량 : " + PlayerController.instance.recoveryAmount;

                        upgradeSystem = GameObject.FindGameObjectWithTag("UpgradeSystem").GetComponent<UpgradeSystem>();
                        upgradeSystem.soldierLayer = 11;
                        upgradeSystem.soldierIdx = idx;
                        upgradeSystem.lancerController = null;
                        upgradeSystem.ratings = lancerController.ratings;
                        upgradeSystem.jobName = lancerController.jobName;
                        upgradeSystem.ShowStat(11);

                        for (int i = 0; i < upgradeSystem.upgradeBtns.Count; i++)
                        {
                            upgradeSystem.upgradeBtns[i].SetActive(false);
                        }
                        upgradeSystem.upgradeBtns[0].SetActive(true);
                        upgradeSystem.upgradeBtns[1].SetActive(true);
                        upgradeSystem.upgradeBtns[2].SetActive(true);
                        upgradeSystem.upgradeBtns[3].SetActive(true);
                        upgradeSystem.ShowStat(upgradeSystem.soldierLayer);

                        if (lancerController.isDead.Equals(true))
                        {
                            StartCoroutine("ResurrectBtnActive");
                        }
                        else
                        {
                            StopCoroutine("ResurrectBtnActive");
                            menuController.resurrectBtn.SetActive(false);
                        }
                    }
                    else
                    {
                        lancerController = PlayerController.instance.player.GetComponent<LancerController>();
                        createSoldierManager.LancerDefaultStat(lancerController);
                    }
                   
                    break;
                case 12: // 활병
                    // Same steps as the sword case, using LongBowController and layer 12.
                    if (gameSystem.isStart.Equals(true))
                    {
                        longBowController = null;
                        longBowController = mySoldierManager.mySoldier.GetComponent<LongBowController>();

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

                        info_Text.text = "공격력 : " + longBowController.damage + "\n" + "타겟 수 : " + longBowController.targetNum + "\n" + "공격속도 : "
                            + longBowController.attackSpeed + "\n" + "체력 : " + longBowController.currentHp + " / " + longBowController.maxHp + "\n" + "이동속도 : " + longBowController.moveSpeed + "\n" + "체력흡수량 : "
                            + longBowController.hpAbsorption + "\n" + "넉백확률 : " + longBowController.knockBackPer + "\n" +
                            "공격력 증가율 : " + longBowController.t_damage + "\n" + "데미지 감소량 : " + longBowController.t_shootedDamage + "\n"
                            + "포션 회복량 : " + PlayerController.instance.recoveryAmount;

                        upgradeSystem = GameObject.FindGameObjectWithTag("UpgradeSystem").GetComponent<UpgradeSystem>();
                        upgradeSystem.soldierLayer = 12;
                        upgradeSystem.soldierIdx = idx;
                        upgradeSystem.longBowController = null;
                        upgradeSystem.ratings = longBowController.ratings;
                        upgradeSystem.jobName = longBowController.jobName;
                        upgradeSystem.ShowStat(12);

                        for (int i = 0; i < upgradeSystem.upgradeBtns.Count; i++)
                        {
                            upgradeSystem.upgradeBtns[i].SetActive(false);
                        }
                        upgradeSystem.upgradeBtns[0].SetActive(true);
                        upgradeSystem.upgradeBtns[1].SetActive(true);
                        upgradeSystem.upgradeBtns[2].SetActive(true);
                        upgradeSystem.upgradeBtns[3].SetActive(true);
                        upgradeSystem.ShowStat(upgradeSystem.soldierLayer); 

                        if (longBowController.isDead.Equals(true))
                        {
                            StartCoroutine("ResurrectBtnActive");
                        }
                        else
                        {
                            StopCoroutine("ResurrectBtnActive");
                            menuController.resurrectBtn.SetActive(false);
                        }
                    }
                    else
                    {
                        longBowController = PlayerController.instance.player.GetComponent<LongBowController>();
                        createSoldierManager.LongBowDefaultStat(longBowController);
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Waits three seconds of scaled game time, so a Time.timeScale of 0 holds the button back, and
    /// then shows the resurrect button; ApplySoldier can stop it by name before that.
    /// </summary>
    IEnumerator ResurrectBtnActive()
    {
        yield return new WaitForSeconds(3f);

        menuController.resurrectBtn.SetActive(true);
    }
}
