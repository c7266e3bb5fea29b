/*
 * Drives one entry in the soldier list, tied to a soldier prefab. On Start it asks
 * CreateSoldierManager to load ownership flags, picks the flag for the prefab's name and loads the
 * portrait from Resources under Images/ with that name. Owned soldiers appear in white at 0.8
 * scale with prices hidden; unowned ones appear as a black silhouette at full scale with their
 * diamond or honor price. InfoWindowOpen routes a click: an unowned soldier opens the BuySoldier
 * window loaded with this slot's price and UI references, and an owned one opens the
 * SelectCreateSoldier window with a title and description, but only before the game starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoldierListSlot : MonoBehaviour
{
    public Image image;
    public GameObject soldierPrefab;
    /// <summary>
    /// Ownership flag; Start overwrites it from CreateSoldierManager only for the nine known prefab
    /// names, and otherwise the Inspector value stands.
    /// </summary>
    public bool hasCheck;
    public Text Dia_Text;
    public Text honor_Text;
    /// <summary>
    /// Prices in honor and in diamonds; each is shown only when the matching icon object is
    /// assigned.
    /// </summary>
    public int req_honor;
    public int req_dia;
    public bool diaCheck;
    public GameObject diaIcon;
    public GameObject honorIcon;
    public GameObject infoWindow;
    public GameObject selectWindow;

    private static Dictionary<string, int> bronzeChestDIA;
    private static Dictionary<string, int> bronzeChestHonor;

    void Start()
    {
        // A slot with no prefab keeps its Inspector look and state.
        if (soldierPrefab != null)
        {
            // Reloads the manager's ownership flags before reading them, so each slot sees the
            // current list.
            CreateSoldierManager.instance.CharacterListLoad();

            switch (soldierPrefab.name)
            {
                case "OneSwordNormal":
                    hasCheck = CreateSoldierManager.instance.oneSword_N_hasCheck;
                    break;
                case "OneSwordExpert":
                    hasCheck = CreateSoldierManager.instance.oneSword_E_hasCheck;
                    break;
                case "OneSwordMaster":
                    hasCheck = CreateSoldierManager.instance.oneSword_M_hasCheck;
                    break;
                case "LancerNormal":
                    hasCheck = CreateSoldierManager.instance.lancer_N_hasCheck;
                    break;
                case "LancerExpert":
                    hasCheck = CreateSoldierManager.instance.lancer_E_hasCheck;
                    break;
                case "LancerMaster":
                    hasCheck = CreateSoldierManager.instance.lancer_M_hasCheck;
                    break;
                case "LongBowNormal":
                    hasCheck = CreateSoldierManager.instance.longBow_N_hasCheck;
                    break;
                case "LongBowExpert":
                    hasCheck = CreateSoldierManager.instance.longBow_E_hasCheck;
                    break;
                case "LongBowMaster":
                    hasCheck = CreateSoldierManager.instance.longBow_M_hasCheck;
                    break;
            }
            // The portrait path is built from the prefab name, so a sprite named exactly like the
            // prefab must exist in an Images folder under Resources.
            image.sprite = Resources.Load<Sprite>("Images/" + soldierPrefab.name);
            if (hasCheck.Equals(true))
            {
                // Owned soldiers show in full colour and slightly shrunk, with price text cleared
                // and icons hidden; the else branch shows a black silhouette at full size with the
                // price.
                image.color = Color.white;
                image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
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
            }
            else
            {
                image.color = Color.black;
                image.transform.localScale = new Vector3(1f, 1f, 1f);
                if (diaIcon != null)
                {
                    // Concatenating with string.Empty turns the integer price into text, so 300
                    // becomes "300".
                    Dia_Text.text = string.Empty + req_dia;
                    diaIcon.SetActive(true);
                }
                if (honorIcon != null)
                {
                    honor_Text.text = string.Empty + req_honor;
                    honorIcon.SetActive(true);
                }
            }
        }
    }

    public void InfoWindowOpen()
    {
        // Unowned soldiers open the purchase window, which receives copies of this slot's prices,
        // flags and UI references.
        if (hasCheck.Equals(false))
        {
            infoWindow.SetActive(true);

            infoWindow.GetComponent<BuySoldier>().hasCheck = hasCheck;
            infoWindow.GetComponent<BuySoldier>().req_dia = req_dia;
            infoWindow.GetComponent<BuySoldier>().req_honor = req_honor;
            infoWindow.GetComponent<BuySoldier>().soldierPrefab = soldierPrefab;
            infoWindow.GetComponent<BuySoldier>().image = image;
            infoWindow.GetComponent<BuySoldier>().diaIcon = diaIcon;
            infoWindow.GetComponent<BuySoldier>().honorIcon = honorIcon;
            infoWindow.GetComponent<BuySoldier>().Dia_Text = Dia_Text;
            infoWindow.GetComponent<BuySoldier>().honor_Text = honor_Text;
            // Passing this slot lets the BuySoldier window refer back to the entry it was opened
            // from.
            infoWindow.GetComponent<BuySoldier>().soldierListSlot = this;
            infoWindow.GetComponent<BuySoldier>().diaCheck = diaCheck;

            // The diamond icon takes precedence when both icons are set. The price uses the n0
            // format, which groups digits and shows no decimals, so 12000 shows as 12,000 under an
            // English culture.
            if (diaIcon != null)
            {
                infoWindow.GetComponent<BuySoldier>().icon.sprite = diaIcon.GetComponent<Image>().sprite;
                infoWindow.GetComponent<BuySoldier>().req_num_text.text = string.Empty +
                    string.Format("{0:n0}", req_dia);
            }
            else if (honorIcon != null)
            {
                infoWindow.GetComponent<BuySoldier>().icon.sprite = honorIcon.GetComponent<Image>().sprite;
                infoWindow.GetComponent<BuySoldier>().req_num_text.text = string.Empty +
                    string.Format("{0:n0}", req_honor);
            }
        }
        else
        {
            // Owned soldiers can be chosen only before the game starts; once it has started, the
            // click does nothing.
            if (GameSystem.instance.isStart.Equals(false))
            {
                selectWindow.SetActive(true);
                selectWindow.GetComponent<SelectCreateSoldier>().soldierPrefab = soldierPrefab;

                // The prefab name selects a Korean title and a short description, with all three
                // ranks of a class sharing one description; an unknown name leaves the window's
                // texts as they were.
                switch (soldierPrefab.name)
                {
                    case "OneSwordNormal":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "초급기사";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격속도가 빠르고 체력이 높음";
                        break;
                    case "OneSwordExpert":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "숙련기사";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격속도가 빠르고 체력이 높음";
                        break;
                    case "OneSwordMaster":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "소드마스터";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격속도가 빠르고 체력이 높음";
                        break;
                    case "LancerNormal":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "초급랜서";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격력이 강하고 공격거리가 김";
                        break;
                    case "LancerExpert":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "숙련랜서";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격력이 강하고 공격거리가 김";
                        break;
                    case "LancerMaster":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "랜스마스터";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격력이 강하고 공격거리가 김";
                        break;
                    case "LongBowNormal":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "초급롱보우";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격력이 강하고 범위가 넓음";
                        break;
                    case "LongBowExpert":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "숙련롱보우";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격력이 강하고 범위가 넓음";
                        break;
                    case "LongBowMaster":
                        selectWindow.GetComponent<SelectCreateSoldier>().nameText.text = "롱보우마스터";
                        selectWindow.GetComponent<SelectCreateSoldier>().HeroInfoText.text = "공격력이 강하고 범위가 넓음";
                        break;
                }
            }
        }
    }
}
