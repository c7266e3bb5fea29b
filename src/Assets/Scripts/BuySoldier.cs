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
}
