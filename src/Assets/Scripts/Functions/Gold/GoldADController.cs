using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GoldAdController
/// 
/// 광고보고 골드받는 창 활성화 확인 클래스
/// </summary>
public class GoldADController : MonoBehaviour {

    public float defaultCount;
    private float count;
    private bool adCheck;

    private int min;
    private int sec;

    public Text TimeText;
    public Text GoldText;

    public GameObject AdGoldWindow;
    public GameObject GoldAd;
    public static GoldADController instance;

    public void Awake()
    {
        instance = this;
    }

    #region 시작 함수
    void Start () {
        GoldAd.SetActive(false);
    }
    #endregion

    #region 활성화 함수
    /// <summary>
    /// Every enable starts a fresh countdown from defaultCount. Coroutines stop while the object is
    /// disabled, so this does not start a second copy.
    /// </summary>
    void OnEnable()
    {
        AdGoldWindow.SetActive(false);
        count = defaultCount;
        adCheck = false;
        TimeText.color = Color.white;
        StartCoroutine("CountDown");
    }
    #endregion

    #region 광고 보고 골드 획득 함수
    /// <summary>
    /// ReceiveGold
    /// 
    /// 광고 보고 골드 획득 함수
    /// 광고 창 비활성화
    /// 좌표별치 골드를 드랍
    /// 카운트 초기화
    /// 광고 보기전 상태로 변경
    /// 코루틴 재실행
    /// </summary>
    public void ReceiveGold()
    {
        // A press is only accepted once the countdown has reached zero. The coroutine has ended by
        // then, so restarting it here leaves just one running.
        if (adCheck.Equals(true))
        {
            AdGoldWindow.SetActive(false);
            ItemDrop.instance.DropItem(2);
            TimeText.color = Color.white;
            count = defaultCount;
            adCheck = false;
            StartCoroutine("CountDown");
        }
    }

    /// <summary>
    /// AdGoldWindowOpen
    /// 
    /// 광고 창 활성화
    /// </summary>
    public void AdGoldWindowOpen()
    {
        if (adCheck.Equals(true))
        {
            AdGoldWindow.SetActive(true);
            // The shown reward is the wave times 200. For example, wave 5 shows "1000".
            GoldText.text = GameSystem.instance.currentWave * 200 + string.Empty;
        }
    }

    /// <summary>
    /// AdGoldWindowClose
    /// 
    /// 광고 창 비활성화
    /// </summary>
    public void AdGoldWindowClose()
    {
        AdGoldWindow.SetActive(false);
    }
    #endregion

    #region 카운트 다운 코루틴
    /// <summary>
    /// CountDown
    /// 
    /// 카운트다운 Ienumulator
    /// 
    /// 카운트 다운
    /// 광고보기 전 카운트를 늘림
    /// 타임 텍스트에 분, 초 지정
    /// 0이 0보다 작으면 광고 볼 수 있는 상태로 변경
    /// 텍스트 색 변경
    /// </summary>
    /// <returns></returns>
    IEnumerator CountDown()
    {
        while (true)
        {
            if (adCheck.Equals(false))
            {
                count -= Time.deltaTime;

                // The cast happens before the division, so both results are whole numbers. For
                // example, 125.7 seconds gives 2 and 5, shown as "2:5" with no zero padding.
                min = (int)count / 60;
                sec = (int)count - min * 60;

                TimeText.text = min.ToString() + ":" + sec.ToString();

                if (count <= 0.0f)
                {
                    // Counting stops here. ReceiveGold or OnEnable must start the coroutine again.
                    adCheck = true;
                    TimeText.text = "Get!";
                    TimeText.color = Color.yellow;
                    yield break;
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
    #endregion
}
