/*
 * Every frame, copies this object's Slider value into one multiplier field on the GlobalManager,
 * chosen by SliderType. It looks for the GlobalManager by tag until one is found; on the frame of
 * that lookup nothing is written. A SliderType outside 1–4 writes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugSliderScript : MonoBehaviour
{
    //-1:default which does nothing, 1:EnemyWorthSlider, 2:ItemWorthSlider, 3:ItemDamageMultiplier, 4:WeaponDamageMultiplier
    public int SliderType=-1;

    private GameObject GlobalManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }
        else
        {
            if (SliderType == 1)
            {
                GlobalManager.GetComponent<GlobalManager>().EnemyWorthMultiplier = GetComponent<Slider>().value;
            }

            if (SliderType == 2)
            {
                GlobalManager.GetComponent<GlobalManager>().ItemWorthMultiplier = GetComponent<Slider>().value;
            }

            if (SliderType == 3)
            {
                GlobalManager.GetComponent<GlobalManager>().ItemDamageMultiplier = GetComponent<Slider>().value;
            }

            if (SliderType == 4)
            {
                GlobalManager.GetComponent<GlobalManager>().WeaponDamageMultiplier = GetComponent<Slider>().value;
            }
        }
    }
}
