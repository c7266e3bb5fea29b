// The six boss prefabs and the 23 relics.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    // A boss walks in from the right like a monster: its body box meets the hero's Shooted box (it stops and strikes)
    // and the hero's reach (the hero strikes back); a small circle at its feet keeps it on the ground. Each skill clip
    // (attack1Check .. attack3Check, set by EnemyController for the skill BossAttack picks) turns its skill box on.
    static GameObject BossPrefab(string name, int kind, int difficulty)
    {
        // Kind 0 is the lion and every other kind the gorilla; the animal name prefixes the skill
        // boxes, as in "LionSkill2".
        string animal = kind == 0 ? "Lion" : "Gorilla";
        GameObject boss = Obj(name, null, "Enemy", 28);
        Add<SpriteRenderer>(boss);
        Add<Rigidbody2D>(boss);
        Add<BoxCollider2D>(boss).size = new Vector2(2f, 2.4f);
        CircleCollider2D feet = Add<CircleCollider2D>(boss);
        feet.radius = 0.4f;
        feet.offset = new Vector2(0f, -1.1f);
        EnemyController enemy = Add<EnemyController>(boss);
        enemy.bossType = true;
        enemy.bossKinds = kind;
        enemy.bossDifficulty = difficulty;
        enemy.defaultSpeed = 1f;
        // The three skill chances add up to 100.
        enemy.skill1Per = 50;
        enemy.skill2Per = 30;
        enemy.skill3Per = 20;
        enemy.dayColor = new Color(0.5f, 0.5f, 0.7f);
        enemy.goldParticle = Add<ParticleSystem>(Obj("GoldParticle", boss.transform));
        // Select is lazy: the skill children are made only when the animator list below enumerates
        // it, and enumerating it a second time would make a second set.
        var clips = Enumerable.Range(1, 3).Select(n =>
        {
            GameObject skill = Obj(animal + "Skill" + n, boss.transform, "EnemySkill", 28);
            Add<Rigidbody2D>(skill).isKinematic = true;
            BoxCollider2D box = Add<BoxCollider2D>(skill);
            // Skill n grows and reaches further left. n = 1 gives a 2 by 2 box at x -0.75, and n =
            // 3 gives a 3 by 2 box at x -1.25.
            box.size = new Vector2(1.5f + n * 0.5f, 2f);
            box.offset = new Vector2(-0.5f - n * 0.25f, 0f);
            skill.SetActive(false);
            // The clip lengths are 1.5, 2 and 2.5, and the first HitBox value is always 0.5 less
            // than the clip length.
            return new AnimationClip("Skill" + n, "attack" + n + "Check", 1f + n * 0.5f).HitBox(0.5f + n * 0.5f, skill.name, 0.2f);
        });
        // Run comes first, then Skill1 to Skill3. ToList runs the lazy query once, so the skill
        // boxes exist before Fill and before the prefab is made.
        Add<Animator>(boss).clips.AddRange(clips.Prepend(new AnimationClip("Run", "runCheck", 1f)).ToList());
        Fill(enemy, "target", "hpSlider", "enemyColor");
        Engine.MakePrefab(boss);
        return boss;
    }

    // The relics as TreasureManager's comments describe them: type 0 damage % for all heroes, 50 max HP, 98 damage taken
    // (less per level); 11 gold per kill, 15 knock-back %, 17 HP absorbed per strike and 23 key odds % are read by slot;
    // the others' effects are not applied by the game (type = slot). (type, status per level, max level, name, info)
    static readonly (int type, int status, int maxLv, string name, string info)[] Relics =
    {
        (0, 20, 20, "비공개 광산의 지도", "모든 영웅 공격력 +20%"), (0, 20, 20, "신비한 상속의 열쇠", "모든 영웅 공격력 +20%"),
        (0, 20, 40, "퍼플자이언트의 흑요석", "모든 영웅 공격력 +20%"), (0, 20, 40, "고대문명의 비밀노트", "모든 영웅 공격력 +20%"),
        (0, 20, 60, "최신장치 디스트로이어", "모든 영웅 공격력 +20%"), (0, 20, 60, "문장인식 인크루딘 장치", "모든 영웅 공격력 +20%"),
        (0, 20, 80, "꼼수 기계인형 K-BOT", "모든 영웅 공격력 +20%"), (0, 10, 80, "자기기만의 성물 쿤발트", "모든 영웅 공격력 +10%"),
        (0, 20, 100, "용사의 책", "모든 영웅 공격력 +20%"), (0, 20, 100, "전설의 지도", "모든 영웅 공격력 +20%"),
        (11, 10, 100, "도굴꾼의 자루", "처치 골드 +10"), (12, 0, 10, "아스클레피오스", "체력회복로직 변조"),
        (13, 10, 25, "레어 광석 콜렉터", "광질도 +10%"), (98, 2, 10, "응급처치 키트", "받는 대미지 -2"),
        (15, 1, 10, "전기충격기 숄더 버터", "넉백 확률 +1%"), (16, 2, 10, "N2 냉각건", "이동속도감소 +2%"),
        (17, 2, 10, "만물상 품절상품 체력흡수 카우벨", "공격 시 체력 흡수 +2"), (18, 0, 10, "우주이동케이블", "대마법사 스피더의 마지막 원고"),
        (50, 20, 10, "낙하산", "최대 체력 +20"), (20, 0, 10, "진영 고위 돌파기", "드래곤 진영계승 장식품"),
        (21, 10, 50, "카시미의돌", "광질도 +10%"), (98, 2, 10, "재생 약", "받는 대미지 -2"),
        (23, 2, 10, "시간의 진주", "열쇠 확률 +2%"),
    };

    /// <summary>
    /// Treasure object i + 1 gets row i, so moving a row changes which treasureN field it lands in.
    /// </summary>
    static Treasure[] Treasures(Transform window) => Enumerable.Range(0, Relics.Length).Select(i =>
    {
        Treasure t = Add<Treasure>(Obj("Treasure" + (i + 1), window));
        (t.type, t.status, t.maxLv, t.name, t.info) = Relics[i];
        t.image = Add<Image>(Obj("image", t.transform));
        t.image.color = Color.black;
        return t;
    }).ToArray();
}
