/*
 * Plays ambient floor sounds that match the habitability square of the planet controller currently
 * held by MainSceneManager, at GlobalManager's SoundMasterVolume. Update finds both managers by
 * tag and, each frame, keeps the looping lava and wind sources on or off to suit the square. The
 * random ambience selectors are started on request through PlayCurrentSelectorSound, and
 * UpdateSoundVolume is called when the master volume changes. PlayOtherSound reads GlobalManager,
 * so it relies on Update having found that object first.
 */
using UnityEngine;

public class FloorSoundManager : MonoBehaviour
{
    public GameObject[] AllSoundSelectors;
    GameObject MainSceneManager;
    [SerializeField]GameObject[] OtherSounds;
    public GameObject WindSound;
    public GameObject LavaSound;
    GameObject GlobalManager;
    void Start()
    {
        
    }
    /// <summary>
    /// num indexes OtherSounds directly; its volume is set just before playing, so later master
    /// volume changes reach it the next time it plays.
    /// </summary>
    public void PlayOtherSound(int num) {
        OtherSounds[num].GetComponent<AudioSource>().volume=GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
        OtherSounds[num].GetComponent<AudioSource>().Play();
    }
    
    public void StopOtherSounds() {
        for(int i=0; i<OtherSounds.Length;i++) {
            OtherSounds[i].GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Each square from 1 to 9 starts exactly one selector: 5 uses index 0, 2 and 8 use index 1, 3,
    /// 6 and 9 use index 2, and 1, 4 and 7 use index 3. Any other value starts none. For example,
    /// square 6 misses the first two checks and matches the first switch.
    /// </summary>
    public void PlayCurrentSelectorSound() {
        if(MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController!=null) {
            int habitabilitysquare=MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare;
            if(habitabilitysquare==5) {
                AllSoundSelectors[0].GetComponent<RandSoundsSelector>().StartRandSound();
            }
            if(habitabilitysquare==2||habitabilitysquare==8) {
                AllSoundSelectors[1].GetComponent<RandSoundsSelector>().StartRandSound();
            }
            switch (habitabilitysquare)
            {
                case 3:
                case 6:
                case 9:
                AllSoundSelectors[2].GetComponent<RandSoundsSelector>().StartRandSound();
            break;
            }
            switch (habitabilitysquare)
            {
                case 1:
                case 4:
                case 7:
                AllSoundSelectors[3].GetComponent<RandSoundsSelector>().StartRandSound();
            break;
            }
        }
    }

    public void StopAllSelectorSounds(){
        for(int i=0; i<AllSoundSelectors.Length; i++) {
            AllSoundSelectors[i].GetComponent<RandSoundsSelector>().StopAllSound();
        }
    }

    /// <summary>
    /// Nothing happens until Update has found GlobalManager. The two looping sources are set here
    /// as well, because the selectors' SetAllVolumes does not cover them.
    /// </summary>
    public void UpdateSoundVolume() {
        if(GlobalManager!=null) {
            for(int i=0; i<AllSoundSelectors.Length; i++) {
                AllSoundSelectors[i].GetComponent<RandSoundsSelector>().SetAllVolumes(GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume);
            }
            WindSound.GetComponent<AudioSource>().volume=GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
            LavaSound.GetComponent<AudioSource>().volume=GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
        }
    }

    void Update()
    {
        // Lookups stay lazy, so each tag is searched only until a match is found; the lines below
        // then assume MainSceneManager exists.
        if(MainSceneManager==null) {
            MainSceneManager=GameObject.FindGameObjectWithTag("MainSceneManager");
        }
        if(GlobalManager==null) {
            GlobalManager=GameObject.FindGameObjectWithTag("GlobalManager");
        }
        if(MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController!=null) {
            bool iswindsquare=false;
            int habitabilitysquare=MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare;
            // Wind is limited to squares 1 to 3, and it also needs the planet attribute checked
            // further down.
            if(habitabilitysquare==1||habitabilitysquare==2||habitabilitysquare==3) {
                iswindsquare=true;
            }
            switch(habitabilitysquare) {
                case 3:
                case 6:
                case 9:
                    // The isPlaying guard keeps a looping clip from restarting every frame, which
                    // would make it stutter. Square 3 can run lava and wind together.
                    if(!LavaSound.GetComponent<AudioSource>().isPlaying) {
                        LavaSound.GetComponent<AudioSource>().Play();
                    }
                    break;
                default:
                    LavaSound.GetComponent<AudioSource>().Stop();
                break;
            }
            if(MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().PlanetRandAttribute==1 && iswindsquare) { //if planetattribute==wind
                if(!WindSound.GetComponent<AudioSource>().isPlaying) {
                    WindSound.GetComponent<AudioSource>().Play();
                }
            } else {
                WindSound.GetComponent<AudioSource>().Stop();
            }
        }
    }
}
