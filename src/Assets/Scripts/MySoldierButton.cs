/*
 * Shows or hides every object in buttons together, reached through a static instance set in Awake.
 */
using UnityEngine;

public class MySoldierButton : MonoBehaviour
{
    public GameObject[] buttons;

    public static MySoldierButton instance;

    void Awake()
    {
        instance = this;
    }

    public void ButtonOpen()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(true);
        }
    }

    public void ButtonClose()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }
    }
}
