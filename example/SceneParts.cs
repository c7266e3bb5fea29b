// The scene's other parts: skills, quests, the pool of shots.
using UnityEngine;

public static partial class SceneBuilder
{
    static void BuildParts(Transform canvas)
    {
        Fill(Add<SkillManager>(Obj("SkillManager", canvas)));
        Fill(Add<AchievementsManager>(Obj("AchievementsManager", canvas)));
        Add<BulletObjectPool>(Obj("BulletObjectPool"));
    }
}
