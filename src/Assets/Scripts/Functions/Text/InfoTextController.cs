using System.Collections;
using UniRX;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// InfoTextController
/// 
/// 정보 텍스트 관리
/// </summary>
public class InfoTextController : MonoBehaviour {

    public Text infoText;
    public Text noticeText;

    public static InfoTextController instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Text
    /// 
    /// 일반 텍스트 UI에 출력 해줌
    /// 일반 텍스트 UI에 출력해주는 코루틴 멈춤
    /// 입력된 문자열을 텍스트에 넣어줌
    /// 일반 텍스트 UI에 출력해주는 코루틴 실행
    /// </summary>
    /// <param name="text"></param>
    public void Text(string text)
    {
        // Stopping the earlier timer first gives a new message its full second. Otherwise the
        // previous timer would clear it early.
        StopCoroutine("TextCount");
        infoText.text = text;
        StartCoroutine("TextCount");
    }

    /// <summary>
    /// NoticeText
    /// 
    /// 공지 텍스트 UI에 출력 해줌
    /// 텍스트 출력 코루틴 멈춤
    /// 입력된 문자열을 공지 텍스트에 넣어줌
    /// 텍스트 출력 코루틴 실행
    /// </summary>
    /// <param name="text"></param>
    public void NoticeText(string text)
    {
        // The name string must match the coroutine method, which shares its name with this method.
        StopCoroutine("NoticeText");
        noticeText.text = text;
        StartCoroutine("NoticeText");
    }

    /// <summary>
    /// TextCount
    /// 
    /// 정보 텍스트 출력 코루틴
    /// 텍스트에 있는 정보를 비움
    /// </summary>
    /// <returns></returns>
    public IEnumerator TextCount()
    {
        // This clears the text one second after it was set.
        yield return YieldInstructionCache.WaitForSeconds(1.0f);
        infoText.text = string.Empty;
    }

    /// <summary>
    /// NoticeText
    /// 
    /// 공지 텍스트 출력 코루틴
    /// 텍스트에 있는 정보를 비움
    /// </summary>
    /// <returns></returns>
    public IEnumerator NoticeText()
    {
        yield return YieldInstructionCache.WaitForSeconds(1.0f);
        noticeText.text = string.Empty;
    }
}
