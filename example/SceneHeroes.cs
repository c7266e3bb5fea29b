// The nine hero prefabs (OneSword*, Lancer*, LongBow*).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    static GameObject HeroPrefab(string name)
    {
        int layer = name.StartsWith("OneSword") ? 10 : name.StartsWith("Lancer") ? 11 : 12;
        GameObject hero = Obj(name, null, "Untagged", layer, -6f, -2f);
        Add<SpriteRenderer>(hero);
        Add<Rigidbody2D>(hero);
        Add<Animator>(hero);
        Add<BoxCollider2D>(hero).size = new Vector2(3f, 1f);
        GameObject shooted = Obj("Shooted", hero.transform, "Shooted", layer);
        Add<BoxCollider2D>(shooted).size = new Vector2(0.8f, 1f);
        MonoBehaviour controller = layer == 10 ? Add<SwordController>(hero) : layer == 11 ? (MonoBehaviour)Add<LancerController>(hero) : Add<LongBowController>(hero);
        Fill(controller);
        Engine.MakePrefab(hero);
        return hero;
    }
}
