/*
 * Colours a RawImage green or red for one achievement chosen by type. Type 0 mirrors
 * GlobalManager.IsDebugMode each frame. The other types latch IsAchievementUnlocked to true once
 * their check passes, except type 1, which starts unlocked and is cleared while the debug-mode
 * toggle is on. Type 8 reads the flags of the instances listed in AllAchievementGameobjects. The
 * manager and player objects are looked up by tag lazily in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class IsDebugModeImageScript : MonoBehaviour
{
    GameObject GlobalManager;
    GameObject MainSceneManager;
    [SerializeField]
    private int type;
    // 0 - Debug Mode Active Achievement
    // 1 - No Active Cheats
    // 2 - Visited all Planets
    // 3 - Reached 100,000 XP
    // 4 - Collected 100,000 Gold
    // 5 - Purchased all skins
    // 6 - 10 Delivery Drones
    // 7 - Defeated all bosses
    // 8 - Legit Achievement
    public bool IsAchievementUnlocked;
    [SerializeField]
    private GameObject IsLegitPlaythroughGameobject;
    [SerializeField]
    private GameObject[] AllAchievementGameobjects;
    GameObject player;
    [SerializeField]
    private GameObject ToggleDebugModeButton;

    // Start is called before the first frame update
    void Start()
    {
        // Type 1 is the only type that starts unlocked; once cleared in Update, nothing sets it
        // again.
        if(type == 1)
        {
            IsAchievementUnlocked = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MainSceneManager == null)
        {
            MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");
        }

        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("2dplayer");
        }

        if (GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
            // While GlobalManager is still missing, the frame stops here, so neither colour nor
            // checks run until it is found.
            return;
        }
        else
        {
            // Colour is applied before this frame's checks, so a new unlock turns green on the
            // next frame.
            if(type == 0)
            {
                if(GlobalManager.GetComponent<GlobalManager>().IsDebugMode)
                {
                    GetComponent<RawImage>().color = Color.green;
                }
                else
                {
                    GetComponent<RawImage>().color = Color.red;
                }
            }
            else
            {
                if(IsAchievementUnlocked)
                {
                    GetComponent<RawImage>().color = Color.green;
                }
                else
                {
                    GetComponent<RawImage>().color = Color.red;
                }
            }
        }

        if(type == 1)
        {
            if(ToggleDebugModeButton.GetComponent<Toggle>().isOn)
            {
                IsAchievementUnlocked = false;
            }
        }

        if(type == 2)
        {
            bool hasFoundAllPlanets = true;
            int i;
            // An empty PlanetsVisited array counts as all planets visited.
            for (i = 0; i < MainSceneManager.GetComponent<MainSceneManager>().PlanetsVisited.Length; i++)
            {
                if(MainSceneManager.GetComponent<MainSceneManager>().PlanetsVisited[i] == false)
                {
                    hasFoundAllPlanets = false;
                }
            }
            if (hasFoundAllPlanets)
            {
                IsAchievementUnlocked = true;
            }
        }

        if(type == 3)
        {
            if(player.GetComponent<PlayerControl2d>().PlayerXP >= 100000)
            {
                IsAchievementUnlocked = true;
            }
        }

        if(type == 4)
        {
            if (player.GetComponent<PlayerControl2d>().GetGold() >= 100000)
            {
                IsAchievementUnlocked = true;
            }
        }

        if(type == 5)
        {
            int i;
            bool hasPurchasedAllSkins = true;
            // Every entry in both the player skin and ship skin arrays must be purchased.
            for (i = 0; i < GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins.Length; i++)
            {
                if(GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins[i] == false)
                {
                    hasPurchasedAllSkins = false;
                }
            }

            for (i = 0; i < GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins.Length; i++)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[i] == false)
                {
                    hasPurchasedAllSkins = false;
                }
            }

            if (hasPurchasedAllSkins)
            {
                IsAchievementUnlocked = true;
            }
        }

        if(type == 6)
        {
            // Counts drone objects present this frame, so ten must exist at once.
            if(GameObject.FindGameObjectsWithTag("PlanetTransportDrone").Length >= 10)
            {
                IsAchievementUnlocked = true;
            }
        }

        if(type == 7)
        {
            if(GlobalManager.GetComponent<GlobalManager>().HasClearedAllBossesOnTheMap == true)
            {
                IsAchievementUnlocked = true;
            }
        }

        if(type == 8)
        {
            bool hasAllAchievements = true;
            int i;
            // Reads flags that other instances set in their own Update, so an unlock there may
            // show here a frame later; an empty list unlocks at once.
            for (i = 0; i < AllAchievementGameobjects.Length; i++)
            {
                if(AllAchievementGameobjects[i].GetComponent<IsDebugModeImageScript>().IsAchievementUnlocked == false)
                {
                    hasAllAchievements = false;
                }
            }
            if(hasAllAchievements)
            {
                IsAchievementUnlocked = true;
            }
        }
    }
}
