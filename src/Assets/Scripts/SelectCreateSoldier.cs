/*
 * Swaps the hero in CreateSoldierManager's current slot for soldierPrefab. It destroys the old
 * preview copy, lowers the curtain, resets the slot and calls DeleteSoldier. The prefab then goes
 * to PlayerController under the controller its layer picks, and that job's default stats are
 * applied. The job image goes into both slots, a kinematic copy is spawned at the respawn point as
 * the new preview, currentSoldierNum goes up by one and the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCreateSoldier : MonoBehaviour
{
    public GameObject soldierPrefab;
    public Text nameText;
    public Text HeroInfoText;

    // 선택 버튼: soldierPrefab 을 뽑은 영웅으로 (CreateSoldierManager.CreateSoldier 와 같음)
    public void SelectBtn()
    {
        CreateSoldierManager createSoldierManager = CreateSoldierManager.instance;

        // The old preview copy must go first because tempGameObject is reassigned to the new copy
        // further down, and the old one would otherwise stay in the scene.
        if (createSoldierManager.tempGameObject != null)
        {
            Destroy(createSoldierManager.tempGameObject);
        }
        createSoldierManager.curtain.CurtainUpBtn();

        createSoldierManager.slot.image.color = Color.white;
        createSoldierManager.DeleteSoldier();
        createSoldierManager.slot.image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        PlayerController.instance.player = soldierPrefab;
        Sprite jobImage = null;
        // The layer picks the controller: 10 takes SwordController, 11 LancerController and 12
        // LongBowController. Any other layer sets no controller and no default stats, and leaves
        // jobImage null, so both slots get a null sprite.
        switch (soldierPrefab.layer)
        {
            case 10:
                PlayerController.instance.swordController = soldierPrefab.GetComponent<SwordController>();
                PlayerController.instance.swordController.idx = 0;
                jobImage = PlayerController.instance.swordController.jobImage;
                createSoldierManager.SwordDefaultStat(PlayerController.instance.swordController);
                break;
            case 11:
                PlayerController.instance.lancerController = soldierPrefab.GetComponent<LancerController>();
                PlayerController.instance.lancerController.idx = 0;
                jobImage = PlayerController.instance.lancerController.jobImage;
                createSoldierManager.LancerDefaultStat(PlayerController.instance.lancerController);
                break;
            case 12:
                PlayerController.instance.longBowController = soldierPrefab.GetComponent<LongBowController>();
                PlayerController.instance.longBowController.idx = 0;
                jobImage = PlayerController.instance.longBowController.jobImage;
                createSoldierManager.LongBowDefaultStat(PlayerController.instance.longBowController);
                break;
        }
        createSoldierManager.slot.idx = 0;
        createSoldierManager.slot.image.sprite = jobImage;
        createSoldierManager.bottomSlot.idx = 0;
        createSoldierManager.bottomSlot.image.sprite = jobImage;

        // The prefab itself is moved and given this sorting order before copying, so the copy
        // starts at the respawn point with that order; the change also stays on soldierPrefab.
        soldierPrefab.transform.position = createSoldierManager.soldierRespawnPoint.transform.position;
        soldierPrefab.GetComponent<SpriteRenderer>().sortingOrder = 10;
        createSoldierManager.tempGameObject = Instantiate(soldierPrefab);
        // Kinematic, so gravity and forces do not move the preview copy.
        createSoldierManager.tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        MySoldierManager.instance.currentSoldierNum++;

        createSoldierManager.statInfoText.text = nameText.text;

        CloseBtn();
    }

    public void CloseBtn()
    {
        gameObject.SetActive(false);
    }
}
