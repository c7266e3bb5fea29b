/*
 * Holds Inspector-assigned references to a skill slot's highlight object, icon image and level
 * text.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class SkillEquip : MonoBehaviour
{
    public GameObject highLighted;
    public Image skill_image;
    public Text skill_LV_text;

}
