// The game's scene, built in code as Unity's scene file would hold it: the objects the scripts find by tag or name,
// each script on its object with its inspector values, and the prefabs. Build then starts it (Awake, OnEnable, Start).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    /// <summary>
    /// Nine hero names, one per class and rank. Build turns each into a prefab through HeroPrefab,
    /// keyed by the same name, so the names must stay distinct: ToDictionary throws on a repeated
    /// key.
    /// </summary>
    static readonly string[] HeroNames =
    {
        "OneSwordNormal", "OneSwordExpert", "OneSwordMaster", "LancerNormal", "LancerExpert", "LancerMaster",
        "LongBowNormal", "LongBowExpert", "LongBowMaster"
    };

    /// <summary>Builds and starts the scene; saveDir (when given) becomes the save folder.</summary>
    public static void Build(string saveDir)
    {
        // A given save folder is passed on through the CASTLE_SAVE_DIR environment variable before
        // any object exists. Program passes null, which leaves the variable as it already is.
        if (saveDir != null)
            Environment.SetEnvironmentVariable("CASTLE_SAVE_DIR", saveDir);
        Engine.NewScene();

        Transform canvas = Obj("Canvas").transform;
        // The hero prefabs are made once, before the builders, because BuildMenus and
        // BuildSoldierManagers both take this same dictionary.
        var heroes = HeroNames.ToDictionary(n => n, HeroPrefab);

        // The order matters. BuildParts finds the object named Menu with GameObject.Find and reads
        // its MenuController, so it runs after the builders before it.
        BuildField();
        BuildPlayerCastle(canvas);
        BuildEnemyCastle();
        BuildMonsters();
        BuildMenus(canvas, heroes);
        BuildSoldierManagers(canvas, heroes);
        BuildSystems(canvas);
        BuildParts(canvas);

        // One Step after Play, so the scripts' start-up has run before Program reads the first
        // command.
        Engine.Play();
        Engine.Step();
    }

    // The battlefield: ground, end line, camera, day and night.
    static void BuildField()
    {
        // Obj's x and y are local positions, and here there is no parent. The ground sits at (2,
        // -3) with a 30 by 2.2 box, and the end line is a thin 0.5 by 12 box at x -12.
        GameObject ground = Obj("Ground", null, "Ground", 0, 2f, -3f);
        Add<BoxCollider2D>(ground).size = new Vector2(30f, 2.2f);
        GameObject endLine = Obj("EndLine", null, "EndLine", 0, -12f, 0f);
        Add<BoxCollider2D>(endLine).size = new Vector2(0.5f, 12f);

        // Obj puts the camera at (-0.43, -2.17, 0). The next line keeps that x and y but moves it
        // back to z -71.4.
        GameObject camera = Obj("Main Camera", null, "MainCamera", 0, -0.43f, -2.17f);
        camera.transform.position = new Vector3(-0.43f, -2.17f, -71.4f);
        Add<Camera>(camera);
        CameraHandler handler = Add<CameraHandler>(camera);
        handler.panSpeed = 10f;
        // The three named fields are left empty for the game to set. Every other empty object
        // field gets a placeholder.
        Fill(handler, "temp", "cameraAutoTrue_Btn", "cameraAutoFalse_Btn");

        Fill(Add<DayNightCycle2D>(Obj("DayNightSystem", null, "DayNightSystem")));
    }

    // The player's castle: PlayerController on the collider tagged PlayerController, its slider and the money texts.
    static void BuildPlayerCastle(Transform canvas)
    {
        // The castle stands at (-9, -1), is tagged PlayerController and has a 2 by 9 box.
        GameObject castle = Obj("PlayerCastle", null, "PlayerController", 0, -9f, -1f);
        Add<SpriteRenderer>(castle);
        Add<BoxCollider2D>(castle).size = new Vector2(2f, 9f);
        PlayerController player = Add<PlayerController>(castle);
        player.maxHp = 100;
        player.currentHp = 100;
        player.recoveryAmount = 5;
        player.recoveryCount = 5;
        // The gold text starts blank, while the diamond and honor texts start at "0".
        player.goldText = Label("GoldText", canvas);
        player.diamondText = Label("DiamondText", canvas, "0");
        player.honorText = Label("HonorText", canvas, "0");
        player.tempID = Label("IDText", canvas);
        player.hpSlider = Add<Slider>(Obj("PlayerHpSlider", canvas));
        Fill(player, "player");
    }

    // The enemy castle at the right: layer 30, tag Enemy; its fall is the wave's end.
    static void BuildEnemyCastle()
    {
        // The enemy castle is on layer 30 at (14, -1). Its body is kinematic, so physics does not
        // move it.
        GameObject castle = Obj("EnemyCastle", null, "Enemy", 30, 14f, -1f);
        Add<SpriteRenderer>(castle);
        Add<Animator>(castle);
        Add<Rigidbody2D>(castle).isKinematic = true;
        BoxCollider2D box = Add<BoxCollider2D>(castle);
        box.size = new Vector2(2f, 6f);
        Add<CircleCollider2D>(castle).radius = 1f;
        EnemyController enemy = Add<EnemyController>(castle);
        enemy.defaultHp = 100;
        // The chained assignment sets both the current and the default value to the same number,
        // 20 keys and 80 gold.
        enemy.keyPer = enemy.defaultKeyPer = 20;
        enemy.goldPer = enemy.defaultGoldPer = 80;
        // Only the box collider is handed to the controller. The circle collider stays on the
        // object unreferenced.
        enemy.boxCollider2D = box;
        enemy.goldParticle = Add<ParticleSystem>(Obj("GoldParticle", castle.transform));
        enemy.hpSlider = Add<Slider>(Obj("EnemyCastleHpSlider", castle.transform));
        Fill(enemy, "target");
    }

    // Monsters walk in from the right: 20 ground kinds (one per ten-wave band), 2 air, 1 skill-air, 1 big.
    static void BuildMonsters()
    {
        // Ground spawn points at x 12 and 12.5, y -2, and one air point at (12, 3), all under
        // MonsterRespawn.
        GameObject respawn = Obj("MonsterRespawn");
        MonsterRespawn monsters = Add<MonsterRespawn>(respawn);
        monsters.points = new[] { Obj("Point1", respawn.transform, "Untagged", 0, 12f, -2f).transform, Obj("Point2", respawn.transform, "Untagged", 0, 12.5f, -2f).transform };
        monsters.airPoints = new[] { Obj("AirPoint1", respawn.transform, "Untagged", 0, 12f, 3f).transform };
        monsters.maxMonster = 10;
        monsters.airMaxMonster = 5;
        monsters.skillAirMaxMonster = 5;
        monsters.bigMaxMonster = 5;
        // The total counts are set so high that they do not end a run. Only the max fields above
        // cap how many monsters of each kind are out at once.
        monsters.maxMonsterCount = 100000;
        monsters.airMaxMonsterCount = 100000;
        monsters.skillAirMaxMonsterCount = 100000;
        monsters.bigMaxMonsterCount = 100000;
        // Band b gets hp 10*(b+1) and damage 5*(b+1). Band 0 is Monster1 with hp 10 and damage 5;
        // band 19 is Monster20 with hp 200 and damage 100. All of them move at speed 1.5.
        for (int band = 0; band < 20; band++)
            monsters.monstersPrefab.Add(Monster("Monster" + (band + 1), 10 * (band + 1), 5 * (band + 1), 1.5f, e => e.normalType = true));
        monsters.airMonstersPrefab.Add(Monster("Sparrow", 8, 4, 2f, e => e.airType = true));
        monsters.airMonstersPrefab.Add(Monster("Eagle", 12, 6, 2f, e => e.airType = true));
        monsters.skillAirMonstersPrefab.Add(Monster("TornadoBird", 12, 6, 1.5f, e => e.skillAirType = true));
        monsters.bigMonstersPrefab.Add(Monster("Giant", 40, 15, 1f, e => e.bigType = true));
    }

    /// <summary>
    /// Builds one monster prefab on layer 28, tagged Enemy. Its attack clip depends on the kind
    /// flag that the kind action sets.
    /// </summary>
    static GameObject Monster(string name, int hp, int damage, float speed, Action<EnemyController> kind)
    {
        GameObject m = Obj(name, null, "Enemy", 28);
        Add<SpriteRenderer>(m);
        Add<Rigidbody2D>(m);
        Add<BoxCollider2D>(m).size = new Vector2(1f, 1f);
        Add<CircleCollider2D>(m).radius = 0.4f;
        EnemyController enemy = Add<EnemyController>(m);
        // The kind action must run before the clip is chosen below, since that choice reads
        // airType and skillAirType.
        kind(enemy);
        enemy.defaultHp = hp;
        enemy.defaultDamage = damage;
        enemy.defaultSpeed = speed;
        enemy.attackSpeed = 1f;
        enemy.knockBackCheck = true;
        enemy.dayColor = new Color(0.5f, 0.5f, 0.7f);
        enemy.goldParticle = Add<ParticleSystem>(Obj("GoldParticle", m.transform));
        // The attack box is a child 0.6 to the left, on the side the monsters walk toward. It
        // starts inactive, and ground monsters' attack clips drive it through HitBox at 0.5.
        GameObject hit = Obj("EnemyAttack", m.transform, "EnemyAttack", 28, -0.6f, 0f);
        Add<BoxCollider2D>(hit).size = new Vector2(0.6f, 1f);
        hit.SetActive(false);
        var attack = new AnimationClip("Attack", "attackCheck", 1f);
        // Air monsters fire a skill event instead: Sparrow calls Skill_Sparrow, and any other air
        // monster calls Skill_Eagle.
        if (enemy.airType)
            attack.Event(0.5f, name == "Sparrow" ? "Skill_Sparrow" : "Skill_Eagle");
        else if (enemy.skillAirType)
            attack.Event(0.5f, "Skill_Tornado");
        else
            attack.HitBox(0.5f, "EnemyAttack", 0.1f);
        Add<Animator>(m).clips.AddRange(new[] { new AnimationClip("Run", "runCheck", 1f), attack });
        Fill(enemy, "target");
        Engine.MakePrefab(m);
        return m;
    }

    // Helpers ---------------------------------------------------------------------------------------------

    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", int layer = 0, float x = 0f, float y = 0f)
    {
        // SetParent with worldPositionStays false, followed by setting localPosition, makes x and
        // y relative to the parent. z is always 0.
        var g = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null)
            g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0f);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    /// <summary>
    /// Only fields of exactly these types are filled. Contains compares the type itself, so a field
    /// of a derived or other type is never given a placeholder.
    /// </summary>
    static readonly Type[] Placeholders = { typeof(GameObject), typeof(Transform), typeof(Text), typeof(Image), typeof(Slider), typeof(SpriteRenderer), typeof(Sprite) };

    /// <summary>Gives each still-empty object field (texts, images, windows ...) a placeholder object named after the
    /// field, under the script's object, as a scene gives every such field an object; missing art is a blank sprite.
    /// Fields that the game sets itself at run time (the hero, targets ...) are named in skip and stay empty.</summary>
    static T Fill<T>(T script, params string[] skip) where T : Component
    {
        // Walks from the script's own type up to, but not including, MonoBehaviour. Fields
        // declared on game base classes get filled too, and DeclaredOnly keeps each field to one
        // level.
        for (Type t = script.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // A field is filled only if it is public or marked SerializeField, has a
                // placeholder type, is not in skip, and is still null. Casting to
                // UnityEngine.Object makes the null test use Unity's own equality.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Placeholders.Contains(f.FieldType) || skip.Contains(f.Name) || (UnityEngine.Object)f.GetValue(script) != null)
                    continue;
                // A sprite needs no object. It gets a new Sprite named after the field.
                if (f.FieldType == typeof(Sprite))
                {
                    f.SetValue(script, new Sprite { name = f.Name });
                    continue;
                }
                // Every other type gets a child object named after the field. A GameObject field
                // takes it, a Transform field takes its transform, and any other type takes a new
                // component of the field's type.
                GameObject g = Obj(f.Name, script.transform);
                if (f.FieldType == typeof(GameObject))
                    f.SetValue(script, g);
                else if (f.FieldType == typeof(Transform))
                    f.SetValue(script, g.transform);
                else
                    f.SetValue(script, g.AddComponent(f.FieldType));
            }
        }
        return script;
    }
}
