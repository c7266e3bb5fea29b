/*
 * Drives the game's UI panels and the move between the pre-game hero screen, a running match, and
 * a reincarnation reset. Awake publishes the single instance, and Start looks up the managers by
 * tag and hides the in-game HUD, so the gameplay buttons only appear once PressStart or GameStart
 * runs. Some panels are toggled with SetActive; others slide between an on-screen local x of 0 and
 * a far off-screen x. Menu_H_Open previews the honor that ReincarnationBtn or
 * SuperReincarnationBtn then grants with the same payback loops, before those methods reset the
 * player, soldiers, stage and skills and save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is set before any Start runs; a second MenuController in the scene
    /// would overwrite it.
    /// </summary>
    public static MenuController instance;

    /// <summary>
    /// The Header only labels this group in the Inspector; upgrades is the panel that
    /// Menu_Upgrade_Open and Menu_Upgrade_Close slide in and out.
    /// </summary>
    [Header("Vector3")]
    public GameObject upgrades;

    /// <summary>
    /// These five panels are never deactivated; they are shown by moving localPosition to x = 0 and
    /// hidden by moving x far off-screen, with y and z kept per panel.
    /// </summary>
    public GameObject menu_r, menu_t, menu_s, menu_h, menu_cs;


    // 죽었을때 부활하는 창.
    public GameObject pressStart, resurrectionWindow, resurrectBtn, hpSlider, enemyHpSlider, createCastleSoldier_Btn, skillWindow_Btn, treasureWindow_Btn, key_Open_Btn;
    // 메뉴
    public GameObject menu_i, menu_u, menu_k, menu_a, menu_a_Btn, menu_help, menu_window, openMenu_btn;
    /// <summary>
    /// Its sortingOrder drops to 0 while the shop or upgrade menu is open and goes back to 11 when
    /// they close.
    /// </summary>
    public SpriteRenderer curtain;

    // 방어형 상태로 변경하는 버튼.
    public GameObject defence_Btn;

    // 게임시작
    public bool gameStart;

    //상점.
    public GameObject menu_Shop;


    /// <summary>
    /// camera_T is the pre-game view and camera_F the in-match view; PressStart and GameStart
    /// switch from the first to the second.
    /// </summary>
    public GameObject camera_T, camera_F, hpBtn;

    private Animator m_Animator;

    CreateSoldierManager createSoldierManager;

    GameSystem gameSystem;
    MySoldierManager mySoldierManager;
    /// <summary>
    /// Filled by Menu_H_Open with the reincarnation reward breakdown; stat_Text is cleared by
    /// StatTextReset.
    /// </summary>
    public Text defaultReward, bonusReward, payback, totalReward, stat_Text;
    public Slot bottomSlot;

    void Awake()
    {
        instance = this;

    }
    // Start is called before the first frame update
    void Start()
    {
        // Each tag must exist in the scene: FindGameObjectWithTag returns null when nothing
        // matches, and the chained GetComponent call would then throw.
        bottomSlot = GameObject.FindGameObjectWithTag("BottomSlots").GetComponentInChildren<Slot>();
        m_Animator = GetComponent<Animator>();
        createSoldierManager = GameObject.FindGameObjectWithTag("CreateSoldierManager").GetComponent<CreateSoldierManager>();
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
        gameSystem = GameObject.FindGameObjectWithTag("GameSystem").GetComponent<GameSystem>();

        // Hides every in-match button and panel, so that only PressStart or GameStart brings them
        // back.
        menu_a_Btn.SetActive(false);
        key_Open_Btn.SetActive(false);
        resurrectionWindow.SetActive(false);
        resurrectBtn.SetActive(false);
        hpSlider.SetActive(false);
        enemyHpSlider.SetActive(false);
        createCastleSoldier_Btn.SetActive(false);
        skillWindow_Btn.SetActive(false);
        treasureWindow_Btn.SetActive(false);

        menu_Shop.SetActive(false);
        menu_u.SetActive(false);
        menu_k.SetActive(false);
        menu_a.SetActive(false);
        menu_help.SetActive(false);
        openMenu_btn.SetActive(false);
        menu_window.SetActive(false);

        defence_Btn.SetActive(false);

        gameStart = false;
    }

    /// <summary>
    /// Hides the combat HUD and the soldier buttons; menu_a_Btn, key_Open_Btn, openMenu_btn and
    /// defence_Btn keep their current state.
    /// </summary>
    public void MenuReset()
    {
        resurrectionWindow.SetActive(false);
        resurrectBtn.SetActive(false);
        hpSlider.SetActive(false);
        enemyHpSlider.SetActive(false);
        createCastleSoldier_Btn.SetActive(false);
        skillWindow_Btn.SetActive(false);
        treasureWindow_Btn.SetActive(false);

        MySoldierButton.instance.ButtonClose();
    }

    /// <summary>
    /// Title-screen handler. If GameSystem reports a run already in progress, it restores that run,
    /// reloading character, skills, treasures and upgrades; otherwise it only brings the hero
    /// selection panel menu_r on screen.
    /// </summary>
    public void PressStart()
    {
        pressStart.SetActive(false);


        if (GameSystem.instance.isStart.Equals(true))
        {
            bottomSlot.image.transform.localScale = new Vector3(0.80f, 0.80f, 0.80f);
            menu_a_Btn.SetActive(true);
            key_Open_Btn.SetActive(true);
            camera_T.SetActive(false);
            camera_F.SetActive(true);
            hpSlider.SetActive(true);
            enemyHpSlider.SetActive(true);
            createCastleSoldier_Btn.SetActive(true);
            skillWindow_Btn.SetActive(true);
            treasureWindow_Btn.SetActive(true);
            openMenu_btn.SetActive(true);
            defence_Btn.SetActive(true);

            MySoldierButton.instance.ButtonOpen();
            // CharacterLoad runs before ShowStat below, which reads
            // PlayerController.instance.player.layer.
            PlayerController.instance.CharacterLoad();
            SkillManager.instance.Load();
            SkillManager.instance.ViewSkill();
            TreasureManager.instance.Load();
            UpgradeSystem.instance.Load();
            UpgradeSystem.instance.ShowStat(PlayerController.instance.player.layer);
            UpgradeImageChange.instance.ApplyUpgradeImage();
            gameStart = true;
            GameSystem.instance.MonsterCR_Start();
            StatTextReset();

            StateMode.instance.attackMode = true;
            StateMode.instance.NoDieBtnPosition();

            DiaBirdController.instance.DiaBirdStartPosition();
            GoldADController.instance.GoldAd.SetActive(true);
            hpBtn.SetActive(true);

            // maxValue is set before value because a Unity Slider clamps value to its range, and
            // the old maximum could cut off the refilled HP.
            PlayerController.instance.currentHp = PlayerController.instance.maxHp;
            PlayerController.instance.hpSlider.maxValue = PlayerController.instance.maxHp;
            PlayerController.instance.hpSlider.value = PlayerController.instance.currentHp;
        }
        else
        {
            // No saved run: slide menu_r to x = 0 so the player can pick heroes before calling
            // GameStart.
            menu_r.transform.localPosition = new Vector3(0f, -35f, -61.4f);
        }
    }

    /// <summary>
    /// Starts a fresh run from the hero menu. It requires at least one soldier, resets the wave to
    /// 1, sets isStart and saves, which makes a later PressStart take its restore path.
    /// </summary>
    public void GameStart()
    {
        if (mySoldierManager.currentSoldierNum >= 1)
        {
            bottomSlot.image.transform.localScale = new Vector3(0.80f, 0.80f, 0.80f);
            GameSystem.instance.currentWave = 1;
            gameSystem.isStart = true;
            menu_a_Btn.SetActive(true);
            key_Open_Btn.SetActive(true);
            camera_T.SetActive(false);
            camera_F.SetActive(true);
            hpSlider.SetActive(true);
            enemyHpSlider.SetActive(true);
            createCastleSoldier_Btn.SetActive(true);
            skillWindow_Btn.SetActive(true);
            treasureWindow_Btn.SetActive(true);
            openMenu_btn.SetActive(true);
            defence_Btn.SetActive(true);

            MySoldierButton.instance.ButtonOpen();
            SkillManager.instance.ViewSkill();
            // Started by name, so the string must match the CloseMenu method exactly.
            StartCoroutine("CloseMenu");
            gameStart = true;
            GameSystem.instance.Save();
            PlayerController.instance.Save();
            // Removes the temporary hero object left by CreateSoldierManager before the chosen
            // soldier is moved to the respawn point.
            Destroy(createSoldierManager.tempGameObject);
            PlayerController.instance.CharacterLoad();
            mySoldierManager.mySoldier.transform.position = mySoldierManager.respawnPoint.transform.position;
            UpgradeSystem.instance.ShowStat(PlayerController.instance.player.layer);
            GameSystem.instance.MonsterCR_Start();
            UpgradeImageChange.instance.ApplyUpgradeImage();
            StatTextReset();

            StateMode.instance.attackMode = true;
            StateMode.instance.NoDieBtnPosition();

            DiaBirdController.instance.DiaBirdStartPosition();
            GoldADController.instance.GoldAd.SetActive(true);
            hpBtn.SetActive(true);

            PlayerController.instance.currentHp = PlayerController.instance.maxHp;
            PlayerController.instance.hpSlider.maxValue = PlayerController.instance.maxHp;
            PlayerController.instance.hpSlider.value = PlayerController.instance.currentHp;
        }
        else
        {
            // Shown when no hero exists; the message says at least one hero is needed to start the
            // game.
            InfoTextController.instance.Text("게임을 시작하기 위해서는 1명 이상의 영웅이 필요합니다.");
        }
    }

    /// <summary>
    /// Slides the hero panel off-screen to x = 3024 at once; the one-second wait delays nothing
    /// else in this method.
    /// </summary>
    IEnumerator CloseMenu()
    {

        //캐릭터 메뉴 밖으로 치우기
        menu_r.transform.localPosition = new Vector3(3024f, -35f, -61.4f);

        yield return new WaitForSeconds(1);
        StopCoroutine("CloseMenu");

    }

    public void ResurrectionWindowOpen()
    {
        resurrectionWindow.SetActive(true);
    }

    /// <summary>
    /// Also hides resurrectBtn, which ResurrectionWindowOpen does not show.
    /// </summary>
    public void ResurrectionWindowClose()
    {
        resurrectionWindow.SetActive(false);
        resurrectBtn.SetActive(false);
    }

    public void Menu_Window_Open()
    {
        menu_window.SetActive(true);
    }

    public void Menu_Window_Close()
    {
        menu_window.SetActive(false);
    }

    public void Menu_A_Open()
    {
        menu_a.SetActive(true);
    }

    public void Menu_A_Close()
    {
        menu_a.SetActive(false);
    }

    public void Menu_Help_Open()
    {
        menu_help.SetActive(true);
    }

    public void Menu_Help_Close()
    {
        menu_help.SetActive(false);
    }

    //업그레이드 메뉴
    public void Menu_U_Open()
    {
        // Drops the curtain behind the upgrade menu and removes any temporary hero object;
        // Menu_U_Close restores sorting order 11.
        curtain.sortingOrder = 0;
        menu_u.SetActive(true);

        if (createSoldierManager.tempGameObject != null)
        {
            Destroy(createSoldierManager.tempGameObject);
        }
    }

    public void Menu_U_Close()
    {
        curtain.sortingOrder = 11;
        menu_u.SetActive(false);


    }

    //키 설명 메뉴
    public void Menu_K_Open()
    {
        menu_k.SetActive(true);
    }

    public void Menu_K_Close()
    {
        menu_k.SetActive(false);
    }

    public void Menu_T_Open()
    {
        // On-screen at x = 0; Menu_T_Close parks the panel at x = 2081.
        menu_t.transform.localPosition = new Vector3(0f, 74f, -61.4f);
    }
    public void Menu_T_Close()
    {
        menu_t.transform.localPosition = new Vector3(2081f, 74f, -61.4f);
    }

    public void Menu_S_Open()
    {
        menu_s.transform.localPosition = new Vector3(0f, 110f, -61.4f);
    }

    public void Menu_S_Close()
    {
        menu_s.transform.localPosition = new Vector3(4132f, 110f, -61.4f);
    }

    /// <summary>
    /// Fills the reward panel before showing it. The base comes from Reincarnation(), and the
    /// payback refunds castle upgrade levels plus quest honor.
    /// </summary>
    public void Menu_H_Open()
    {
        defaultReward.text = string.Empty + PlayerController.instance.Reincarnation();

        int honorPayback = 0;
        if (CastleBowUpgrade.instance.bowAttack_LV != 0)
        {
            // Each level i adds i * 5, so level L refunds 5 * L * (L - 1) / 2; for example
            // bowAttack_LV 3 gives 0 + 5 + 10 = 15.
            for (int i = 0; i < CastleBowUpgrade.instance.bowAttack_LV; i++)
            {
                honorPayback += (i * 5);
            }
        }

        if (CastleWizardFUpgrade.instance.wizard_f_Attack_LV != 0)
        {
            // Same triangular sum with step 10: wizard_f_Attack_LV 2 gives 0 + 10 = 10.
            for (int i = 0; i < CastleWizardFUpgrade.instance.wizard_f_Attack_LV; i++)
            {
                honorPayback += (i * 10);
            }
        }

        if (CastleWizardTUpgrade.instance.wizard_t_Attack_LV != 0)
        {
            // Step 20: wizard_t_Attack_LV 1 gives only 0, since the first level refunds nothing.
            for (int i = 0; i < CastleWizardTUpgrade.instance.wizard_t_Attack_LV; i++)
            {
                honorPayback += (i * 20);
            }
        }

        honorPayback += AchievementsManager.instance.QuestHonorReturn();

        // "{0:n0}" prints the number with group separators and no decimals.
        payback.text = string.Format("{0:n0}", honorPayback);

        // The rating sets the multiplier: Normal x2, Expert x1.5 truncated to int, Master x1. With
        // base 101, Expert shows bonus (int)(151.5 - 101) = 50 and total 151 + payback. Any other
        // rating string leaves both texts unchanged.
        switch (PlayerController.instance.ratings)
        {
            case "Normal":
                bonusReward.text = string.Format("{0:n0}", ((PlayerController.instance.Reincarnation() * 2) - PlayerController.instance.Reincarnation()));
                totalReward.text = string.Format("{0:n0}", ((PlayerController.instance.Reincarnation() * 2) + honorPayback));
                break;

            case "Expert":
                bonusReward.text = string.Format("{0:n0}", ((int)((PlayerController.instance.Reincarnation() * 1.5f) - PlayerController.instance.Reincarnation())));
                totalReward.text = string.Format("{0:n0}", ((int)(PlayerController.instance.Reincarnation() * 1.5f) + honorPayback));
                break;

            case "Master":
                bonusReward.text = "0";
                totalReward.text = string.Format("{0:n0}", (PlayerController.instance.Reincarnation() + honorPayback));
                break;
        }

        // Brings the panel on screen; Menu_H_Close parks it at x = 4841.
        menu_h.transform.localPosition = new Vector3(0f, -35f, -61.4f);
    }

    public void Menu_H_Close()
    {
        menu_h.transform.localPosition = new Vector3(4841f, -35f, -61.4f);
    }

    public void Menu_CS_Open()
    {
        menu_cs.transform.localPosition = new Vector3(0f, 110f, -61.4f);
    }

    public void Menu_CS_Close()
    {
        menu_cs.transform.localPosition = new Vector3(2748f, 110f, -61.4f);
    }

    public void Menu_I_Close()
    {
        menu_i.SetActive(false);
    }

    // 업그레이드 창.

    public void Menu_Upgrade_Open()
    {
        // menu_i is activated together with the upgrades panel sliding to x = 111.
        menu_i.SetActive(true);
        upgrades.transform.localPosition = new Vector3(111f, -551f, -61.4f);
    }

    public void Menu_Upgrade_Close()
    {
        menu_i.SetActive(false);
        upgrades.transform.localPosition = new Vector3(2764f, -551f, -61.4f);
    }


    public void Menu_Shop_Open()
    {
        // Lowers the temporary hero sprite to order 0 so the shop draws over it; Menu_Shop_Close
        // puts it back at 10.
        if (CreateSoldierManager.instance.tempGameObject != null)
        {
            CreateSoldierManager.instance.tempGameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        }
        
        curtain.sortingOrder = 0;
        menu_Shop.SetActive(true);
    }

    public void Menu_Shop_Close()
    {
        if (CreateSoldierManager.instance.tempGameObject != null)
        {
            CreateSoldierManager.instance.tempGameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
        }
        curtain.sortingOrder = 11;
        menu_Shop.SetActive(false);
    }

    public void StatTextReset()
    {
        stat_Text.text = string.Empty;
        CreateSoldierManager.instance.statInfoText.text = string.Empty;
        // Fully transparent color hides the slot image without deactivating it.
        CreateSoldierManager.instance.slot.image.color = new Color(0,0,0,0);
    }

    /// <summary>
    /// Ends the current run and grants honor. It stops the game, clears the HUD and monsters,
    /// resets upgrades, adds the rating-scaled base and the payback, zeroes gold, saves, then
    /// clears the hero, stage and skills so GameStart needs a new hero.
    /// </summary>
    public void ReincarnationBtn()
    {
        PlayerController.instance.ReincarnationCountUP();

        GameSystem.instance.isStart = false;
        CreateSoldierManager.instance.ChangeLiveIcon();

        MenuReset();

        MonsterRespawn.instance.AllMonsterCRStop();
        MonsterRespawn.instance.AllMonsterDelete();
        UpgradeSystem.instance.AllUpgradeReset();
        // Same multipliers as the Menu_H_Open preview: Normal x2, Expert x1.5 truncated, Master
        // x1.
        switch(PlayerController.instance.ratings)
        {
            case "Normal":
                PlayerController.instance.honor += PlayerController.instance.Reincarnation() * 2;
                break;

            case "Expert":
                PlayerController.instance.honor += (int)(PlayerController.instance.Reincarnation() * 1.5f);
                break;

            case "Master":
                PlayerController.instance.honor += (PlayerController.instance.Reincarnation());
                break;
        }

        //퀘스트 명예 보상
        int honorPayback = 0;
        if (CastleBowUpgrade.instance.bowAttack_LV != 0)
        {
            for (int i = 0; i < CastleBowUpgrade.instance.bowAttack_LV; i++)
            {
                honorPayback += (i * 5);
            }
        }

        if (CastleWizardFUpgrade.instance.wizard_f_Attack_LV != 0)
        {
            for (int i = 0; i < CastleWizardFUpgrade.instance.wizard_f_Attack_LV; i++)
            {
                honorPayback += (i * 10);
            }
        }

        if (CastleWizardTUpgrade.instance.wizard_t_Attack_LV != 0)
        {
            for (int i = 0; i < CastleWizardTUpgrade.instance.wizard_t_Attack_LV; i++)
            {
                honorPayback += (i * 20);
            }
        }

        honorPayback += AchievementsManager.instance.QuestHonorReturn();
        // The payback is added to honor in this step, on top of the base reward.
        PlayerController.instance.honor += honorPayback;

        PlayerController.instance.GetHonorText();
        // Gold is zeroed before both saves, so the stored gold is 0.
        PlayerController.instance.gold = 0;
        PlayerController.instance.GetGoldText();

        PlayerController.instance.Save();
        // Must run before player is set to null on the next step, since it reads player.name.
        PlayerController.instance.CloudSave(PlayerController.instance.id, PlayerController.instance.player.name, PlayerController.instance.gold, PlayerController.instance.honor, PlayerController.instance.diamond, PlayerController.instance.reincarnationCount, GameSystem.instance.currentWave, GameSystem.instance.maxWave);

        PlayerController.instance.player = null;

        // After this, currentSoldierNum is 0, so GameStart refuses to begin until a hero is
        // created again.
        Destroy(MySoldierManager.instance.mySoldier);
        MySoldierManager.instance.mySoldiersHierarchy = null;
        MySoldierManager.instance.mySoldier = null;
        MySoldierManager.instance.currentSoldierNum = 0;

        GameSystem.instance.ResetCurrentStage();
        GameSystem.instance.Save();
        CreateSoldierManager.instance.ResetCreateSoldier();
        // The hero panel returns on screen for the next selection.
        menu_r.transform.localPosition = new Vector3(0f, -35f, -61.4f);

        StateMode.instance.atk_Btn.SetActive(false);
        StateMode.instance.defence_Btn.SetActive(false);

        // All three equip flags are cleared before the save, so no skill stays equipped into the
        // next run.
        SkillManager.instance.equipCheck1 = false;
        SkillManager.instance.equipCheck2 = false;
        SkillManager.instance.equipCheck3 = false;
        SkillManager.instance.AllEquipHighLightedFalse();
        SkillManager.instance.Save();

        // Slides the reward panel off-screen as the last step.
        Menu_H_Close();
    }

    /// <summary>
    /// Same reset sequence as ReincarnationBtn, but the base honor is doubled while the upgrade and
    /// quest payback is not.
    /// </summary>
    public void SuperReincarnationBtn()
    {
        PlayerController.instance.ReincarnationCountUP();

        GameSystem.instance.isStart = false;
        CreateSoldierManager.instance.ChangeLiveIcon();

        MenuReset();

        MonsterRespawn.instance.AllMonsterCRStop();
        MonsterRespawn.instance.AllMonsterDelete();
        UpgradeSystem.instance.AllUpgradeReset();
        switch (PlayerController.instance.ratings)
        {
            case "Normal":
                // Normal gives x4 base; Expert gives (int)(base * 3), for example 101 becomes 303;
                // Master gives x2.
                PlayerController.instance.honor += PlayerController.instance.Reincarnation() * 2 * 2;
                break;

            case "Expert":
                PlayerController.instance.honor += (int)(PlayerController.instance.Reincarnation() * 1.5f * 2);
                break;

            case "Master":
                PlayerController.instance.honor += PlayerController.instance.Reincarnation() * 2;
                break;
        }

        //퀘스트 명예 보상
        int honorPayback = 0;
        if (CastleBowUpgrade.instance.bowAttack_LV != 0)
        {
            for (int i = 0; i < CastleBowUpgrade.instance.bowAttack_LV; i++)
            {
                honorPayback += (i * 5);
            }
        }

        if (CastleWizardFUpgrade.instance.wizard_f_Attack_LV != 0)
        {
            for (int i = 0; i < CastleWizardFUpgrade.instance.wizard_f_Attack_LV; i++)
            {
                honorPayback += (i * 10);
            }
        }

        if (CastleWizardTUpgrade.instance.wizard_t_Attack_LV != 0)
        {
            for (int i = 0; i < CastleWizardTUpgrade.instance.wizard_t_Attack_LV; i++)
            {
                honorPayback += (i * 20);
            }
        }

        honorPayback += AchievementsManager.instance.QuestHonorReturn();
        // Payback is added once, the same amount as in ReincarnationBtn.
        PlayerController.instance.honor += honorPayback;

        PlayerController.instance.GetHonorText();
        PlayerController.instance.gold = 0;
        PlayerController.instance.GetGoldText();

        PlayerController.instance.Save();
        // As in ReincarnationBtn, this reads player.name and so must come before player is
        // cleared.
        PlayerController.instance.CloudSave(PlayerController.instance.id, PlayerController.instance.player.name, PlayerController.instance.gold, PlayerController.instance.honor, PlayerController.instance.diamond, PlayerController.instance.reincarnationCount, GameSystem.instance.currentWave, GameSystem.instance.maxWave);

        PlayerController.instance.player = null;

        Destroy(MySoldierManager.instance.mySoldier);
        MySoldierManager.instance.mySoldiersHierarchy = null;
        MySoldierManager.instance.mySoldier = null;
        MySoldierManager.instance.currentSoldierNum = 0;

        GameSystem.instance.ResetCurrentStage();
        GameSystem.instance.Save();
        CreateSoldierManager.instance.ResetCreateSoldier();
        menu_r.transform.localPosition = new Vector3(0f, -35f, -61.4f);

        StateMode.instance.atk_Btn.SetActive(false);
        StateMode.instance.defence_Btn.SetActive(false);

        SkillManager.instance.equipCheck1 = false;
        SkillManager.instance.equipCheck2 = false;
        SkillManager.instance.equipCheck3 = false;
        SkillManager.instance.AllEquipHighLightedFalse();
        SkillManager.instance.Save();

        Menu_H_Close();
    }
}
