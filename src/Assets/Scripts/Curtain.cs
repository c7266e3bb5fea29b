using UnityEngine;

public class Curtain : MonoBehaviour
{
    public void CurtainUpBtn() { }
}
