/*
 * Coordinates switching between the galaxy map and the planet scene by toggling their root
 * objects. It also holds global settings such as volumes, damage and worth multipliers, boss coins
 * and skin choices. Update waits until the galaxy is created and the player is set up, then runs a
 * one-time setup that goes through both scene branches and builds the world from the first planet
 * found. Every frame it applies the chosen skins, clamps BossCoins, refreshes galaxy counts on
 * request and handles the pause and debug keys. Other scripts read its volume fields, and sound
 * volume changes are passed to FloorSoundManager.
 */
using UnityEngine;

public class GlobalManager : MonoBehaviour
{
    public bool isplanetscene=true;
    public GameObject GalaxySceneStuff;
    public GameObject PlanetSceneStuff;
    [SerializeField]GameObject FloorSoundManager;
    public bool IsPauseMenu=false;
    public GameObject PauseMenu;
    public GameObject PlanetSelectMusicObject;
    public float MusicMasterVolume=0.2f;
    public float SoundMasterVolume=0.2f;
    public bool DurabilityDamagesItemStats=true;
    public float EnemyWorthMultiplier=0.3f;
    public float ItemWorthMultiplier=10f;
    public float ItemDamageMultiplier=0.2f;
    public float WeaponDamageMultiplier=10f;
    public bool ShowUIHelp=true;
    GameObject playercam;
    GameObject player;
    GameObject[] AllPlanets;
    public GameObject PlanetMainSceneManager;
    GameObject GalaxySpawner;
    bool Hascreatedworld=false;
    public bool IsDebugMode=false;
    public AllResourceStorage UniversalStorageChest;
    public int CurrentBossCreationCount=0;
    [SerializeField]int BossCoins;
    [SerializeField]bool DoUpdateGalaxyMapUI=false;
    bool OneTimeSceneSetup=false;
    [SerializeField]GameObject SpaceshipLandedObject;
    public GameObject[] PlayerSkins;
    public int CurrentPlayerSkin=0;
    public GameObject[] ShipSkinsClosedDoor;
    public Sprite[] SpaceshipLandedSprites;
    public int CurrentShipSkin=0;
    public bool[] PurchasedPlayerSkins;
    public bool[] PurchasedShipSkins;
    public bool HasClearedAllBossesOnTheMap=false;
    [SerializeField]int PlanetsWithBosses=0;
    [SerializeField]int PlanetsWithAutomation=0;
    public void SetBossCoins(int number) {
        this.BossCoins=number;
    }
    public int GetBossCoins() {
        return this.BossCoins;
    }
    /// <summary>
    /// No lower bound is checked here; a negative total is clamped to zero in the next Update.
    /// </summary>
    public void AddBossCoins(int amount) {
        this.BossCoins+=amount;
    }
    public void ChangeMusicVolume(float volume) {
        MusicMasterVolume=volume;
        PlanetSelectMusicObject.GetComponent<AudioSource>().volume=MusicMasterVolume;
    }
    /// <summary>
    /// The field is assigned before the call because UpdateSoundVolume reads SoundMasterVolume back
    /// from this component.
    /// </summary>
    public void ChangeSoundsVolume(float volume) {
        SoundMasterVolume=volume;
        FloorSoundManager.GetComponent<FloorSoundManager>().UpdateSoundVolume();
    }
    public void ToggleDebugMode(bool val) {
        IsDebugMode=val;
    }

    public void ToggleDebugMode() {
        IsDebugMode=!IsDebugMode;
    }

