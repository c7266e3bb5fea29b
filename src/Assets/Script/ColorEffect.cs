/*
 * Tints this object's sprite by the DayNightCycle2D on the DayNightSystem-tagged object, blending
 * white and dayColor every fixed update.
 */
using System.Collections;
using UnityEngine;

public class ColorEffect : MonoBehaviour
{
    public SpriteRenderer soldier;
    public Color dayColor;
    DayNightCycle2D dayNightCycle2D; 

    void OnEnable()
    {
        dayNightCycle2D = GameObject.FindGameObjectWithTag("DayNightSystem").GetComponent<DayNightCycle2D>();
        soldier = GetComponent<SpriteRenderer>();
        StartCoroutine("ColorEffectCR");
    }
    IEnumerator ColorEffectCR()
    {
        while(true)
        {
            if(!dayNightCycle2D.day)
            {       
                // Lerp clamps its factor, so any colorValue of 0.5 or more gives full dayColor,
                // while 0.25 gives a halfway blend.
                soldier.color = Color.Lerp(Color.white, dayColor, dayNightCycle2D.colorValue*2f);
                    
            }
            else if(dayNightCycle2D.day)
            {
                soldier.color = Color.Lerp(dayColor, Color.white, dayNightCycle2D.colorValue*2f);   
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
