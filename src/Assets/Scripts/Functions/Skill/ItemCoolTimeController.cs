using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ItemCoolTimeController
/// 
/// 아이템의 쿨타임을 관리하는 클래스
/// </summary>
public class ItemCoolTimeController : MonoBehaviour {

    public Text CountText;
    public Text RecoveryText;
    public Image CoolTimeBar;
    public float defaultCount;
    private float currentCount;
    private float maxCount;

    public float speed;
    public bool usingCheck;

    public static ItemCoolTimeController instance;

    private void Awake()
    {
        instance = this;
    }

    #region 시작 함수
    /// <summary>
    /// Start
    /// 
    /// 증가시키는 배수
    /// 기본 카운트 대입
    /// 쿨타임 베이스를 쿨타임 맥스값으로 대입
    /// 아이템 사용가능 여부 활성화
    /// 쿨타임 텍스트 비활성화
    /// 쿨타임 바 비활성화
    /// 자기자신 오브젝트 비활성화
    /// </summary>
    void Start () {
        speed = 1.0f;
        currentCount = defaultCount;
        maxCount = defaultCount;
        // Image clamps fillAmount to the range 0 to 1, so any defaultCount of 1 or more shows a
        // full bar.
        CoolTimeBar.fillAmount = maxCount;
        usingCheck = true;
        CountText.gameObject.SetActive(false);
        CoolTimeBar.gameObject.SetActive(false);
        // The object starts hidden. usingCheck is already true, so the first press is accepted.
        gameObject.SetActive(false);
    }
    #endregion

    #region 플레이어 체력 회복 버튼
    /// <summary>
    /// PlayerHP_Btn
    /// 
    /// 플레이어 체력 회복 버튼
    /// 아이템 사용가능 여부가 활성화 상태면 아이템 사용가능
    /// 회복하는 함수 호출
    /// 쿨타임 바 활성화
    /// 쿨타임 텍스트 활성화
    /// 카운트 코루틴 실행
    /// 치유 위치 함수 호출
    /// 아이템 사용가능 여부 활성화 상태가 아니면 텍스트 띄워줌
    /// </summary>
    public void PlayerHP_Btn()
    {
        if (usingCheck.Equals(true))
        {
            PlayerController.instance.HpRecovery();
            CoolTimeBar.gameObject.SetActive(true);
            CountText.gameObject.SetActive(true);
            // StartCoroutine runs the first step at once. usingCheck therefore turns false before
            // this method returns, and a second press is refused.
            StartCoroutine("Count");
            PlayerController.instance.HealPosition();
        }
        else
        {
            InfoTextController.instance.Text("아직 준비 되지 않았습니다.");
        }
    }
    #endregion

    #region 쿨타임
    /// <summary>
    /// Count
    /// 
    /// 카운트 코루틴
    /// 무한 반복
    /// 조건
    /// 현재 카운트가 0보다 크면
    /// 현재 카운트를 배수 * deltaTime 감소
    /// 카운트 텍스트에 표시
    /// 아이템 사용가능 여부 비활성화
    /// 조건
    /// 현재 카운트가 0보다 작으면
    /// 카운트 텍스트 비활성화
    /// 쿨 타임바 비활성화
    /// 쿨 타임 최대치를 기본 값으로 변경
    /// 현재 카운트 기본값으로 변경
    /// 쿨 타임 바 채움 비율을 쿨 타임 최대치로 변경
    /// 카운트 텍스트를 비움
    /// 아이템 사용가능 여부 활성화
    /// 카운트 코루틴 종료
    /// 쿨 타임 바 채움 비율을 현재 카운트 / 쿨 타임 최대치로 변경
    /// 한번 실행 후 보낸다.
    /// </summary>
    /// <returns></returns>
    IEnumerator Count()
    {
        while (true)
        {
            // Using >= lets the count tick once past zero. The reset runs on the first step that
            // sees a negative count.
            if (currentCount >= 0.0f)
            {
                currentCount -= speed * Time.deltaTime;
                // The cast truncates toward zero. For example, 2.7 shows "2" and 0.4 shows "0".
                CountText.text = ((int)currentCount).ToString();
                usingCheck = false;
            }
            else
            {
                CountText.gameObject.SetActive(false);
                CoolTimeBar.gameObject.SetActive(false);
                maxCount = defaultCount;
                currentCount = defaultCount;
                CoolTimeBar.fillAmount = maxCount;
                CountText.text = string.Empty;
                usingCheck = true;
                yield break;
            }
            // This is the fraction of the cooldown left. For example, 4 of 10 seconds gives 0.4.
            CoolTimeBar.fillAmount = currentCount / maxCount;
            yield return new WaitForFixedUpdate();
        }
    }
    #endregion
}
