/*
 * Drives one inventory item in the 2D UI. It picks an icon from its type and rolls a random
 * colour, level, per-element damage and defence, durability and oxygen near the player's level.
 * Once GlobalManager is found, each frame re-derives its gold value from those rolls, and defence
 * is re-derived from durability. Clicks move the item into the player's held InventoryHoverItem,
 * charging gold when it sits in a buy slot (-2), and Drop turns it into a world crate. CurrentSlot
 * and the player's InventoryHoverItem are state shared with InventorySlotScript, which reads and
 * rewrites both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class InventoryItemScript : MonoBehaviour
{
    public int ItemLevel;
    public Color ItemColour;
    public GameObject ItemCrateTemplate;
    /// <summary>
    /// Slot holding this item; InventorySlotScript's Update rewrites it every frame while that slot
    /// references this item, and Drop and OnPointerClick call into it.
    /// </summary>
    public GameObject CurrentSlot;
    /// <summary>
    /// Its HealthbarScript serves as durability: Health over MaxHealth scales defence in Update,
    /// and Health below 0.1 destroys the item.
    /// </summary>
    public GameObject DurabilityHealthbar;
    GameObject GlobalManager;
    //Item Type
    // 1 - Helmet
    // 2 - Chestplate
    // 3 - Glaives
    // 4 - Trousers
    // 5 - Boots
    // 6 - Weapon
    // 7 - Staff
    // 8 - Oxygen Pack
    public int ItemType = -1;
    /// <summary>
    /// Indexed by ItemType - 1, so types 1 to 8 need at least eight entries; any other type leaves
    /// the RawImage texture untouched.
    /// </summary>
    public Texture[] Textures;
    /// <summary>
    /// Overwritten in Update once GlobalManager is found; it is the price in a buy slot and the
    /// payout in a sell slot.
    /// </summary>
    public int GoldValue = 10;
    private bool DisplayInventoyStat;
    GameObject player;
    /// <summary>
    /// Added to every rolled stat and to the durability roll.
    /// </summary>
    int MinimumItemStat = 2;
    [Header("Defence Stats")]
    public float Defence;
    public float DefencePoison;
    public float DefenceIce;
    public float DefenceFire;
    public float DefenceLightning;
    /// <summary>
    /// Undamaged baselines that Update scales by durability; defence is recomputed from these each
    /// frame rather than from itself, so wear never compounds.
    /// </summary>
    public float StartDefence;
    public float StartDefencePoison;
    public float StartDefenceIce;
    public float StartDefenceFire;
    public float StartDefenceLightning;
    [Header("Damage Stats")]
    public float Damage;
    public float DamagePoison;
    public float DamageIce;
    public float DamageFire;
    public float DamageLightning;
    [Header("Oxygen Stats")]
    public float Oxygen;
    public float StartOxygen;

    [SerializeField]
    private bool DoStatRandom;

    /// <summary>
    /// Sets only type and damage; the icon follows the new type only if Start has yet to run.
    /// </summary>
    public void SetAttributes(int type, int d)
    {
        ItemType = type;
        Damage = d;
    }

    public void RandomiseItemType()
    {
        // Integer Range excludes the upper bound, so this yields 1 to 8, each mapped to
        // Textures[type - 1].
        ItemType = UnityEngine.Random.Range(1, 9);
        switch (ItemType)
        {
            case 1:
                GetComponent<RawImage>().texture = Textures[0];
                break;
            case 2:
                GetComponent<RawImage>().texture = Textures[1];
                break;
            case 3:
                GetComponent<RawImage>().texture = Textures[2];
                break;
            case 4:
                GetComponent<RawImage>().texture = Textures[3];
                break;
            case 5:
                GetComponent<RawImage>().texture = Textures[4];
                break;
            case 6:
                GetComponent<RawImage>().texture = Textures[5];
                break;
            case 7:
                GetComponent<RawImage>().texture = Textures[6];
                break;
            case 8:
                GetComponent<RawImage>().texture = Textures[7];
                break;
        }
    }

    /// <summary>
    /// Each chance is a percentage: 0 or less never grants that element, 100 or more always does,
    /// and values between are compared with an integer roll of 0 to 99, so 50 passes on half the
    /// outcomes. A granted element gets both a damage and a defence roll; the others end at zero.
    /// </summary>
    public void RandomiseStatsNearPlayerLevel(
        bool IsRandomiseType,
        int PhysicalChance,
        int PoisonChance,
        int IceChance,
        int FireChance,
        int LightningChance
        )
    {
        bool IsPhysical = false;
        bool IsPoison = false;
        bool IsIce = false;
        bool IsFire = false;
        bool IsLightning = false;

        if (PhysicalChance > 0)
        {
            if(PhysicalChance >= 100)
            {
                IsPhysical = true;
            }
            else
            {
                if(UnityEngine.Random.Range(0,100) < PhysicalChance)
                {
                    IsPhysical = true;
                }
            }
        }

        if (PoisonChance > 0)
        {
            if (PoisonChance >= 100)
            {
                IsPoison = true;
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < PoisonChance)
                {
                    IsPoison = true;
                }
            }
        }

        if (IceChance > 0)
        {
            if (IceChance >= 100)
            {
                IsIce = true;
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < IceChance)
                {
                    IsIce = true;
                }
            }
        }

        if (FireChance > 0)
        {
            if (FireChance >= 100)
            {
                IsFire = true;
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < FireChance)
                {
                    IsFire = true;
                }
            }
        }

        if (LightningChance > 0)
        {
            if (LightningChance >= 100)
            {
                IsLightning = true;
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < LightningChance)
                {
                    IsLightning = true;
                }
            }
        }

        if (IsRandomiseType)
        {
            RandomiseItemType();
        }
        

        // Looks the player up itself, so this works when called right after Instantiate, before
        // Start has run.
        player = GameObject.FindGameObjectWithTag("2dplayer");
        // Integer range PlayerLevel - 1 to PlayerLevel + 7, floored at 0; at PlayerLevel 0 a roll
        // of -1 becomes 0.
        ItemLevel = UnityEngine.Random.Range(player.GetComponent<PlayerControl2d>().PlayerLevel - 1, player.GetComponent<PlayerControl2d>().PlayerLevel + 8);
        if (ItemLevel <= 0)
        {
            ItemLevel = 0;
        }

        int PlayerLevelDifference = ItemLevel - player.GetComponent<PlayerControl2d>().PlayerLevel;

        // Example: PlayerLevel 3 and ItemLevel 6 give a difference of 3, Minimum (3+1)*2 = 8 and
        // Maximum 4*3 = 12, so each granted stat is a float from that range plus 6*2 + 2, about 22
        // to 26. With a non-negative PlayerLevel, Maximum is below Minimum whenever ItemLevel is
        // under PlayerLevel + 2.
        float Minimum = (player.GetComponent<PlayerControl2d>().PlayerLevel + 1) * 2;
        float Maximum = (player.GetComponent<PlayerControl2d>().PlayerLevel + 1) * PlayerLevelDifference;

        // All ten stats are zeroed first so a reroll drops elements granted by an earlier roll.
        Damage = 0;
        DamagePoison = 0;
        DamageIce = 0;
        DamageFire = 0;
        DamageLightning = 0;

        Defence = 0;
        DefencePoison = 0;
        DefenceIce = 0;
        DefenceFire = 0;
        DefenceLightning = 0;

        //Random Stat Multiplier
        if (IsPhysical)
        {
            Damage = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }
        if (IsPoison)
        {
            DamagePoison = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        if (IsIce)
        {
            DamageIce = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        if (IsFire)
        {
            DamageFire = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        if (IsLightning)
        {
            DamageLightning = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        if (IsPhysical)
        {
            Defence = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel*2 + MinimumItemStat;
        }
        if (IsPoison)
        {
            DefencePoison = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        if (IsIce)
        {
            DefenceIce = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        if (IsFire)
        {
            DefenceFire = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        if (IsLightning)
        {
            DefenceLightning = UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat;
        }

        // Durability uses the same formula times 10, so a base of 24 gives MaxHealth 240, and
        // starts full.
        DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth = (UnityEngine.Random.Range(Minimum, Maximum) + ItemLevel * 2 + MinimumItemStat) * 10;
        DurabilityHealthbar.GetComponent<HealthbarScript>().Health = DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;


        // Baselines are copied after the defences are rolled, so Update's durability scaling
        // starts from the new values.
        StartDefence = Defence;
        StartDefencePoison = DefencePoison;
        StartDefenceIce = DefenceIce;
        StartDefenceFire = DefenceFire;
        StartDefenceLightning = DefenceLightning;
        // Integer roll of 500 to 1999; StartOxygen is the full value an oxygen pack's bar is
        // measured against in Update.
        Oxygen = UnityEngine.Random.Range(500, 2000);
        StartOxygen = Oxygen;
    }

    /// <summary>
    /// Draws every element's damage and defence independently in [min, max], with no chance rolls,
    /// and leaves durability unchanged. It reads player without a lookup, so Start or
    /// RandomiseStatsNearPlayerLevel must have run first.
    /// </summary>
    public void RandomiseStatsWithinRange(float min, float max)
    {
        ItemLevel = UnityEngine.Random.Range(player.GetComponent<PlayerControl2d>().PlayerLevel - 4, player.GetComponent<PlayerControl2d>().PlayerLevel + 4);
        if (ItemLevel <= 0)
        {
            ItemLevel = 0;
        }

        Damage = UnityEngine.Random.Range(min, max);
        DamagePoison = UnityEngine.Random.Range(min, max);
        DamageIce = UnityEngine.Random.Range(min, max);
        DamageFire = UnityEngine.Random.Range(min, max);
        DamageLightning = UnityEngine.Random.Range(min, max);

        Defence = UnityEngine.Random.Range(min, max);
        DefencePoison = UnityEngine.Random.Range(min, max);
        DefenceIce = UnityEngine.Random.Range(min, max);
        DefenceFire = UnityEngine.Random.Range(min, max);
        DefenceLightning = UnityEngine.Random.Range(min, max);

        StartDefence = Defence;
        StartDefencePoison = DefencePoison;
        StartDefenceIce = DefenceIce;
        StartDefenceFire = DefenceFire;
        StartDefenceLightning = DefenceLightning;
        Oxygen = UnityEngine.Random.Range(500, 2000);
        StartOxygen = Oxygen;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Update reapplies this colour to the RawImage every frame.
        ItemColour = new Color(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f));
        StartOxygen = Oxygen;

        StartDefence = Defence;
        StartDefencePoison = DefencePoison;
        StartDefenceIce = DefenceIce;
        StartDefenceFire = DefenceFire;
        StartDefenceLightning = DefenceLightning;

        player = GameObject.FindGameObjectWithTag("2dplayer");
        ItemLevel = UnityEngine.Random.Range(player.GetComponent<PlayerControl2d>().PlayerLevel - 4, player.GetComponent<PlayerControl2d>().PlayerLevel + 4);
        if(ItemLevel <= 0)
        {
            ItemLevel = 0;
        }


        // Only types 1 to 8 set a texture; the default -1 keeps whatever the prefab had.
        switch(ItemType)
        {
            case 1:
                GetComponent<RawImage>().texture = Textures[0];
                break;
            case 2:
                GetComponent<RawImage>().texture = Textures[1];
                break;
            case 3:
                GetComponent<RawImage>().texture = Textures[2];
                break;
            case 4:
                GetComponent<RawImage>().texture = Textures[3];
                break;
            case 5:
                GetComponent<RawImage>().texture = Textures[4];
                break;
            case 6:
                GetComponent<RawImage>().texture = Textures[5];
                break;
            case 7:
                GetComponent<RawImage>().texture = Textures[6];
                break;
            case 8:
                GetComponent<RawImage>().texture = Textures[7];
                break;
        }

        // Physical is always granted and each other element at 50%; the type is kept. Start runs
        // after Instantiate returns, so stats rolled by a spawning caller are rolled again here.
        RandomiseStatsNearPlayerLevel(false, 100, 50, 50, 50, 50);
    }

    /// <summary>
    /// Reports whether the pointer is over any UI object, not this one in particular.
    /// </summary>
    bool IsMouseOver()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy takes effect at frame end, so the rest of this Update still runs.
        if(DurabilityHealthbar.GetComponent<HealthbarScript>().Health < 0.1f)
        {
            Destroy(gameObject);
        }

        if (GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }
        else
        {
            // Weapons (6) and staffs (7) are priced by total damage, everything else by total
            // defence. The sum is truncated before multiplying by the floored multiplier: damage
            // 23.7 with a multiplier of 1.5 gives 23 * 1 = 23.
            if (ItemType == 6 || ItemType == 7)
            {
                GoldValue = (int)(Damage+DamagePoison+DamageIce+DamageFire+DamageLightning)*Mathf.FloorToInt(GlobalManager.GetComponent<GlobalManager>().ItemWorthMultiplier);
            }
            else
            {
                GoldValue = (int)(Defence + DefencePoison + DefenceIce + DefenceFire + DefenceLightning)*Mathf.FloorToInt(GlobalManager.GetComponent<GlobalManager>().ItemWorthMultiplier);
            }
        }


        GetComponent<RawImage>().color = ItemColour;

        // An oxygen pack's bar shows remaining oxygen, so its ratio below is Oxygen / StartOxygen.
        if (ItemType == 8)
        {
            DurabilityHealthbar.GetComponent<HealthbarScript>().Health = Oxygen;
            DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth = StartOxygen;

        }

        // Example: Health 50 of MaxHealth 200 gives 0.25, so with the setting on, defence drops to
        // a quarter of its baselines; damage is never scaled.
        float DurabilityMultiplier = DurabilityHealthbar.GetComponent<HealthbarScript>().Health / DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;

        if (GlobalManager.GetComponent<GlobalManager>().DurabilityDamagesItemStats)
        {
            Defence = StartDefence * DurabilityMultiplier;
            DefencePoison = StartDefencePoison* DurabilityMultiplier;
            DefenceIce = StartDefenceIce * DurabilityMultiplier;
            DefenceFire = StartDefenceFire * DurabilityMultiplier;
            DefenceLightning = StartDefenceLightning * DurabilityMultiplier;
        }
        else
        {
            Defence = StartDefence;
            DefencePoison = StartDefencePoison;
            DefenceIce = StartDefenceIce;
            DefenceFire = StartDefenceFire;
            DefenceLightning = StartDefenceLightning;
        }

        if (DisplayInventoyStat)
        {
            player.GetComponent<PlayerControl2d>().DisplayInventoryStat(gameObject);
        }

        if (DoStatRandom)
        {
            RandomiseStatsNearPlayerLevel(false, 100, 50, 50, 50, 50);
            DoStatRandom = false;
        }
    }

    /// <summary>
    /// Spawns a crate 20 units left of the player under the object tagged 2dScene and hands it this
    /// item. The item is parked at x = 100000 rather than destroyed, so the crate's reference stays
    /// valid; the slot is cleared only if it still points to this item.
    /// </summary>
    public void Drop()
    {
        GameObject Crate = Instantiate(ItemCrateTemplate, new Vector3 (player.transform.position.x-20f,player.transform.position.y,player.transform.position.z),Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
        Crate.GetComponent<PhysicalItemScript>().Item = gameObject;
        transform.position = new Vector3(100000,0);
        if (CurrentSlot.GetComponent<InventorySlotScript>().Item == gameObject)
        {
            CurrentSlot.GetComponent<InventorySlotScript>().RemoveCurrentItem();
        }
    }

    /// <summary>
    /// If the player holds an item, the slot's AddItem takes that item at this position and this
    /// item becomes the held one; a held item the slot rejects cancels the click. With nothing
    /// held, a buy slot (-2) charges GoldValue before handing the item over, and any other slot
    /// simply releases it to the player.
    /// </summary>
    public void OnPointerClick()
    {
        bool IsClickAsNormal = false;

        if (player.GetComponent<PlayerControl2d>().InventoryHoverItem != null)
        {
            if (CurrentSlot != null)
            {
                if (CurrentSlot.GetComponent<InventorySlotScript>().CanAddItem())
                {
                    IsClickAsNormal = true;

                    player.GetComponent<PlayerControl2d>().InventoryHoverItem.transform.position = gameObject.transform.position;
                    CurrentSlot.GetComponent<InventorySlotScript>().AddItem();

                }
             }
        }
        else
        {
            IsClickAsNormal = true;
        }

        if (IsClickAsNormal)
        {
            if (CurrentSlot.GetComponent<InventorySlotScript>().InventorySlotType == -2)
            {
                // Buying needs gold at least equal to GoldValue; the negative amount takes the
                // price.
                if(player.GetComponent<PlayerControl2d>().GetGold() >= GoldValue)
                {
                    player.GetComponent<PlayerControl2d>().AddXPAndGold(0, -GoldValue);
                    player.GetComponent<PlayerControl2d>().IsInventoryHoverItem = true;
                    player.GetComponent<PlayerControl2d>().InventoryHoverItem = gameObject;
                    if (CurrentSlot != null)
                    {
                        CurrentSlot.GetComponent<InventorySlotScript>().RemoveCurrentItem();
                    }

                }
                else
                {
                    Debug.Log("Not Enough gold to buy shop item, need " + (GoldValue - player.GetComponent<PlayerControl2d>().GetGold()) + " More");
                }
                
            }
            else
            {
                player.GetComponent<PlayerControl2d>().IsInventoryHoverItem = true;
                player.GetComponent<PlayerControl2d>().InventoryHoverItem = gameObject;
                // After a swap the slot already points to the held item, so this check keeps that
                // item in place.
                if (CurrentSlot != null && CurrentSlot.GetComponent<InventorySlotScript>().Item == gameObject)
                {
                    CurrentSlot.GetComponent<InventorySlotScript>().RemoveCurrentItem();
                }
            }
            
        }
       
    }

    public void OnPointerEnter()
    {
        DisplayInventoyStat = true;
    }

    /// <summary>
    /// Stats are hidden at once on exit; entering only sets the flag, and Update does the display.
    /// </summary>
    public void OnPointerExit()
    {
        DisplayInventoyStat = false;
        player.GetComponent<PlayerControl2d>().HideInventoryStat();
    }
}
