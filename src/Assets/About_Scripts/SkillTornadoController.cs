using UnityEngine;

public class SkillTornadoController : MonoBehaviour
{
    public int damage;
}
