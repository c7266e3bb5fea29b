/*
 * Runs the respawn countdown for the player's soldier, showing the whole seconds left in a text
 * and a shrinking fill bar. The Count coroutine ticks currentCount down from defaultCount at speed
 * units per second. When the count passes below zero it hides the UI, resets the counters and
 * moves the soldier to the respawn point. It then clears the soldier's dead flag and restores
 * attack mode, the stat display and the camera follow. Init cancels a running countdown and puts
 * everything back to its Start state, and other classes reach this component through the static
 * instance set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 부활 버튼 클릭한 후 부활까지 걸리는 시간 표시하는 클래스
/// </summary>
public class ResurrectionCoolTime : MonoBehaviour
{
    public Text CountText;
    public Image CoolTimeBar;
    public float defaultCount;
    float currentCount;
    float maxCount;
    public float speed;

	public static ResurrectionCoolTime instance;

	void Awake()
    {
		instance = this;
	}

	// Start is called before the first frame update
	void Start()
    {
        speed = 1f;
        currentCount = defaultCount;
        maxCount = defaultCount;
        CoolTimeBar.fillAmount = maxCount;

        CountText.gameObject.SetActive(false);
        CoolTimeBar.gameObject.SetActive(false);
    }

    public void Init()
	{
        // This only stops a countdown that was started by name, as StartCoroutine("Count").
        StopCoroutine("Count");
        speed = 1f;
        currentCount = defaultCount;
        maxCount = defaultCount;
        CoolTimeBar.fillAmount = maxCount;

        CountText.gameObject.SetActive(false);
        CoolTimeBar.gameObject.SetActive(false);
    }

    IEnumerator Count()
	{
        CountText.gameObject.SetActive(true);
        CoolTimeBar.gameObject.SetActive(true);
        while (true)
        {
            // The cast truncates toward zero, so a defaultCount of 5 shows 4, 3, 2, 1, 0, and
            // respawn happens on the first step after the value goes negative.
            if(currentCount >= 0)
			{
                currentCount -= speed * Time.deltaTime;
                CountText.text = ((int)currentCount).ToString();
            }
			else
			{
                CountText.gameObject.SetActive(false);
                CoolTimeBar.gameObject.SetActive(false);
                maxCount = defaultCount;
                currentCount = defaultCount;
                CoolTimeBar.fillAmount = maxCount;
                CountText.text = string.Empty;

                CreateSoldierManager.instance.bottomSlot.image.color = Color.white;

                MySoldierManager.instance.mySoldier.transform.position = MySoldierManager.instance.respawnPoint.transform.position;
                MySoldierManager.instance.mySoldier.SetActive(true);

                // The layer picks which controller owns isDead: 10 for SwordController, 11 for
                // LancerController and 12 for LongBowController. Any other layer leaves the flag
                // untouched.
                switch (MySoldierManager.instance.mySoldier.layer)
				{
                    case 10:
                        MySoldierManager.instance.mySoldier.GetComponent<SwordController>().isDead = false;
                        break;
                    case 11:
                        MySoldierManager.instance.mySoldier.GetComponent<LancerController>().isDead = false;
                        break;
                    case 12:
                        MySoldierManager.instance.mySoldier.GetComponent<LongBowController>().isDead = false;
                        break;
                }

                StateMode.instance.attackMode = true;
                StateMode.instance.NoDieBtnPosition();
                UpgradeSystem.instance.ShowStat(MySoldierManager.instance.mySoldier.layer);
                CameraHandler.instance.CameraAutoTrue();

                yield break;
			}
            CoolTimeBar.fillAmount = currentCount / maxCount;

            // The loop resumes once per physics step, and Time.deltaTime read there reports the
            // fixed step, so a speed of 1 still means one unit per second.
            yield return new WaitForFixedUpdate();
		}
	}
}
