// The nine hero prefabs (OneSword*, Lancer*, LongBow*): the reach box on the root, the body box (Shooted), the swing
// and skill boxes that the controller turns on when it strikes, and the inspector values of each kind and rating.
using UnityEngine;

public static partial class SceneBuilder
{
    static GameObject HeroPrefab(string name)
    {
        // The name's prefix picks the kind: OneSword is 0, Lancer is 1, and anything else is 2
        // (LongBow). The kind indexes every per-kind table below.
        int kind = name.StartsWith("OneSword") ? 0 : name.StartsWith("Lancer") ? 1 : 2;
        // The suffix picks the rating: Normal is 0, Expert is 1, and anything else is 2 (Master).
        // For example, "LancerExpert" gives kind 1 and rating 1.
        int rating = name.EndsWith("Normal") ? 0 : name.EndsWith("Expert") ? 1 : 2;
        GameObject hero = Obj(name, null, "Untagged", 10 + kind, -6f, -2f);
        Add<SpriteRenderer>(hero);
        Add<ColorEffect>(hero).dayColor = new Color(0.5f, 0.5f, 0.7f);
        Add<Rigidbody2D>(hero);
        Add<Animator>(hero).clips.AddRange(new[]
        {
            new AnimationClip("Run", "runCheck", 1f), new AnimationClip("Attack", "attackCheck", 1f) { speedParameter = "attackSpeed" }
        });
        // The reach box sits on the root and grows and moves forward with the kind: the sword's is
        // 2 wide at 0.5, the lance's 3 at 1, the bow's 8 at 3.5. The bow's box therefore spans
        // from -0.5 to 7.5.
        BoxCollider2D reach = Add<BoxCollider2D>(hero);
        reach.size = new Vector2(new[] { 2f, 3f, 8f }[kind], 1f);
        reach.offset = new Vector2(new[] { 0.5f, 1f, 3.5f }[kind], 0f);
        // The body box is the only child box active from the start; the swing and skill boxes
        // begin inactive.
        Box(hero, "Shooted", "Shooted", 0.8f, 0f, true);
        string prefix = new[] { "OneSword", "Lancer", "LongBow" }[kind];
        // Only sword and lance heroes get a swing box; the longbow has none.
        if (kind < 2)
            Box(hero, prefix + "Attack", "Attack", new[] { 2.2f, 3.2f }[kind], new[] { 0.6f, 1.1f }[kind], false);
        // Sword and lance heroes get Skill1 to Skill3 and the longbow only Skill2 and Skill3, all
        // tagged "Skill1". Box makes each one 1 tall, and the returned collider is then set to
        // height 2.
        for (int n = kind < 2 ? 1 : 2; n <= 3; n++)
            Box(hero, prefix + "Skill" + n, "Skill1", new[] { 3f, 4f, 8.2f }[kind], new[] { 1f, 1.5f, 3.6f }[kind], false).size = new Vector2(new[] { 3f, 4f, 8.2f }[kind], 2f);

        // Each table is indexed [kind, rating]; LancerExpert reads damage 14, atkInc 3, max HP 270
        // and maxHpInc 25.
        var stats = new HeroStats
        {
            defaultDamage = new[,] { { 10, 15, 25 }, { 9, 14, 22 }, { 8, 12, 20 } }[kind, rating],
            atkInc = new[,] { { 2, 3, 5 }, { 2, 3, 5 }, { 2, 3, 4 } }[kind, rating],
            defaultMaxHp = new[,] { { 150, 250, 400 }, { 170, 270, 450 }, { 100, 180, 300 } }[kind, rating],
            maxHpInc = new[,] { { 15, 25, 40 }, { 15, 25, 40 }, { 10, 20, 30 } }[kind, rating],
        };
        // The cast to MonoBehaviour gives the three branches of the conditional a common type.
        MonoBehaviour controller = kind == 0 ? Add<SwordController>(hero) : kind == 1 ? (MonoBehaviour)Add<LancerController>(hero) : Add<LongBowController>(hero);
        // Each value is written by reflection to the public field of that name, so all three
        // controller types need every listed field with a matching type. Damage, maxHp and
        // currentHp start one increment above their defaults: for LancerExpert, 14 + 3 = 17 damage
        // and 270 + 25 = 295 HP.
        foreach (var (field, value) in new (string, object)[]
        {
            ("jobName", name), ("ratings", new[] { "Normal", "Expert", "Master" }[rating]),
            ("defaultDamage", stats.defaultDamage), ("atkInc", stats.atkInc), ("damage", stats.defaultDamage + stats.atkInc),
            ("defaultMaxHp", stats.defaultMaxHp), ("maxHpInc", stats.maxHpInc), ("maxHp", stats.defaultMaxHp + stats.maxHpInc), ("currentHp", stats.defaultMaxHp + stats.maxHpInc),
            ("defaultMoveSpeed", 1.5f), ("moveInc", 0.05f), ("moveSpeed", 1.55f), ("attackSpeed", 0.81f), ("atkSpdInc", 0.01f),
            ("targetNum", rating + 1), ("knockBackPer", 10),
            ("atkInc_LV", 1), ("atkSpdInc_LV", 1), ("maxHpInc_LV", 1), ("moveInc_LV", 1),
            ("atkInc_LV_Magnification", 100), ("aktSpdInc_LV_Magnification", 150), ("maxHpInc_LV_Magnification", 100), ("moveInc_LV_Magnification", 200),
            ("maxAtkSpdInc_LV", new[] { 50, 70, 100 }[rating]), ("maxMoveInc_LV", new[] { 20, 30, 40 }[rating]),
        })
            controller.GetType().GetField(field).SetValue(controller, value);
        Fill(controller);
        Engine.MakePrefab(hero);
        return hero;
    }

    /// <summary>
    /// Holds the four table values, so the derived starting values can be summed from them.
    /// </summary>
    struct HeroStats
    {
        public int defaultDamage, atkInc, defaultMaxHp, maxHpInc;
    }

    /// <summary>A hit box child: its own kinematic Rigidbody2D keeps its touches to itself (not the hero's reach).</summary>
    static BoxCollider2D Box(GameObject hero, string name, string tag, float width, float offset, bool active)
    {
        // The box is made a child of the hero and takes the hero's layer, which each kind gets as
        // 10 + kind.
        GameObject box = Obj(name, hero.transform, tag, hero.layer);
        Add<Rigidbody2D>(box).isKinematic = true;
        BoxCollider2D collider = Add<BoxCollider2D>(box);
        collider.size = new Vector2(width, 1f);
        collider.offset = new Vector2(offset, 0f);
        box.SetActive(active);
        return collider;
    }
}
