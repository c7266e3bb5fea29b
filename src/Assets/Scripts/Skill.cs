/*
 * Holds one skill's display data and copies it into a shared info window when opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skill : MonoBehaviour
{
    public Image skill_image;
    public Text skill_LV_Text;
    public int lv; //스킬 강화 횟수
    public string title;
    public string info;
    public string name;

    public GameObject infoWindow;
    public Image windowImage;
    public Text windowTitleText;
    public Text windowNameText;
    public Text windowInfoText;
    public Text windowLvText;

    void Start()
    {
        // Any level set before Start is overwritten with zero here.
        lv = 0;
    }

    public void Open()
    {
        windowImage.GetComponent<Image>().sprite = skill_image.sprite;
        windowTitleText.text = title;
        windowNameText.text = name;
        windowInfoText.text = info;
        // The window shows the level label's current text rather than lv, so the label must be
        // kept in step with lv.
        windowLvText.text = skill_LV_Text.text;
        infoWindow.SetActive(true);
    }
}
