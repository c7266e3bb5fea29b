/*
 * A buy window for one hero. BuyBtn charges diamonds or honor, marks the hero owned in
 * CreateSoldierManager by prefab name, saves, shows the list slot as owned, and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuySoldier : MonoBehaviour
{
    public bool hasCheck;
    public int req_dia;
    public int req_honor;
    public GameObject soldierPrefab;
    public Image image;
    public GameObject diaIcon;
    public GameObject honorIcon;
    public Text Dia_Text;
    public Text honor_Text;
    public SoldierListSlot soldierListSlot;
    public bool diaCheck;
    public Image icon;
    public Text req_num_text;

    // 구매 버튼
    public void BuyBtn()
    {
        // diaCheck picks the currency. If the player has too little, a message is shown and
        // nothing is charged or changed.
        if (diaCheck.Equals(true))
        {
            if (PlayerController.instance.diamond < req_dia)
            {
                InfoTextController.instance.Text("다이아몬드가 부족합니다.");
                return;
            }
            // The price is passed negated to the text setter.
            PlayerController.instance.SetDiamondText(-req_dia);
        }
        else
        {
            if (PlayerController.instance.honor < req_honor)
            {
                InfoTextController.instance.Text("명예가 부족합니다.");
                return;
            }
            PlayerController.instance.SetHonorText(-req_honor);
        }
        // The player is saved right after paying, before the ownership flags are set.
        PlayerController.instance.Save();

        // The prefab name must be one of the nine hero names. Any other name sets no flag, but the
        // slot is still shown as owned below.
        switch (soldierPrefab.name)
        {
            case "OneSwordNormal":
                CreateSoldierManager.instance.oneSword_N_hasCheck = true;
                break;
            case "OneSwordExpert":
                CreateSoldierManager.instance.oneSword_E_hasCheck = true;
                break;
            case "OneSwordMaster":
                CreateSoldierManager.instance.oneSword_M_hasCheck = true;
                break;
            case "LancerNormal":
                CreateSoldierManager.instance.lancer_N_hasCheck = true;
                break;
            case "LancerExpert":
                CreateSoldierManager.instance.lancer_E_hasCheck = true;
                break;
            case "LancerMaster":
                CreateSoldierManager.instance.lancer_M_hasCheck = true;
                break;
            case "LongBowNormal":
                CreateSoldierManager.instance.longBow_N_hasCheck = true;
                break;
            case "LongBowExpert":
                CreateSoldierManager.instance.longBow_E_hasCheck = true;
                break;
            case "LongBowMaster":
                CreateSoldierManager.instance.longBow_M_hasCheck = true;
                break;
        }
        // Saves the list of owned heroes, then applies the flags.
        CreateSoldierManager.instance.CharacterListSave();
        CreateSoldierManager.instance.ApplyCharacterListHasCheck();

        // 리스트 슬롯을 보유 상태로 표시 (SoldierListSlot.Start 와 같음)
        hasCheck = true;
        soldierListSlot.hasCheck = true;
        image.color = Color.white;
        image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Both icons are optional. A price text is cleared only when its icon exists.
        if (diaIcon != null)
        {
            Dia_Text.text = string.Empty;
            diaIcon.SetActive(false);
        }
        if (honorIcon != null)
        {
            honor_Text.text = string.Empty;
            honorIcon.SetActive(false);
        }

        // Closing only deactivates this window's object.
        CloseBtn();
    }

    public void CloseBtn()
    {
        gameObject.SetActive(false);
    }
}
