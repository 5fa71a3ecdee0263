/*
 * Sends this Slider's value to GlobalManager as music volume when type is 0 or as sound volume
 * when type is 1; Start sets the slider to 0.2.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSliderScript : MonoBehaviour
{

    GameObject GlobalManager;

    [SerializeField]
    int type;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up only here, so a GlobalManager-tagged object must exist at Start for
        // OnSliderChanged to work.
        GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        GetComponent<Slider>().value = 0.2f;
    }

    public void OnSliderChanged()
    {
        if(type == 0)
        {
            GlobalManager.GetComponent<GlobalManager>().ChangeMusicVolume(GetComponent<Slider>().value);
        }
        if(type == 1)
        {
            GlobalManager.GetComponent<GlobalManager>().ChangeSoundsVolume(GetComponent<Slider>().value);
        }
    }
}
