/*
 * Flies a bird from its scene position to endPosition over and over; tapping it asks for a
 * rewarded ad, and ReceiveDia drops an item and restarts the flight.
 */
using UnityEngine;

public class DiaBirdController : MonoBehaviour
{
    public Vector3 endPosition;
    public float speed;
    public RewardUnityAds rewardUnityAds;

    private Vector3 startPosition;
    private bool fly;

    public static DiaBirdController instance;

    void Awake()
    {
        instance = this;
        // Captured once, so every restart returns to the bird's placement in the scene.
        startPosition = transform.position;
    }

    void Update()
    {
        if (fly.Equals(true))
        {
            transform.position = Vector3.MoveTowards(transform.position, endPosition, speed * Time.deltaTime);

            // On arrival it jumps back and flies again. fly is never cleared in this class, so
            // once started the flight loops.
            if (transform.position == endPosition)
            {
                DiaBirdStartPosition();
            }
        }
    }

    // 시작 위치에서 하늘을 가로질러 날아감
    public void DiaBirdStartPosition()
    {
        transform.position = startPosition;
        fly = true;
    }

    // 새를 누르면 보상형 광고 (type 3)
    public void DiaBirdBtn()
    {
        rewardUnityAds.ShowRewardedAd(3);
    }

    public void ReceiveDia()
    {
        // Drops item type 1 and sends the bird back to the start.
        ItemDrop.instance.DropItem(1);
        DiaBirdStartPosition();
    }
}
