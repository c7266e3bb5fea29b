/*
 * Pops up a short-lived label over a hit target. Each of the three static creators builds a new
 * object with a world-space Canvas and a Text, placed one unit above the target and colored white
 * for normal damage, red for player damage or green for recovery. It then attaches this component,
 * whose Update moves the label upward at speed units per second and destroys it once lifeTime has
 * passed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 맞은 대상 위에 잠시 떠오르는 숫자
/// </summary>
public class FloatingTextController : MonoBehaviour
{
    public float lifeTime = 1f;
    public float speed = 1f;
    float elapsedTime;

    public static void CreateNormalDamageFloatingText(string text, Transform location)
    {
        CreateFloatingText(text, location, Color.white);
    }

    public static void CreatePlayerDamageFloatingText(string text, Transform location)
    {
        CreateFloatingText(text, location, Color.red);
    }

    public static void CreatePlayerRecoveryFloatingText(string text, Transform location)
    {
        CreateFloatingText(text, location, Color.green);
    }

    static void CreateFloatingText(string text, Transform location, Color color)
    {
        GameObject floatingText = new GameObject("FloatingText");
        // Passing false keeps the values set next as local ones, so the label stays one unit above
        // the target and moves with it.
        floatingText.transform.SetParent(location, false);
        floatingText.transform.localPosition = Vector3.up;
        // 월드 좌표에 그려지는 캔버스: 글자 크기를 유닛 크기에 맞춤
        floatingText.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        floatingText.transform.localScale = new Vector3(0.02f, 0.02f, 1f);

        Text popupText = floatingText.AddComponent<Text>();
        popupText.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
        popupText.text = text;
        popupText.color = color;

        floatingText.AddComponent<FloatingTextController>();
    }

    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
        elapsedTime += Time.deltaTime;

        // With the defaults of 1 second and speed 1, the label rises about one unit before it is
        // destroyed.
        if (elapsedTime > lifeTime)
        {
            Destroy(gameObject);
        }
    }
}