    void Start()
    {
        OneTimeSceneSetup=false;
        GalaxySpawner=GameObject.FindGameObjectWithTag("GalaxySpawner");
        playercam=GameObject.FindGameObjectWithTag("MainCamera");
        player=GameObject.FindGameObjectWithTag("2dplayer");
    }
    /// <summary>
    /// When either root is missing, nothing changes, including isplanetscene.
    /// HasOneTimeSpaceshipSet pairs the branches: entering the planet stops the music and seats the
    /// player in the spaceship once, and leaving restarts the music only if that happened.
    /// </summary>
    public void ChangeMapScene() {
        if(GalaxySceneStuff!=null && PlanetSceneStuff!=null ) {
            isplanetscene=!isplanetscene;
            if(isplanetscene) {
                GalaxySceneStuff.SetActive(false);
                PlanetSceneStuff.SetActive(true);
                if(!HasOneTimeSpaceshipSet) {
                    PlanetSelectMusicObject.GetComponent<AudioSource>().Stop();
                    PlanetMainSceneManager.GetComponent<MainSceneManager>().SetIsInSpaceship(true);
                    HasOneTimeSpaceshipSet=true;
                }
            } else {
                Hascreatedworld=false;
                GalaxySceneStuff.SetActive(true);
                PlanetSceneStuff.SetActive(false);
                UpdateGalaxymapUI();
                if(HasOneTimeSpaceshipSet) {
                    PlanetSelectMusicObject.GetComponent<AudioSource>().Play();
                    HasOneTimeSpaceshipSet=false;
                }
            }
        }
    }
    bool HasOneTimeSpaceshipSet=false;
    public int GetPlanetsWithBosses() {
        return this.PlanetsWithBosses;
    }
    public int GetPlanetsWithAutomation() {
        return this.PlanetsWithAutomation;
    }
    /// <summary>
    /// Each star returns an array with bosses at index 0 and automation at index 1. Stars returning
    /// [1,0] and [0,2] give 1 boss and 2 automated planets. The cleared flag is only ever set to
    /// true here.
    /// </summary>
    public void UpdateGalaxymapUI() {
        PlanetsWithBosses=0;
        PlanetsWithAutomation=0;
        for(int i=0; i<GalaxySpawner.GetComponent<GalaxySpawner_SINGLE_>().stars.Count; i++) {    
            int[] starcounts=GalaxySpawner.GetComponent<GalaxySpawner_SINGLE_>().stars[i].GetComponent<Starsystemscript_SINGLE_>().CheckIfHasAutomationOrBosses();
            PlanetsWithBosses+=starcounts[0];
            PlanetsWithAutomation+=starcounts[1];
        }
        if(PlanetsWithBosses<=0) {
            HasClearedAllBossesOnTheMap=true;
        }
    }
    /// <summary>
    /// During setup, the first ChangeMapScene goes to the galaxy and calls UpdateGalaxymapUI, which
    /// can set HasClearedAllBossesOnTheMap. On the next frame this block clears that result once.
    /// </summary>
    bool onetimebossbool=false;
    void Update()
    {
        if(GalaxySpawner==null) {
            GalaxySpawner=GameObject.FindGameObjectWithTag("GalaxySpawner");
        }
        if(OneTimeSceneSetup && onetimebossbool==false) {
            HasClearedAllBossesOnTheMap=false;
            onetimebossbool=true;
        }
        // Skin indices must be within SpaceshipLandedSprites, PlayerSkins and ShipSkinsClosedDoor,
        // and only the matching object in each array stays active.
        SpaceshipLandedObject.GetComponent<SpriteRenderer>().sprite=SpaceshipLandedSprites[CurrentShipSkin];
        for(int i=0; i<PlayerSkins.Length; i++) {
            if(i==CurrentPlayerSkin) {
                PlayerSkins[i].SetActive(true);
            } else {
                PlayerSkins[i].SetActive(false);
            }
        }
        for(int i=0; i<ShipSkinsClosedDoor.Length; i++) {
            if(i==CurrentShipSkin) {
                ShipSkinsClosedDoor[i].SetActive(true);
            } else {
                ShipSkinsClosedDoor[i].SetActive(false);
            }
        }
        // An inspector switch that requests one recount and then turns itself off.
        if(DoUpdateGalaxyMapUI) {
            UpdateGalaxymapUI();
            DoUpdateGalaxyMapUI=false;
        }
        if(BossCoins<=0) {
            BossCoins=0;
        }
        // The first frame only collects planets. Setup waits for the spawner, the player's
        // IsPlayerSetup and isgalaxycreated. Because isplanetscene starts true, the two calls
        // below go to the galaxy (counting bosses) and back to the planet (stopping the music and
        // setting the spaceship), so the planet scene stays showing.
        if(AllPlanets==null) {
            AllPlanets=GameObject.FindGameObjectsWithTag("planet");
        } else {
            if(GalaxySpawner!=null && player.GetComponent<PlayerControl2d>().IsPlayerSetup && OneTimeSceneSetup==false && GalaxySpawner.GetComponent<GalaxySpawner_SINGLE_>().isgalaxycreated==true) {
                AllPlanets=GameObject.FindGameObjectsWithTag("planet");
                ChangeMapScene();
                ChangeMapScene();
                OneTimeSceneSetup=true;
                if(AllPlanets[0]!=null) {
                    PlanetMainSceneManager.GetComponent<MainSceneManager>().CreateWorldFromMap(AllPlanets[0]);
                }
            }
        }
        // The cursor is freed while paused, but unpausing here only hides the menu and leaves the
        // cursor state alone.
        if(IsPauseMenu) {
            Cursor.lockState=CursorLockMode.None;
            Cursor.visible=true;
            PauseMenu.SetActive(true);
        } else {
            PauseMenu.SetActive(false);
        }
        // The toggle comes after the menu check, so the menu appears or hides on the next frame.
        if(Input.GetKeyDown(KeyCode.Escape)) {
            IsPauseMenu=!IsPauseMenu;
        }
        if(IsDebugMode && Input.GetKeyDown(KeyCode.V)) {
            ChangeMapScene();
        }
    }
}
