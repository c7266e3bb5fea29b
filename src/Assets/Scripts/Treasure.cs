/*
 * Holds one treasure's image, level and level cap, name, info, type and status.
 */
using UnityEngine;
using UnityEngine.UI;

public class Treasure : MonoBehaviour
{
    public Image image;
    public int lv;
    public int maxLv;
    public string name;
    public string info;
    public int type;
    public int status;
}
