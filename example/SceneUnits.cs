// The castle units' prefabs (bows, thunder and fire wizards, musket) and the pool of shots they and the monsters fire.
using UnityEngine;

public static partial class SceneBuilder
{
    // Units stand on the castle; the trigger circle on the root is their reach; the attack clip fires their shot.
    static GameObject CastleUnitPrefab(string name)
    {
        // The tag equals the name, so the upgrade scripts' FindGameObjectsWithTag calls, such as
        // CastleMusket and CastleWizardF, reach instances of these prefabs.
        GameObject unit = Obj(name, null, name);
        SpriteRenderer sprite = Add<SpriteRenderer>(unit);
        Add<CircleCollider2D>(unit).radius = 9f;
        // The attack clip's speed follows the animator's attackSpeed parameter.
        var attack = new AnimationClip("Attack", "attackCheck", 1f) { speedParameter = "attackSpeed" };
        Add<Animator>(unit).clips.AddRange(new[] { new AnimationClip("Idle", "idleCheck", 1f), attack });
        // The muzzle is a child at local (0.3, 0.2). The bow and the wizards get it; the musket
        // does not.
        Transform muzzle = Obj("Muzzle", unit.transform, "Untagged", 0, 0.3f, 0.2f).transform;
        var dayColor = new Color(0.5f, 0.5f, 0.7f);
        // CastleBow and CastleMusket have their own controllers, and any other name becomes a
        // wizard. Only CastleWizardT is thunder; any other wizard name, such as CastleWizardF,
        // casts FireBall.
        switch (name)
        {
            case "CastleBow":
                CastleBowController bow = Add<CastleBowController>(unit);
                bow.bulletName = "Arrow";
                bow.muzzle = muzzle;
                bow.soldier = sprite;
                bow.dayColor = dayColor;
                attack.Event(0.5f, "ShootingArrow");
                break;
            case "CastleMusket":
                CastleMusketController musket = Add<CastleMusketController>(unit);
                // MusketShot is the same name that BuildPool registers, so the musket's shot is
                // found in the pool.
                musket.skillName1 = "MusketShot";
                musket.y = 0.8f;
                musket.dayColor = dayColor;
                attack.Event(0.5f, "Attack");
                break;
            default:
                CastleWizardController wizard = Add<CastleWizardController>(unit);
                bool thunder = name == "CastleWizardT";
                wizard.skillName1 = thunder ? "Lightning" : "FireBall";
                wizard.y = 0.8f;
                wizard.muzzle = muzzle;
                wizard.dayColor = dayColor;
                // The thunder wizard's attack frame calls Attack, and the fire wizard's calls
                // FireBall.
                attack.Event(0.5f, thunder ? "Attack" : "FireBall");
                break;
        }
        Engine.MakePrefab(unit);
        return unit;
    }

    // Every name the game pops: the heal effect, hit blood, the monsters' tornado and feathers, the units' shots.
    static void BuildPool()
    {
        // Each shot is registered in the pool under its name. Its poolItemName is set to that same
        // name, so PushToPool returns it under the key it was taken by.
        BulletObjectPool pool = Add<BulletObjectPool>(Obj("BulletObjectPool"));
        HealController heal = Add<HealController>(Shot(pool, "Heal"));
        heal.poolItemName = "Heal";
        heal.lifeTime = 2f;
        // Hit blood reuses SkillLightningController as a short effect that lasts 0.3 seconds.
        SkillLightningController blood = Add<SkillLightningController>(Shot(pool, "HitBlood"));
        blood.poolItemName = "HitBlood";
        blood.lifeTime = 0.3f;
        // The tornado is tagged Tornado with a 1 by 1 box. Each of the two feathers is its own
        // prefab, tagged Feather, with a 0.2 circle.
        GameObject tornado = Shot(pool, "Tornado", "Tornado");
        Add<BoxCollider2D>(tornado).size = new Vector2(1f, 1f);
        Add<SkillTornadoController>(tornado).poolItemName = "Tornado";
        foreach (string feather in new[] { "Sparrow_Feather", "Eagle_Feather" })
        {
            GameObject f = Shot(pool, feather, "Feather");
            Add<CircleCollider2D>(f).radius = 0.2f;
            Add<FeatherAttack>(f).poolItemName = feather;
        }
        Add<ArrowController>(Shot(pool, "Arrow")).poolItemName = "Arrow";
        SkillLightningController lightning = Add<SkillLightningController>(Shot(pool, "Lightning"));
        lightning.poolItemName = "Lightning";
        Add<SkillFireBallController>(Shot(pool, "FireBall"));
        SkillLightningController shot = Add<SkillLightningController>(Shot(pool, "MusketShot"));
        shot.poolItemName = "MusketShot";
        shot.lifeTime = 0.3f;
    }

    /// <summary>
    /// The shot is made inactive before it becomes a prefab and enters the pool's list. The caller
    /// then adds its components to the returned object.
    /// </summary>
    static GameObject Shot(BulletObjectPool pool, string name, string tag = "Untagged")
    {
        GameObject shot = Obj(name, null, tag);
        shot.SetActive(false);
        Engine.MakePrefab(shot);
        pool.poolPrefabs.Add(shot);
        return shot;
    }
}
