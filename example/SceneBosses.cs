// The six boss prefabs and the 23 relics.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    static GameObject BossPrefab(string name, int kinds, int difficulty)
    {
        GameObject boss = Obj(name, null, "Enemy", 28);
        Add<SpriteRenderer>(boss);
        Add<Animator>(boss);
        Add<Rigidbody2D>(boss);
        Add<BoxCollider2D>(boss);
        Add<CircleCollider2D>(boss);
        EnemyController enemy = Add<EnemyController>(boss);
        enemy.bossType = true;
        enemy.bossKinds = kinds;
        enemy.bossDifficulty = difficulty;
        enemy.goldParticle = Add<ParticleSystem>(Obj("GoldParticle", boss.transform));
        Fill(enemy, "target");
        Engine.MakePrefab(boss);
        return boss;
    }

    static Treasure[] Treasures(Transform window) => Enumerable.Range(1, 23).Select(i =>
    {
        Treasure t = Add<Treasure>(Obj("Treasure" + i, window));
        t.maxLv = 10;
        t.image = Add<Image>(Obj("image", t.transform));
        return t;
    }).ToArray();
}
