using UnityEngine;

public class Curtain : MonoBehaviour
{
    // 뽑기를 가리는 커튼을 올림
    public void CurtainUpBtn()
    {
        // This only hides the object; nothing in this class shows it again.
        gameObject.SetActive(false);
    }
}
