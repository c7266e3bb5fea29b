using UnityEngine;
using UnityEngine.UI;

public class SelectCreateSoldier : MonoBehaviour
{
    public GameObject soldierPrefab;
    public Text nameText;
    public Text HeroInfoText;
}
