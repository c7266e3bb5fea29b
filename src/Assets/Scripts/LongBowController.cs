/*
 * A longbow hero that shoots pooled arrows at each target, or briefly turns on a skill box when
 * skill 2 or 3 is active.
 */
using System.Collections;
using UnityEngine;

public class LongBowController : HeroController
{
    protected override string BoxPrefix
    {
        get { return "LongBow"; }
    }

    // 타겟마다 화살을 쏜다 (스킬 2, 3번 장착 시 스킬 박스를 잠깐 켠다)
    protected override IEnumerator Strike()
    {
        if (skill1State && SkillNum() > 1)
        {
            yield return StrikeBox("LongBowSkill" + SkillNum());
        }
        else
        {
            for (int i = 0; i < targets.Count; i++)
            {
                ShootingArrow(targets[i], skill1State ? skillDamage : damage);
            }

            // Waits 0.1 s like StrikeBox, which the 1 / attackSpeed - 0.1 pause in Attack accounts
            // for.
            yield return new WaitForSeconds(0.1f);
        }
    }

    void ShootingArrow(GameObject target, int arrowDamage)
    {
        GameObject arrow = Singleton<BulletObjectPool>.Instance.PopFromPool("Arrow");

        // The target's position is taken at firing time, along with the enemy itself and the
        // damage chosen above.
        arrow.GetComponent<ArrowController>().targetPosition = target.transform.position;
        arrow.GetComponent<ArrowController>().enemyTarget = target.GetComponent<EnemyController>();
        arrow.GetComponent<ArrowController>().damage = arrowDamage;

        arrow.transform.position = transform.position;
        // Activated last: the pool hands out inactive objects, and an active one is no longer
        // offered by PopFromPool.
        arrow.SetActive(true);
    }
}
