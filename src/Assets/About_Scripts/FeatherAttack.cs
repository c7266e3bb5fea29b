using UnityEngine;

public class FeatherAttack : MonoBehaviour
{
    public int damage;
    public GameObject target;
    public string poolItemName;
}
