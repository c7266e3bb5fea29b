// The castle units' prefabs and the pool of shots.
using UnityEngine;

public static partial class SceneBuilder
{
    static GameObject CastleUnitPrefab(string name)
    {
        GameObject unit = Obj(name, null, name);
        Add<SpriteRenderer>(unit);
        Add<Animator>(unit);
        Engine.MakePrefab(unit);
        return unit;
    }
}
