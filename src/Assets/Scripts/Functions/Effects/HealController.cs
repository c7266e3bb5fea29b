using System.Collections;
using UnityEngine;

/// <summary>
/// HealController
/// 
/// 유닛 회복 이펙트 클래스
/// </summary>
public class HealController : MonoBehaviour {

    /// <summary>
    /// poolItemName
    /// 
    /// 풀매니저 활성화 되어있는 이펙트 이름
    /// </summary>
    public string poolItemName;

    /// <summary>
    /// lifeTime
    /// 
    /// 풀매니저로 돌아가는 시간, 유닛의 활성화 여부에 따라
    /// </summary>
    public float lifeTime;

    /// <summary>
    /// _elapsedTime
    /// 
    /// 풀매니저로 돌아가는 라이프 타임이 지속되는 시간
    /// </summary>
    public float _elapsedTime;

    public Vector3 vecPostion;

    #region 시작 회복 이펙트 코루틴
    /// <summary>
    /// Start
    ///
    /// 회복 이펙트 생성 코루틴
    /// 코루틴 시작
    /// </summary>
    void Start () {
        // On the first enable, OnEnable has already started the coroutine before Start runs.
        // Stopping it first keeps only one copy running.
        StopCoroutine("BulletTimer");
        StartCoroutine("BulletTimer");
    }
    #endregion

    #region 활성화 회복 이펙트 코루틴
    /// <summary>
    /// OnEnable
    ///
    /// 회복 이펙트 활성화 코루틴
    /// 코루틴 시작
    /// </summary>
    void OnEnable()
    {
        StartCoroutine("BulletTimer");
    }
    #endregion

    #region 힐 이펙트 코루틴
    /// <summary>
    /// BulletTimer
    /// 
    /// 회복 이펙트 코루틴
    /// 무한 반복
    /// 조건
    /// 유닛이 활성화 상태이면
    /// 조건
    /// 게임 시스템이 NULL이 아니고 파괴 스킬이 활성화 상태이면
    /// 코루틴 종료
    /// 회복 이펙트 오브젝트 풀로 돌아가기
    /// 조건
    /// 게임 시스템이 NULL이 아니고 파괴 스킬이 사용되지 않은 상태
    /// 좌표 변경
    /// 조건
    /// 코루틴이 지속 되는 시간이 라이프 타임보다 길어지면
    /// 코루틴이 지속되는 시간 0으로 변경
    /// 회복 이펙트 오브젝트 풀로 돌아가기
    /// 유닛 매니저가 없거나 유닛이 활성화 되지 않는 상태이면
    /// 코루틴이 지속되는 시간 0으로 변경 
    /// 회복 이펙트 오브젝트 풀로 돌아가기
    /// 한번 실행 후 보낸다.
    /// </summary>
    /// <returns></returns>
    IEnumerator BulletTimer()
    {
        while (true)
        {
            // This is checked every frame, so the effect goes back to the pool on the first frame
            // the soldier is missing or inactive.
            if (MySoldierManager.instance != null && MySoldierManager.instance.mySoldier.gameObject.activeSelf.Equals(true))
            {
                if (GameSystem.instance != null && GameSystem.instance.destroySkill.Equals(true))
                {
                    // This stops further resumes, but the rest of this step still runs and pushes
                    // the object back.
                    StopCoroutine("BulletTimer");
                    SetTimer();
                    Singleton<BulletObjectPool>.Instance.PushToPool(poolItemName, this.gameObject);
                }
                else
                {
                    // The effect sits 0.3 above the soldier. For example, a soldier at y 1.0 puts
                    // the effect at y 1.3.
                    vecPostion = new Vector3(MySoldierManager.instance.mySoldier.transform.position.x, MySoldierManager.instance.mySoldier.transform.position.y + 0.3f, MySoldierManager.instance.mySoldier.transform.position.z);
                    transform.position = vecPostion;

                    // GetTimer adds this frame's deltaTime as it reads. Time therefore only counts
                    // up on frames that reach this line.
                    if (GetTimer() > lifeTime)
                    {
                        SetTimer();
                        Singleton<BulletObjectPool>.Instance.PushToPool(poolItemName, this.gameObject);
                    }
                }
            }
            else
            {
                // The timer is reset before pushing, so a reused effect starts its lifetime from
                // zero.
                SetTimer();
                Singleton<BulletObjectPool>.Instance.PushToPool(poolItemName, this.gameObject);
            }
            yield return null;
        }
    }
    #endregion

    #region 코루틴 타이머 실행시간 가져오기
    /// <summary>
    /// GetTimer
    /// 
    /// 타이머 실행시간을 가져오는 함수
    /// 경과 시간에 델타타임을 더함
    /// </summary>
    /// <returns></returns>
    private float GetTimer()
    {
        return _elapsedTime += Time.deltaTime;
    }
    #endregion

    #region 코루틴 타이머 실행시간 초기화
    /// <summary>
    /// SetTimer
    /// 
    /// 타이머 실행시간을 초기화
    /// 경과 시간을 0초로 초기화
    /// </summary>
    private void SetTimer()
    {
        _elapsedTime = 0f;
    }
    #endregion
}
