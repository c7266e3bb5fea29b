// The scene's managers and menus, with their inspector values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    // The hero's side: MySoldierManager with its respawn points, CreateSoldierManager with the prefabs and prices, the slots.
    static void BuildSoldierManagers(Transform canvas, Dictionary<string, GameObject> heroes)
    {
        // MySoldiers must exist before the tag lookup below, or FindGameObjectWithTag finds
        // nothing and reading its transform fails.
        Obj("MySoldiers", null, "MySoldiers");
        GameObject managerObject = Obj("MySoldierManager", null, "MySoldierManager");
        MySoldierManager manager = Add<MySoldierManager>(managerObject);
        manager.respawnPoint = Obj("RespawnPoint", managerObject.transform, "Untagged", 0, -6f, -2f);
        manager.mySoldiersTr = GameObject.FindGameObjectWithTag("MySoldiers").transform;
        // Six points in two columns: x alternates between -9.5 and -8.5 by i % 2, and y rises by 1
        // every two points through integer division. For example, i = 4 sits at (-9.5, 2.5).
        manager.rangeRespawnPoint = Enumerable.Range(0, 6)
            .Select(i => Add<RespawnCheck>(Obj("RangeRespawnPoint" + (i + 1), managerObject.transform, "Untagged", 0, -9.5f + (i % 2), 0.5f + i / 2)))
            .ToArray();
        manager.musket_RespawnPoint = Obj("Musket_RespawnPoint", managerObject.transform, "Untagged", 0, -9f, 3.5f);
        manager.wizard_T_RespawnPoint = Obj("Wizard_T_RespawnPoint", managerObject.transform, "Untagged", 0, -9.5f, 2.5f);
        manager.wizard_F_RespawnPoint = Obj("Wizard_F_RespawnPoint", managerObject.transform, "Untagged", 0, -8.5f, 2.5f);
        manager.maxSoldierNum = 1;

        // Each container gets one Slot child and is tagged with its own name.
        foreach (string tag in new[] { "SoldierSlots", "BottomSlots" })
        {
            GameObject slots = Obj(tag, canvas, tag);
            Fill(Add<Slot>(Obj("Slot", slots.transform)));
        }
        // The stat text is tagged with its own name.
        Label("StatInfo_Text", canvas).tag = "StatInfo_Text";

        GameObject createObject = Obj("CreateSoldierManager", null, "CreateSoldierManager");
        CreateSoldierManager create = Add<CreateSoldierManager>(createObject);
        create.soldierRespawnPoint = Obj("SoldierRespawnPoint", createObject.transform, "Untagged", 0, -3f, -2f);
        // Each key must be present in heroes; a missing name makes the dictionary indexer throw
        // KeyNotFoundException.
        create.oneSword_N = heroes["OneSwordNormal"];
        create.oneSword_E = heroes["OneSwordExpert"];
        create.oneSword_M = heroes["OneSwordMaster"];
        create.lancer_N = heroes["LancerNormal"];
        create.lancer_E = heroes["LancerExpert"];
        create.lancer_M = heroes["LancerMaster"];
        create.longBow_N = heroes["LongBowNormal"];
        create.longBow_E = heroes["LongBowExpert"];
        create.longBow_M = heroes["LongBowMaster"];
        // Only the three Normal heroes start marked as owned.
        create.oneSword_N_hasCheck = create.lancer_N_hasCheck = create.longBow_N_hasCheck = true;
        // The three rating odds add up to 100.
        create.normalPer = 70;
        create.expertPer = 25;
        create.masterPer = 5;
        create.castleBow = CastleUnitPrefab("CastleBow");
        create.castleWizard_T = CastleUnitPrefab("CastleWizardT");
        create.castleWizard_F = CastleUnitPrefab("CastleWizardF");
        create.castleMusket = CastleUnitPrefab("CastleMusket");
        // Six gold prices, rising from 100 to 10000.
        create.num1Gold = 100;
        create.num2Gold = 300;
        create.num3Gold = 800;
        create.num4Gold = 2000;
        create.num5Gold = 5000;
        create.num6Gold = 10000;
        create.wizard_T_Buy_Gold = 3000;
        create.wizard_F_Buy_Gold = 3000;
        create.musket_Buy_Gold = 5000;
        Fill(create, "tempGameObject");

        GameObject curtain = Obj("Curtain", canvas, "Curtain");
        Add<Curtain>(curtain);

        StateMode state = Add<StateMode>(Obj("StateMode", canvas));
        // The defence point is a root object, not under the canvas; only its transform is kept.
        state.defencePoint = Obj("DefencePoint", null, "Untagged", 0, -5f, -2f).transform;
        Fill(state);

        ResurrectionCoolTime resurrection = Add<ResurrectionCoolTime>(Obj("ResurrectionCoolTime", canvas));
        resurrection.defaultCount = 10f;
        Fill(resurrection);

        UpgradeSystem upgrade = Add<UpgradeSystem>(Obj("UpgradeSystem", canvas, "UpgradeSystem"));
        // All four levels start at 1, the same atkInc_LV, atkSpdInc_LV, maxHpInc_LV and moveInc_LV
        // that each hero prefab gets.
        upgrade.atkInc_LV = upgrade.atkSpdInc_LV = upgrade.maxHpInc_LV = upgrade.moveInc_LV = 1;
        upgrade.upgradeBtns = Enumerable.Range(1, 4).Select(i => Obj("UpgradeBtn" + i, upgrade.transform)).ToList();
        Fill(upgrade);
        Fill(Add<UpgradeImageChange>(Obj("UpgradeImageChange", canvas)));

        GameObject buttons = Obj("MySoldierButton", canvas);
        MySoldierButton soldierButton = Add<MySoldierButton>(buttons);
        // The three buttons are built as children of the MySoldierButton object and then all
        // hidden.
        soldierButton.buttons = new[] { "Atk_Btn", "Def_Btn", "Hp_Btn" }.Select(n => Obj(n, buttons.transform)).ToArray();
        foreach (GameObject b in soldierButton.buttons)
            b.SetActive(false);
    }

    // The game's systems: waves, fade, boss slider, keys and bosses, relics, potion, info texts, ads, store, upgrades.
    static void BuildSystems(Transform canvas)
    {
        GameSystem game = Add<GameSystem>(Obj("GameSystem", null, "GameSystem"));
        game.changeWave_Stage1 = 100;
        // 26 stage images, StageImage0 to StageImage25, are made children of the GameSystem
        // object.
        game.stageImages = Enumerable.Range(0, 26).Select(i => Obj("StageImage" + i, game.transform)).ToArray();
        Fill(game);
        Add<Animator>(Obj("Fade", canvas, "Fade"));

        GameObject bossSlider = Obj("BossSlider", canvas);
        GameObject bossHp = Obj("BossHpSlider", bossSlider.transform, "BossHpSlider");
        Add<Slider>(bossHp);
        // The boss HP slider starts hidden and carries its tag.
        bossHp.SetActive(false);

        KeyManager keys = Add<KeyManager>(Obj("KeyManager", canvas));
        keys.bossPosition = Obj("BossPosition", null, "Untagged", 0, 11f, -2f).transform;
        // The lookup needs an active object named EnemyCastle that has an EnemyController;
        // otherwise reading it fails.
        keys.enemyCastle = GameObject.Find("EnemyCastle").GetComponent<EnemyController>();
        // The second argument picks the animal (0 lion, 1 gorilla), and the third the difficulty
        // (0 Easy, 1 Normal, 2 Hard).
        keys.Lion_Easy = BossPrefab("Lion_Easy", 0, 0);
        keys.Lion_Normal = BossPrefab("Lion_Normal", 0, 1);
        keys.Lion_Hard = BossPrefab("Lion_Hard", 0, 2);
        keys.Gorilla_Easy = BossPrefab("Gorilla_Easy", 1, 0);
        keys.Gorilla_Normal = BossPrefab("Gorilla_Normal", 1, 1);
        keys.Gorilla_Hard = BossPrefab("Gorilla_Hard", 1, 2);
        Fill(keys);

        GameObject treasureWindow = Obj("TreasureWindow", canvas);
        // The 23 relic objects are built as children of the window before TreasureManager is added
        // to it.
        Treasure[] treasures = Treasures(treasureWindow.transform);
        TreasureManager treasureManager = Add<TreasureManager>(treasureWindow);
        ItemDrop drop = Add<ItemDrop>(Obj("ItemDrop", canvas));
        drop.itemDropWindow = Obj("itemDropWindow", drop.transform);
        drop.itemImage = Add<Image>(Obj("itemImage", drop.itemDropWindow.transform));
        drop.itemNameText = Label("itemNameText", drop.itemDropWindow.transform);
        drop.itemInfoText = Label("itemInfoText", drop.itemDropWindow.transform);
        drop.normalPer = 30;
        drop.hardPer = 10;
        // Relic i goes into the field treasure(i + 1) on both TreasureManager and ItemDrop, so
        // both hold the same objects. Both types need public fields treasure1 to treasure23,
        // because the loop runs once per relic.
        for (int i = 0; i < treasures.Length; i++)
        {
            typeof(TreasureManager).GetField("treasure" + (i + 1)).SetValue(treasureManager, treasures[i]);
            typeof(ItemDrop).GetField("treasure" + (i + 1)).SetValue(drop, treasures[i]);
        }
        Fill(treasureManager);
        Fill(drop);

        // The potion cooldown is added to the menu's hpBtn, so the object named Menu, with its
        // MenuController, must already exist.
        ItemCoolTimeController potion = Add<ItemCoolTimeController>(GameObject.Find("Menu").GetComponent<MenuController>().hpBtn);
        potion.defaultCount = 20f;
        potion.speed = 1f;
        Fill(potion);
        Fill(Add<InfoTextController>(Obj("InfoTextController", canvas)));
        // The gold-ad button holds its script and its countdown text; it counts only while shown.
        GameObject goldAdButton = Obj("GoldAd", canvas);
        GoldADController goldAd = Add<GoldADController>(goldAdButton);
        goldAd.defaultCount = 30f;
        // GoldAd points back at the button object that holds this script.
        goldAd.GoldAd = goldAdButton;
        goldAd.AdGoldWindow = Obj("AdGoldWindow", canvas);
        goldAd.GoldText = Label("GoldText", goldAd.AdGoldWindow.transform);
        Fill(goldAd);

        Fill(Add<CastleBowUpgrade>(Obj("CastleBowUpgrade", canvas)));
        Fill(Add<CastleWizardTUpgrade>(Obj("CastleWizardTUpgrade", canvas)));
        Fill(Add<CastleWizardFUpgrade>(Obj("CastleWizardFUpgrade", canvas)));
        Fill(Add<CastleMusketUpgrade>(Obj("CastleMusketUpgrade", canvas)));

        Add<ResolutionScale>(Obj("ResolutionScale"));
        GameObject ads = Obj("Ads", canvas);
        Add<RewardUnityAds>(ads);
        RewardAdmob admob = Add<RewardAdmob>(ads);
        // unitId is a non-public instance field, so setting it needs the NonPublic and Instance
        // binding flags.
        typeof(RewardAdmob).GetField("unitId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(admob, "ca-app-pub-stand-in/rewarded");
        Fill(admob);
        Add<InAppPurchaser>(Obj("InAppPurchaser", canvas));

        // The bird starts at (-12, 4), and its endPosition keeps the same height of 4.
        GameObject bird = Obj("DiaBird", canvas, "Untagged", 0, -12f, 4f);
        DiaBirdController birdController = Add<DiaBirdController>(bird);
        birdController.endPosition = new Vector3(16f, 4f, 0f);
        birdController.speed = 2f;
        // The reward ads component comes from the Ads object built above.
        birdController.rewardUnityAds = ads.GetComponent<RewardUnityAds>();
    }

    // The menus: MenuController with its windows, the hero list (nine SoldierListSlot), the buy and pick windows.
    static void BuildMenus(Transform canvas, Dictionary<string, GameObject> heroes)
    {
        GameObject menuObject = Obj("Menu", canvas, "Menu");
        Add<Animator>(menuObject);
        MenuController menu = Add<MenuController>(menuObject);
        Fill(menu);
        // The camera buttons are the menu's: CameraHandler turns the same two on and off.
        CameraHandler cameraHandler = Camera.main.GetComponent<CameraHandler>();
        cameraHandler.cameraAutoTrue_Btn = menu.camera_T;
        cameraHandler.cameraAutoFalse_Btn = menu.camera_F;
        // The windows that MenuController slides in and out start outside the screen.
        menu.menu_r.transform.localPosition = new Vector3(3024f, -35f, -61.4f);
        menu.menu_t.transform.localPosition = new Vector3(2081f, 74f, -61.4f);
        menu.menu_s.transform.localPosition = new Vector3(4132f, 110f, -61.4f);
        menu.menu_h.transform.localPosition = new Vector3(4841f, -35f, -61.4f);
        menu.menu_cs.transform.localPosition = new Vector3(2748f, 110f, -61.4f);
        menu.upgrades.transform.localPosition = new Vector3(2764f, -551f, -61.4f);
        // The menu_i window starts hidden.
        menu.menu_i.SetActive(false);

        GameObject buyWindow = Obj("BuySoldierWindow", canvas);
        // The buy and pick windows are filled while active, then hidden.
        Fill(Add<BuySoldier>(buyWindow), "soldierPrefab", "diaIcon", "honorIcon");
        buyWindow.SetActive(false);
        GameObject selectWindow = Obj("SelectWindow", canvas);
        Fill(Add<SelectCreateSoldier>(selectWindow), "soldierPrefab");
        selectWindow.SetActive(false);

        // Each name in HeroNames must also be a key in heroes; each slot is parented to the menu_r
        // window.
        foreach (string name in HeroNames)
        {
            SoldierListSlot slot = Add<SoldierListSlot>(Obj(name, menu.menu_r.transform));
            slot.soldierPrefab = heroes[name];
            slot.infoWindow = buyWindow;
            slot.selectWindow = selectWindow;
            // Normal and Expert heroes cost diamonds (50 and 300) and Master heroes cost 500
            // honor. For example, LancerExpert gets diaCheck true, req_dia 300 and a diaIcon.
            slot.diaCheck = !name.EndsWith("Master");
            slot.req_dia = name.EndsWith("Normal") ? 50 : 300;
            slot.req_honor = 500;
            // Each slot gets only one icon, whose name matches the currency; the other icon field
            // is left unset.
            GameObject icon = Obj(slot.diaCheck ? "diaIcon" : "honorIcon", slot.transform);
            Add<Image>(icon);
            if (slot.diaCheck)
                slot.diaIcon = icon;
            else
                slot.honorIcon = icon;
            slot.image = Add<Image>(Obj("image", slot.transform));
            // Both price texts are created on every slot, whichever currency it uses.
            slot.Dia_Text = Label("Dia_Text", slot.transform);
            slot.honor_Text = Label("honor_Text", slot.transform);
        }
    }
}
