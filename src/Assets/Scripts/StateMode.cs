/*
 * Switches the player's deployed soldier between attack and defence movement and keeps two buttons
 * in step with the mode. Only one button shows at a time, and it is the one that switches to the
 * other mode: attack mode shows defence_Btn and defence mode shows atk_Btn. AttackMode and
 * DefenceMode restart the Move or DefenceMove coroutine on the first non-null controller in
 * MySoldierManager, checking sword, then lancer, then longbow. DieBtnPosition hides both buttons,
 * and NoDieBtnPosition restores them at a fixed spot for the current mode.
 */
using UnityEngine;

public class StateMode : MonoBehaviour
{
    public GameObject atk_Btn;
    public GameObject defence_Btn;
    public SwordController swordController;
    public LancerController lancerController;
    public LongBowController longBowController;
    public Transform defencePoint;

    public static StateMode instance;

    /// <summary>
    /// Starts true, matching Start hiding atk_Btn, so the first screen shows only the defence
    /// button.
    /// </summary>
    public bool attackMode = true;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        atk_Btn.gameObject.SetActive(false);
    }

    public void DieBtnPosition()
    {
        // Shifts both buttons five world units left and hides them. The shift is relative, so
        // repeated calls keep adding up until NoDieBtnPosition sets an absolute local position
        // again.
        atk_Btn.transform.position = new Vector3(atk_Btn.transform.position.x - 5f, atk_Btn.transform.position.y, atk_Btn.transform.position.z);
        defence_Btn.transform.position = new Vector3(defence_Btn.transform.position.x - 5f, defence_Btn.transform.position.y, defence_Btn.transform.position.z);
        atk_Btn.gameObject.SetActive(false);
        defence_Btn.gameObject.SetActive(false);
    }

    public void NoDieBtnPosition()
    {
        // Both buttons share one local position, which works because only one of them is active at
        // a time.
        atk_Btn.transform.localPosition = new Vector3(-306f, 374f, 0f);
        defence_Btn.transform.localPosition = new Vector3(-306f, 374f, 0f);

        if (attackMode.Equals(true)) //공격 모드
        {
            atk_Btn.gameObject.SetActive(false);
            defence_Btn.gameObject.SetActive(true);
        }
        else//수비 모드
        {
            atk_Btn.gameObject.SetActive(true);
            defence_Btn.gameObject.SetActive(false);
        }
    }

    public void AttackMode()
    {
        attackMode = true;
        atk_Btn.gameObject.SetActive(false);
        defence_Btn.gameObject.SetActive(true);
        if (MySoldierManager.instance.swordController != null)
        {
            swordController = MySoldierManager.instance.swordController.GetComponent<SwordController>();
            // Stopping both coroutines by name before starting Move ends any defence movement and
            // restarts Move from its beginning, leaving one movement coroutine running; name-based
            // stops affect only coroutines started by name.
            swordController.StopCoroutine("DefenceMove");
            swordController.StopCoroutine("Move");
            swordController.StartCoroutine("Move");
        }
        else if (MySoldierManager.instance.lancerController != null)
        {
            lancerController = MySoldierManager.instance.lancerController.GetComponent<LancerController>();
            lancerController.StopCoroutine("DefenceMove");
            lancerController.StopCoroutine("Move");
            lancerController.StartCoroutine("Move");
        }
        else if (MySoldierManager.instance.longBowController != null)
        {
            longBowController = MySoldierManager.instance.longBowController.GetComponent<LongBowController>();
            longBowController.StopCoroutine("DefenceMove");
            longBowController.StopCoroutine("Move");
            longBowController.StartCoroutine("Move");
        }
    }

    public void DefenceMode()
    {
        attackMode = false;
        atk_Btn.gameObject.SetActive(true);
        defence_Btn.gameObject.SetActive(false);
        if (MySoldierManager.instance.swordController != null)
        {
            swordController = MySoldierManager.instance.swordController.GetComponent<SwordController>();
            // Mirror of AttackMode: Move is stopped and DefenceMove restarted, so the soldier
            // never runs both movements at once.
            swordController.StopCoroutine("Move");
            swordController.StopCoroutine("DefenceMove");
            swordController.StartCoroutine("DefenceMove");
        }
        else if (MySoldierManager.instance.lancerController != null)
        {
            lancerController = MySoldierManager.instance.lancerController.GetComponent<LancerController>();
            lancerController.StopCoroutine("Move");
            lancerController.StopCoroutine("DefenceMove");
            lancerController.StartCoroutine("DefenceMove");
        }
        else if (MySoldierManager.instance.longBowController != null)
        {
            longBowController = MySoldierManager.instance.longBowController.GetComponent<LongBowController>();
            longBowController.StopCoroutine("Move");
            longBowController.StopCoroutine("DefenceMove");
            longBowController.StartCoroutine("DefenceMove");
        }
    }
}
