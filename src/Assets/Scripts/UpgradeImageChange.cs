/*
 * Swaps the attack and attack-speed upgrade icons to the sprite pair for the player's class. The
 * pair is chosen by the exact name of PlayerController.instance.player. The static instance is set
 * in Awake so other scripts can call ApplyUpgradeImage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeImageChange : MonoBehaviour
{
    [Header("UI Appear")]
    public Image atk_Inc_Image;
    public Image atk_Spd_Inc_Image;

    [Header("Image File")]
    public Sprite oneSword_U_ATK;
    public Sprite oneSword_U_ATS;
    public Sprite lancer_U_ATK;
    public Sprite lancer_U_ATS;
    public Sprite longBow_U_ATK;
    public Sprite longBow_U_ATS;

    // Singleton
    public static UpgradeImageChange instance;

    void Awake()
    {
        instance = this;
    }

    private static Dictionary<string, int> eq;

    /// <summary>
    /// The three tiers of a class share one sprite pair. A player name that matches none of the
    /// nine cases leaves both icons as they were, and the method needs
    /// PlayerController.instance.player to be set.
    /// </summary>
    public void ApplyUpgradeImage()
    {
        switch (PlayerController.instance.player.name)
        {
            case ("OneSwordNormal"):
                atk_Inc_Image.sprite = oneSword_U_ATK;
                atk_Spd_Inc_Image.sprite = oneSword_U_ATS;
                break;
            case ("OneSwordExpert"):
                atk_Inc_Image.sprite = oneSword_U_ATK;
                atk_Spd_Inc_Image.sprite = oneSword_U_ATS;
                break;
            case ("OneSwordMaster"):
                atk_Inc_Image.sprite = oneSword_U_ATK;
                atk_Spd_Inc_Image.sprite = oneSword_U_ATS;
                break;
            case ("LancerNormal"):
                atk_Inc_Image.sprite = lancer_U_ATK;
                atk_Spd_Inc_Image.sprite = lancer_U_ATS;
                break;
            case ("LancerExpert"):
                atk_Inc_Image.sprite = lancer_U_ATK;
                atk_Spd_Inc_Image.sprite = lancer_U_ATS;
                break;
            case ("LancerMaster"):
                atk_Inc_Image.sprite = lancer_U_ATK;
                atk_Spd_Inc_Image.sprite = lancer_U_ATS;
                break;
            case ("LongBowNormal"):
                atk_Inc_Image.sprite = longBow_U_ATK;
                atk_Spd_Inc_Image.sprite = longBow_U_ATS;
                break;
            case ("LongBowExpert"):
                atk_Inc_Image.sprite = longBow_U_ATK;
                atk_Spd_Inc_Image.sprite = longBow_U_ATS;
                break;
            case ("LongBowMaster"):
                atk_Inc_Image.sprite = longBow_U_ATK;
                atk_Spd_Inc_Image.sprite = longBow_U_ATS;
                break;
        }
    }
}
