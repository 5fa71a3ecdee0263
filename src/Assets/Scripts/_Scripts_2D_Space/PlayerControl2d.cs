/*
 * Drives the 2D player every frame. It reads keyboard and mouse input to walk, jump, fly the ship,
 * switch weapons, raise the shield, use consumables and place automation machines, and keeps the
 * HUD (health, XP, gold, oxygen, defence totals, build menu) in step with that state. Update is
 * the hub: it calls ConsumableItemsUpdate, SetLevelHealthbarLimits, Gravity, DieReset and
 * CalculateDefencePoints in a fixed order, while the public methods let other scripts feed in
 * items, XP, gold and lightning damage. Much of the shared state lives on other objects: equipment
 * slot GameObjects hold the items, HealthbarScript components hold health and status buildups, and
 * the tagged main scene manager supplies gravity, wind, oxygen rate and whether the player is
 * inside the ship. Update relies on the scene manager that Start finds by tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl2d : MonoBehaviour
{

    /// <summary>
    /// Multiplier on the frame-scaled horizontal axis. Ship flight multiplies it further, by 20
    /// horizontally and by 10 vertically.
    /// </summary>
    public float speed;
    /// <summary>
    /// True from a Space press until the next OnCollisionEnter2D. While it is set the player cannot
    /// jump again, footstep sounds stop and LightningStrike drops its physical damage.
    /// </summary>
    private bool hasjumped;

    /// <summary>
    /// Its FloorSoundManager component plays footsteps while the player walks on the ground and
    /// stops them otherwise.
    /// </summary>
    [SerializeField] GameObject FloorSoundManager;
    [SerializeField] GameObject HitSound;

    /// <summary>
    /// Plays the hit clip at whatever volume Update last copied from the global manager's master
    /// sound volume.
    /// </summary>
    public void PlayHitSound(){
        HitSound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Last horizontal direction moved. It is kept when input is zero, and Update uses it to mirror
    /// the player's scale and the armour offset.
    /// </summary>
    public bool IsFaceRight = true;

    /// <summary>
    /// Toggled with I. While true, the inventory panel is moved on screen and Time.timeScale is
    /// held at 0.
    /// </summary>
    public bool isopeninventory;
    public GameObject InventoryStuff;
    public GameObject InventoryStatDisplay;
    /// <summary>
    /// Seconds left before the stat popup hides. DisplayInventoryStat sets it to 5 and Update
    /// counts it down with scaled time, so it does not run while the open inventory holds timeScale
    /// at 0.
    /// </summary>
    float statdisplaytimeout;
    GameObject SceneObject2d;

    /// <summary>
    /// Update looks this up by tag while it is null. It supplies the sound volume, the pause state
    /// and the scene change.
    /// </summary>
    public GameObject GlobalManager;
    /// <summary>
    /// Update fills this while it is null, using the last object returned with the
    /// PlanetStorageController tag.
    /// </summary>
    public GameObject CurrentPlanetStorageController;

    public GameObject PressEUIObject;
    /// <summary>
    /// Set from outside this class; Update mirrors it onto PressEUIObject's active state every
    /// frame.
    /// </summary>
    public bool ShowPressEText;

    /// <summary>
    /// Item currently held on the cursor. Update keeps it 150 pixels above the mouse, and a right
    /// click drops it.
    /// </summary>
    public GameObject InventoryHoverItem;
    public bool IsInventoryHoverItem;
    /// <summary>
    /// Either 0 or 1, chosen with keys 1 and 2 outside the ship. Update wraps any value outside
    /// that range back into it.
    /// </summary>
    public int CurrentWeaponSlot;

    public GameObject Healthbar;

    public GameObject StartPosition;

    //SPRITE RENDERERS FOR THE ARMOUR THAT IS EQUIPPED
    public GameObject WalkStickMan;

    /// <summary>
    /// Each Box field is an equipment slot whose InventorySlotScript.Item is the equipped item or
    /// null. The matching DisplaySprite shows that item's colour on the player.
    /// </summary>
    public GameObject BoxHelmet;
    public GameObject PlayerHelmetDisplaySprite;

    public GameObject BoxShirt;
    public GameObject PlayerShirtDisplaySprite;

    public GameObject BoxLegs;
    public GameObject PlayerLegsDisplaySprite;

    public GameObject BoxBoots;
    public GameObject PlayerBootsDisplaySprite;

    public GameObject BoxOxygen;
    public GameObject PlayerOxygenDisplaySprite;

    public GameObject BoxShield;
    public GameObject PlayerShieldDisplaySprite;
    /// <summary>
    /// True while the right mouse button is held with a shield equipped. It enlarges the shield
    /// sprite, and Update forces it false when no shield is equipped.
    /// </summary>
    public bool IsShielding;
    //||||||||||||||||||||||| END |||||||||||||||||||||||||| 

    public GameObject ArmourStuff;

    //AUTOMATION STUFF
    [Header("Automation Build Mode Stuff")]
    public GameObject TempBuildNode;
    /// <summary>
    /// While true, the selected machine's preview follows the mouse and a left click places it. It
    /// is cleared by X, by opening the build menu, or by standing on habitability square 3, 6 or 9.
    /// </summary>
    public bool IsBuildMode;
    /// <summary>
    /// Build menu visibility, toggled with Z. Time is frozen while the menu is shown.
    /// </summary>
    public bool ShowBuildUI;

    /// <summary>
    /// Index shared by MachineTemplates and MachineTemplatesMouseVisual. The scroll wheel cycles
    /// it, and it wraps to the length of MachineTemplates.
    /// </summary>
    public int CurrentlySelectedMachine;

    [SerializeField] GameObject BuildMenuUI;
    /// <summary>
    /// Prefabs instantiated on a left click. Entry j pairs with MachineTemplatesMouseVisual[j],
    /// which serves as its cursor preview.
    /// </summary>
    [SerializeField] GameObject[] MachineTemplates;
    [SerializeField] GameObject[] MachineTemplatesMouseVisual;

    /// <summary>
    /// Recomputed from the current planet's habitability square on each frame that a planet
    /// controller exists. Without one, the last values stay.
    /// </summary>
    bool CanBuildEnergy;
    bool CanBuildMetal;
    bool CanBuildIce;

    [SerializeField] GameObject EnergyMineButton;
    [SerializeField] GameObject CantEnergyMineOverlay;

    [SerializeField] GameObject MetalMineButton;
    [SerializeField] GameObject CantMetalMineOverlay;

    [SerializeField] GameObject IceMineButton;
    [SerializeField] GameObject CantIceMineOverlay;

    //|||||||||||||||||||| END ||||||||||||||||||||||
    //ARMOUR TOTAL

    [SerializeField] bool isgravity = true;
    [Header("Armour and Defense")]
    public float ArmourLimit = 1000f;

    /// <summary>
    /// Each total is the sum of one stat over the five armour slots (helmet, shirt, legs, boots,
    /// shield). CalculateDefencePoints rebuilds them from zero each frame, and the oxygen tank and
    /// weapons add nothing.
    /// </summary>
    public float TotalDefencePoints;
    public float TotalDefencePoison;
    public float TotalDefenceIce;
    public float TotalDefenceFire;
    public float TotalDefenceLightning;
    public GameObject TotalDefenceText;

    //|||||||||||||||||||| END ||||||||||||||||||||||
    //PLAYER LEVELLING SYSTEM

    public int PlayerLevel;
    /// <summary>
    /// Total accumulated XP. PlayerLevel is derived from it each frame, and dying halves it.
    /// </summary>
    public float PlayerXP;
    public GameObject XPHealthBar;
    public GameObject PlayerLevelText;
    public GameObject XPCollectableTemplate;

    /// <summary>
    /// XP per level, the same for every level. For example, 2500 XP gives level 2 with 500 XP
    /// toward level 3.
    /// </summary>
    float XPToLevelUp = 1000f;
    //|||||||||||||||||||| END ||||||||||||||||||||||

    //BUILD UP HEALTHBARS

    public GameObject PoisonBuildupBar;
    /// <summary>
    /// SetLevelHealthbarLimits gives the buildup bars the same MaxHealth as the health bar. A bar's
    /// BuildupComplete flag turns on its effect object, and a full ice buildup also slows movement
    /// and weakens the jump.
    /// </summary>
    public GameObject IceBuildupBar;
    public GameObject FireBuildupBar;
    public GameObject LightningBuildupBar;


    /// <summary>
    /// Fire, poison and ice effects follow their buildup bars each frame. Lightning is switched on
    /// by LightningStrike and switched off in this class only by DieReset.
    /// </summary>
    public GameObject LightningObject;
    public GameObject FireObject;
    public GameObject PoisonObject;
    public GameObject IceObject;

    //PLANETSCRIPT REFERENCE!
    GameObject MainSceneObject;
    /// <summary>
    /// Active exactly when the main scene manager reports the player inside the ship.
    /// </summary>
    public GameObject SpaceshipObject;

    //Healthbar Reference
    public GameObject HealthbarUITextGameObject;

    public GameObject OxygenBar;
    public GameObject UIOxygenText;
    /// <summary>
    /// Last oxygen readout. It is rebuilt only while the player is outside the ship, so inside the
    /// ship the old text stays; DisplayInventoryStat reuses it for oxygen tank items.
    /// </summary>
    string oxygentext = "";

    //||||||||||||||||||| END ||||||||||||||||||||||||

    public bool IsPlayerSetup = false;

    //CONSUMABLE ITEMS
    [SerializeField] int gold;
    /// <summary>
    /// Like gold, Update clamps this to zero.
    /// </summary>
    [SerializeField] int Bosscoins;
    [SerializeField] GameObject GoldTextGameobject;
    [SerializeField] GameObject BosscoinTextGameobject;

    /// <summary>
    /// Adds num without checks. A negative result is reset to 0 on the next Update.
    /// </summary>
    public void AddBosscoins(int num){
        Bosscoins += num;
    }

    public int GetBosscoins(){
        return Bosscoins;
    }

    public int GetGold(){
        return gold;
    }

    [Header("Consumable Items")]
    [SerializeField] GameObject PotionCooldownBar;
    /// <summary>
    /// 0 is the health potion, 1 the status cure and 2 the repair kit, matching the fixed slot
    /// indices used for the quantity texts. Q cycles it.
    /// </summary>
    [SerializeField] int CurrentSelectedConsumable;
    [SerializeField] int HealthPotions;
    [SerializeField] int StatusCurePotions;
    [SerializeField] int ItemRepairKits;
    /// <summary>
    /// Needs at least three entries, because slots 0 to 2 are written directly by index.
    /// </summary>
    [SerializeField] GameObject[] AllConsumableSlots;
    /// <summary>
    /// Its WeaponScript2d exposes the sword and gun slots that a repair kit restores.
    /// </summary>
    [SerializeField] GameObject WeaponParent;

    /// <summary>
    /// Shared cost of every consumable. It fills the cooldown bar to 100, which blocks further use
    /// until the bar's Health is 0 or below again, and calls Damage(-45, 0) on the poison buildup
    /// bar.
    /// </summary>
    private void DealPotionSideEffects(){
        PotionCooldownBar.GetComponent<HealthbarScript>().Health = 100;
        PoisonBuildupBar.GetComponent<HealthbarScript>().Damage(-45,0);
    }

    /// <summary>
    /// Runs once per frame from Update. It clamps stocks, highlights the selected slot, hides the
    /// cooldown bar when ready, and handles Q to cycle the selection and F to use it.
    /// </summary>
    void ConsumableItemsUpdate(){
        if(HealthPotions <= 0){
            HealthPotions = 0;
        }
        if(StatusCurePotions <= 0){
            StatusCurePotions = 0;
        }
        if(ItemRepairKits <= 0){
            ItemRepairKits = 0;
        }

        // Only the selected slot has its highlight active.
        for(int i = 0; i < AllConsumableSlots.Length; i++){

            if(i != CurrentSelectedConsumable){
                AllConsumableSlots[i].GetComponent<ConsumableSlotReferences>().ConsumableHighlightedVisual.SetActive(false);
            }else{
                AllConsumableSlots[i].GetComponent<ConsumableSlotReferences>().ConsumableHighlightedVisual.SetActive(true);
            }

        }

        // Shrinking the bar to zero scale hides it but leaves it active, so its HealthbarScript
        // can still be read as the cooldown.
        if(PotionCooldownBar.GetComponent<HealthbarScript>().Health <= 0){
            PotionCooldownBar.transform.localScale = new Vector3(0f, 0f, 0f);
        }else{
            PotionCooldownBar.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if(Input.GetKeyDown(KeyCode.Q)){
            // Wraps around: with three slots, pressing Q on index 2 goes back to 0.
            if((CurrentSelectedConsumable + 1) < AllConsumableSlots.Length){
                CurrentSelectedConsumable += 1;
            }else{
                CurrentSelectedConsumable = 0;
            }
        }

        AllConsumableSlots[0].GetComponent<ConsumableSlotReferences>().QuantityText.GetComponent<Text>().text = "X "+HealthPotions;
        AllConsumableSlots[1].GetComponent<ConsumableSlotReferences>().QuantityText.GetComponent<Text>().text = "X "+StatusCurePotions;
        AllConsumableSlots[2].GetComponent<ConsumableSlotReferences>().QuantityText.GetComponent<Text>().text = "X "+ItemRepairKits;

        // Each branch needs its matching selection, a ready cooldown (Health at or below 0) and
        // stock above zero. Only one branch can run per press, because the selection has a single
        // value and each use refills the cooldown.
        if(Input.GetKeyDown(KeyCode.F)){
            if(CurrentSelectedConsumable == 0 && PotionCooldownBar.GetComponent<HealthbarScript>().Health <= 0 && HealthPotions > 0){
                HealthPotions -= 1;
                Debug.Log("Heal Effect");
                // Passes minus half of MaxHealth; at MaxHealth 160, the call gets -80.
                Healthbar.GetComponent<HealthbarScript>().DamageNoResistance(-(Healthbar.GetComponent<HealthbarScript>().MaxHealth / 2));
                
                DealPotionSideEffects();
            }

            if(CurrentSelectedConsumable == 1 && PotionCooldownBar.GetComponent<HealthbarScript>().Health <= 0 && StatusCurePotions > 0){
                StatusCurePotions -= 1;
                Debug.Log("Status Cure Effect");
                // Passes zero as the first argument and -99999 for the other four. In
                // LightningStrike, the fourth argument carries fire damage.
                Healthbar.GetComponent<HealthbarScript>().DamageNoResistance(0f, -99999f, -99999f, -99999f, -99999f);

                DealPotionSideEffects();
            }

            if(CurrentSelectedConsumable == 2 && PotionCooldownBar.GetComponent<HealthbarScript>().Health <= 0 && ItemRepairKits > 0){
                ItemRepairKits -= 1;
                Debug.Log("Item Repair Kit Used");
                
                // Sets durability back to MaxHealth for each equipped armour piece and for both
                // weapons. Empty slots are skipped, and the oxygen tank slot is not touched.
                if(BoxHelmet.GetComponent<InventorySlotScript>().Item != null){
                    BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health = BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
                }

                if(BoxShirt.GetComponent<InventorySlotScript>().Item != null){
                    BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health = BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
                }

                if(BoxLegs.GetComponent<InventorySlotScript>().Item != null){
                    BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health = BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
                }

                if(BoxBoots.GetComponent<InventorySlotScript>().Item != null){
                    BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health = BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
                }

                if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
                    BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health = BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
                }

                if(WeaponParent.GetComponent<WeaponScript2d>().BoxSword.GetComponent<InventorySlotScript>().Item != null){
                    WeaponParent.GetComponent<WeaponScript2d>().BoxSword.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health = WeaponParent.GetComponent<WeaponScript2d>().BoxSword.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
                }

                if(WeaponParent.GetComponent<WeaponScript2d>().BoxGun.GetComponent<InventorySlotScript>().Item != null){
                    WeaponParent.GetComponent<WeaponScript2d>().BoxGun.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health = WeaponParent.GetComponent<WeaponScript2d>().BoxGun.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
                }

                DealPotionSideEffects();
            }
        }

    }

    /// <summary>
    /// Turns on the lightning effect and applies damage through DamageNoResistance. While airborne
    /// (hasjumped true), the physical amount is dropped and only firedamage is passed, in the
    /// fourth argument.
    /// </summary>
    public void LightningStrike(float damage, float firedamage){
        LightningObject.SetActive(true);
        if(hasjumped == false){
            Healthbar.GetComponent<HealthbarScript>().DamageNoResistance(damage,0,0,firedamage,0);
        }else{
            Healthbar.GetComponent<HealthbarScript>().DamageNoResistance(0,0,0,firedamage,0);
        }
        
    }

    void Start()
    {
        // Tagged objects are found once here. Update reads MainSceneObject every frame, so an
        // object tagged MainSceneManager must be present.
        SceneObject2d = GameObject.FindGameObjectWithTag("2dScene");
        MainSceneObject = GameObject.FindGameObjectWithTag("MainSceneManager");
        // Left unlocked so the mouse can drive the inventory and building.
        Cursor.lockState = CursorLockMode.None;
    }

    /// <summary>
    /// Releases the held item without calling anything on it, unlike DropInventoryHoverItem.
    /// </summary>
    public void RemoveInventoryHoverItem()
    {
        InventoryHoverItem = null;
        IsInventoryHoverItem = false;
    }

    /// <summary>
    /// Calls Drop on the held item before clearing the reference, so InventoryHoverItem must be
    /// non-null; the right-click handler in Update checks this first.
    /// </summary>
    public void DropInventoryHoverItem()
    {
        InventoryHoverItem.GetComponent<InventoryItemScript>().Drop();
        InventoryHoverItem = null;
        IsInventoryHoverItem = false;
    }

    /// <summary>
    /// Fills the popup from an item's InventoryItemScript: the type name and level, then current
    /// versus starting defences for types 1-5, the oxygen readout for type 8, or damage values for
    /// any other type, plus durability and gold value. It stays up for 5 seconds of scaled time.
    /// </summary>
    public void DisplayInventoryStat(GameObject Item)
    {

        statdisplaytimeout = 5f;
        InventoryStatDisplay.SetActive(true);

        // Remains "Null" for type codes outside 1-8, and such items fall into the weapon branch
        // below.
        string itemtype = "Null";
        switch (Item.GetComponent<InventoryItemScript>().ItemType)
        {
            case 1:
                itemtype = "Shield";
                break;
            case 2:
                itemtype = "Boots";
                break;
            case 3:
                itemtype = "Legs";
                break;
            case 4:
                itemtype = "Shirt";
                break;
            case 5:
                itemtype = "Helmet";
                break;
            case 6:
                itemtype = "Gun";
                break;
            case 7:
                itemtype = "Sword";
                break;
            case 8:
                itemtype = "Oxygen Tank";
                break;
        }

        InventoryStatDisplay.GetComponent<InventoryStatReferences>().ItemTypeText.GetComponent<Text>().text = "Item Type: " + itemtype + " (ItemLevel: " + Item.GetComponent<InventoryItemScript>().ItemLevel + ")";

        if(Item.GetComponent<InventoryItemScript>().ItemType == 1 || Item.GetComponent<InventoryItemScript>().ItemType == 2 || Item.GetComponent<InventoryItemScript>().ItemType == 3 || Item.GetComponent<InventoryItemScript>().ItemType == 4 || Item.GetComponent<InventoryItemScript>().ItemType == 5){

            string armourinfotext = "Physical Defence: " + Item.GetComponent<InventoryItemScript>().Defence + " / " + Item.GetComponent<InventoryItemScript>().StartDefence;
            armourinfotext += "\nPoison Defence: " + Item.GetComponent<InventoryItemScript>().DefencePoison + " / " + Item.GetComponent<InventoryItemScript>().StartDefencePoison;
            armourinfotext += "\nIce Defence: " + Item.GetComponent<InventoryItemScript>().DefenceIce + " / " + Item.GetComponent<InventoryItemScript>().StartDefenceIce;
            armourinfotext += "\nFire Defence: " + Item.GetComponent<InventoryItemScript>().DefenceFire + " / " + Item.GetComponent<InventoryItemScript>().StartDefenceFire;
            armourinfotext += "\nLightning Defence: " + Item.GetComponent<InventoryItemScript>().DefenceLightning + " / " + Item.GetComponent<InventoryItemScript>().StartDefenceLightning;

            InventoryStatDisplay.GetComponent<InventoryStatReferences>().ItemDamageText.GetComponent<Text>().text = armourinfotext;
        }else if(Item.GetComponent<InventoryItemScript>().ItemType == 8){
            // oxygentext describes the equipped tank, which is not necessarily the item passed in.
            InventoryStatDisplay.GetComponent<InventoryStatReferences>().ItemDamageText.GetComponent<Text>().text = oxygentext;
        }else{

            string weaponinfotext = "Physical Damage: " + Item.GetComponent<InventoryItemScript>().Damage;
            weaponinfotext += "\nPoison Damage: " + Item.GetComponent<InventoryItemScript>().DamagePoison;
            weaponinfotext += "\nIce Damage: " + Item.GetComponent<InventoryItemScript>().DamageIce;
            weaponinfotext += "\nFire Damage: " + Item.GetComponent<InventoryItemScript>().DamageFire;
            weaponinfotext += "\nLightning Damage: " + Item.GetComponent<InventoryItemScript>().DamageLightning;
            InventoryStatDisplay.GetComponent<InventoryStatReferences>().ItemDamageText.GetComponent<Text>().text = weaponinfotext;
        }


        InventoryStatDisplay.GetComponent<InventoryStatReferences>().ItemDurabilityText.GetComponent<Text>().text = "Durability: " + Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().Health + " / " + Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().MaxHealth;
        InventoryStatDisplay.GetComponent<InventoryStatReferences>().ItemGoldValueText.GetComponent<Text>().text = "Gold Value: " + Item.GetComponent<InventoryItemScript>().GoldValue;
        
    }

    /// <summary>
    /// Zeroing the timer keeps Update's countdown from reopening nothing and leaves the popup
    /// hidden.
    /// </summary>
    public void HideInventoryStat()
    {
        statdisplaytimeout = 0;
        InventoryStatDisplay.SetActive(false);
    }

    /// <summary>
    /// Rebuilds all five totals from zero, so unequipping a piece removes its contribution in the
    /// same frame, and empty slots add nothing. For example, a helmet with 10 physical defence plus
    /// boots with 5 gives TotalDefencePoints 15.
    /// </summary>
    void CalculateDefencePoints() {
        TotalDefencePoints = 0;
        if(BoxHelmet.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoints += BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Defence;
        }

        if(BoxShirt.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoints += BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Defence;
        }

        if(BoxLegs.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoints += BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Defence;
        }

        if(BoxBoots.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoints += BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Defence;
        }

        if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoints += BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Defence;
        }

        TotalDefencePoison = 0;
        if(BoxHelmet.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoison += BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefencePoison;
        }

        if(BoxShirt.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoison += BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefencePoison;
        }

        if(BoxLegs.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoison += BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefencePoison;
        }

        if(BoxBoots.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoison += BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefencePoison;
        }

        if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
            TotalDefencePoison += BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefencePoison;
        }

        TotalDefenceIce = 0;
        if(BoxHelmet.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceIce += BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceIce;
        }

        if(BoxShirt.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceIce += BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceIce;
        }

        if(BoxLegs.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceIce += BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceIce;
        }

        if(BoxBoots.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceIce += BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceIce;
        }

        if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceIce += BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceIce;
        }


        TotalDefenceFire = 0;
        if(BoxHelmet.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceFire += BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceFire;
        }

        if(BoxShirt.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceFire += BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceFire;
        }

        if(BoxLegs.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceFire += BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceFire;
        }

        if(BoxBoots.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceFire += BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceFire;
        }

        if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceFire += BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceFire;
        }

        TotalDefenceLightning = 0;
        if(BoxHelmet.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceLightning += BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceLightning;
        }

        if(BoxShirt.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceLightning += BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceLightning;
        }

        if(BoxLegs.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceLightning += BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceLightning;
        }

        if(BoxBoots.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceLightning += BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceLightning;
        }

        if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
            TotalDefenceLightning += BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DefenceLightning;
        }

        string totaldefencetext = "Total Defence: " + " / " + ArmourLimit;

        totaldefencetext += "\nPhysical: " + TotalDefencePoints;
        totaldefencetext += "\nPoison: " + TotalDefencePoison;
        totaldefencetext += "\nIce: " + TotalDefenceIce;
        totaldefencetext += "\nFire: " + TotalDefenceFire;
        totaldefencetext += "\nLightning: " + TotalDefenceLightning;

        TotalDefenceText.GetComponent<Text>().text = totaldefencetext;
    }

    /// <summary>
    /// Sets the stocks to fixed amounts (20, 10 and 3) rather than adding to them. DieReset also
    /// calls this.
    /// </summary>
    public void ResetPotions(){
        HealthPotions = 20;
        StatusCurePotions = 10;
        ItemRepairKits = 3;
    }

    /// <summary>
    /// Called from Update when health reaches 0. It restores full health, halves XP and gold,
    /// replaces old XP pickups with one drop at the death spot, moves the player to StartPosition
    /// unless inside the ship, and empties the status buildups.
    /// </summary>
    void DieReset()
    {
        ResetPotions();
        LightningObject.SetActive(false);

        Healthbar.GetComponent<HealthbarScript>().Health = Healthbar.GetComponent<HealthbarScript>().MaxHealth;
        // Gold uses integer division and rounds down, so 7 gold becomes 3.
        PlayerXP /= 2;
        gold /= 2;

        // Older pickups are removed first, so only the newest death drop exists.
        foreach(GameObject xpclone in GameObject.FindGameObjectsWithTag("XPCollectable"))
        {
            Destroy(xpclone);
        }
        // The position is captured before the respawn move, so the drop lands where the player
        // died.
        Vector3 xpspawnpos = gameObject.GetComponent<Transform>().position;

        if (!MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
            gameObject.GetComponent<Transform>().position = StartPosition.transform.position;

        GameObject xpclonegold = Instantiate(XPCollectableTemplate, xpspawnpos, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
        // The drop carries the already-halved values, equal to what the player kept. For example,
        // 1000 XP leaves 500 on the player and 500 in the drop.
        xpclonegold.GetComponent<SimpleCollectableScript>().XPAmount = PlayerXP;
        xpclonegold.GetComponent<SimpleCollectableScript>().GoldAmount = gold;

        //RESET THE BUILD UPS!
        PoisonBuildupBar.GetComponent<HealthbarScript>().Health = 0;
        IceBuildupBar.GetComponent<HealthbarScript>().Health = 0;
        FireBuildupBar.GetComponent<HealthbarScript>().Health = 0;
        LightningBuildupBar.GetComponent<HealthbarScript>().Health = 0;
    }

    /// <summary>
    /// Nothing is clamped here; Update resets negative gold and XP to 0 afterwards.
    /// </summary>
    public void AddXPAndGold(float XPIn, int goldIN)
    {
        PlayerXP += XPIn;
        gold += goldIN;
    }

    /// <summary>
    /// Aligns the player's up with the scene manager's gravity vector at its position and, outside
    /// the ship, pushes it the opposite way. The force is scaled by Time.deltaTime, so it vanishes
    /// while time is frozen.
    /// </summary>
    void Gravity()
    {
        gameObject.transform.up = MainSceneObject.GetComponent<MainSceneManager>().GetGravityVector(gameObject.transform.position);
        if (!MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
            GetComponent<Rigidbody2D>().AddForce(-MainSceneObject.GetComponent<MainSceneManager>().GetGravityVector(gameObject.transform.position) * 5000f * Time.deltaTime);
    }

    /// <summary>
    /// Max health and every buildup max are 100 plus 20 per level, so level 3 gives 160. This runs
    /// every frame, so the health text is refreshed here too, floored to whole numbers.
    /// </summary>
    void SetLevelHealthbarLimits(){
        Healthbar.GetComponent<HealthbarScript>().MaxHealth = (PlayerLevel * 20) + 100;

        PoisonBuildupBar.GetComponent<HealthbarScript>().MaxHealth = (PlayerLevel * 20) + 100;
        IceBuildupBar.GetComponent<HealthbarScript>().MaxHealth = (PlayerLevel * 20) + 100;
        FireBuildupBar.GetComponent<HealthbarScript>().MaxHealth = (PlayerLevel * 20) + 100;
        LightningBuildupBar.GetComponent<HealthbarScript>().MaxHealth = (PlayerLevel * 20) + 100;

        HealthbarUITextGameObject.GetComponent<Text>().text = Mathf.FloorToInt(Healthbar.GetComponent<HealthbarScript>().Health) + " / " + Mathf.FloorToInt(Healthbar.GetComponent<HealthbarScript>().MaxHealth);
    }

    /// <summary>
    /// The menu is closed first because Update clears IsBuildMode whenever ShowBuildUI is true.
    /// </summary>
    public void SetBuildModeOnButton(){
        ShowBuildUI = false;
        IsBuildMode = true;
    }

    // Update is called once per frame
    void Update()
    {

        // Order matters here. Consumables and health limits update before movement, death is
        // checked after levelling, and defence totals are recomputed last so the text matches the
        // slots at the end of the frame. The global manager is looked up by tag until found, then
        // its volume is copied to the hit sound.
        if(GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }else{
            //AUDIO
            HitSound.GetComponent<AudioSource>().volume = GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
        }

        // The texts are written before the clamps below, so a value pushed below zero shows once
        // before it is reset to 0.
        GoldTextGameobject.GetComponent<Text>().text = "Gold: " + gold;
        BosscoinTextGameobject.GetComponent<Text>().text = "Bosscoins: " + Bosscoins;

        if(gold <= 0){
            gold = 0;
        }

        if(Bosscoins <= 0){
            Bosscoins = 0;
        }

        // The foreach keeps overwriting, so with several tagged controllers the last one returned
        // wins.
        if(CurrentPlanetStorageController == null)
        {
            foreach (GameObject storagecontroller in GameObject.FindGameObjectsWithTag("PlanetStorageController"))
            {
                CurrentPlanetStorageController = storagecontroller;
            }
        }

        if(Input.GetKeyDown(KeyCode.X)){
            IsBuildMode = false;
        }

        // Build options depend on the current planet's habitability square. Without a planet
        // controller, this block is skipped and the flags keep their previous values.
        if(MainSceneObject != null && MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController != null){

            // Squares 3, 6 and 9 forbid building: the menu and build mode are both forced off, and
            // Z is ignored.
            if(MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 3 || MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 6 || MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 9){
                ShowBuildUI = false;
                IsBuildMode = false;
            }else{
                if(Input.GetKeyDown(KeyCode.Z)){
                    ShowBuildUI = !ShowBuildUI;
                }
            }

            BuildMenuUI.SetActive(ShowBuildUI);
            
            // The menu and placement exclude each other, so opening the menu cancels placement.
            if(ShowBuildUI){
                IsBuildMode = false;
            }

            //ENERGY (1/2)
            if(MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 1 || MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 2){
                // Energy mines are allowed on squares 1 and 2. The checks below allow ice on 1, 4
                // and 7 and metal on 2, 5 and 8, so square 1 permits energy and ice together.
                CanBuildEnergy = true;
            }else{
                CanBuildEnergy = false;
            }

            //ICE (1/2)
            if(MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 1 || MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 4 || MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 7){
                CanBuildIce = true;
            }else{
                CanBuildIce = false;
            }

            //METAL (1/2)
            if(MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 2 || MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 5 || MainSceneObject.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 8){
                CanBuildMetal = true;
            }else{
                CanBuildMetal = false;
            }
        }


        //ENERGY (2/2)
        if(CanBuildEnergy == true){
            // Each mine type shows either its button or its blocked overlay, never both.
            EnergyMineButton.SetActive(true);
            CantEnergyMineOverlay.SetActive(false);
        }else{
            EnergyMineButton.SetActive(false);
            CantEnergyMineOverlay.SetActive(true);
        }

        //METAL (2/2)
        if(CanBuildMetal == true){
            MetalMineButton.SetActive(true);
            CantMetalMineOverlay.SetActive(false);
        }else{
            MetalMineButton.SetActive(false);
            CantMetalMineOverlay.SetActive(true);
        }

        //ICE (2/2)
        if(CanBuildIce == true){
            IceMineButton.SetActive(true);
            CantIceMineOverlay.SetActive(false);
        }else{
            IceMineButton.SetActive(false);
            CantIceMineOverlay.SetActive(true);
        }

        ConsumableItemsUpdate();

        SetLevelHealthbarLimits();

        // isgravity is an inspector flag. When it is false, the player is neither turned toward
        // the planet nor pulled by it.
        if (isgravity)
            Gravity();


        SpaceshipObject.SetActive(MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip);
        // Raw axis values in the range -1 to 1.
        float translation = Input.GetAxis("Horizontal");
        float translationY = Input.GetAxis("Vertical");



        // Footsteps play only on the ground, and only with horizontal input past a 0.1 dead zone.
        if(Mathf.Abs(translation) > 0.1f && hasjumped == false)
        {
            //WALKING
            FloorSoundManager.GetComponent<FloorSoundManager>().PlayCurrentSelectorSound();
        }else{
            FloorSoundManager.GetComponent<FloorSoundManager>().StopAllSelectorSounds();
        }

        // Multiplying by deltaTime times 60 gives one unit per frame at 60 fps and keeps speed
        // independent of frame rate. With timeScale 0, the result is 0.
        translation *= Time.deltaTime * 60f;
        translationY *= Time.deltaTime * 60f;

        // Wind pushes along local x at 50 units per second times IsHighWindInt, even inside the
        // ship. Its sign flips when the z rotation is exactly 180, as it does for walking below.
        if(MainSceneObject.GetComponent<MainSceneManager>().IsHighWindInt != 0){
            if(gameObject.transform.rotation.eulerAngles.z == 180){
                gameObject.GetComponent<Transform>().Translate(new Vector3(-50f * Time.deltaTime * MainSceneObject.GetComponent<MainSceneManager>().IsHighWindInt,0,0), Space.Self);
            }else{
                gameObject.GetComponent<Transform>().Translate(new Vector3(50f * Time.deltaTime * MainSceneObject.GetComponent<MainSceneManager>().IsHighWindInt,0,0), Space.Self);
            }
        }

        // A full ice buildup cuts both axes to a tenth.
        if(IceBuildupBar.GetComponent<HealthbarScript>().BuildupComplete == true){
            translation *= 0.1f;
            translationY *= 0.1f;
        }

        // Translate in Space.Self follows the gravity-aligned rotation, so walking runs along the
        // planet surface.
        if (!MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
        {
            if(gameObject.transform.rotation.eulerAngles.z == 180){
                gameObject.GetComponent<Transform>().Translate(new Vector3(-translation * speed, 0, 0), Space.Self);
            }else{
                gameObject.GetComponent<Transform>().Translate(new Vector3(translation*speed, 0, 0), Space.Self);
            }
        } else if (MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
        {
            //SHIP MOVEMENT
            Vector3 playerpos = gameObject.transform.position;
            // Distance from the world origin decides what the ship does. Between 1700 and 4000 it
            // flies; at 4000 or more it requests the map scene change; at 1700 or less the player
            // leaves the ship.
            if (playerpos.magnitude > 1700)
            {
                if (playerpos.magnitude < 4000)
                {
                    gameObject.GetComponent<Transform>().Translate(new Vector3(translation * speed * 20, translationY * speed * 10, 0), Space.Self);
                }
                else//LEAVE TO PLANETS
                {
                    GameObject.FindGameObjectWithTag("GlobalManager").GetComponent<GlobalManager>().ChangeMapScene();

                    gameObject.GetComponent<Transform>().Translate(gameObject.transform.up * -100, Space.World);
                }
            }
            else//LEAVE THE SHIP
            {
                MainSceneObject.GetComponent<MainSceneManager>().SetIsInSpaceship(false);
                gameObject.GetComponent<Transform>().Translate(gameObject.transform.up * 100, Space.World);
            }
        }

        //OXYGEN
        if (BoxOxygen.GetComponent<InventorySlotScript>().Item != null)
        {
            // Seconds left are the remaining oxygen divided by the depletion rate. For example,
            // 150 oxygen at rate 1 gives 150 s, shown as 2 min and 30 s; the seconds part keeps
            // its fraction.
            float OxygenSecondsLeft = BoxOxygen.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Oxygen / MainSceneObject.GetComponent<MainSceneManager>().OxygenDepletionRate;
            float oxygenmin = (int)(OxygenSecondsLeft / 60);
            float oxygensec = (OxygenSecondsLeft % 60);
            if (!MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
                oxygentext = "Oxygen Mins: " + oxygenmin + " Seconds: " + oxygensec + "\n" + BoxOxygen.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Oxygen + " / " + BoxOxygen.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().StartOxygen;
            UIOxygenText.GetComponent<Text>().text = oxygentext;
        }
        else
        {
            UIOxygenText.GetComponent<Text>().text = "No Oxygen Tank";
        }

        if(FireBuildupBar.GetComponent<HealthbarScript>().BuildupComplete == true){
            FireObject.SetActive(true);
        }else{
            FireObject.SetActive(false);
        }

        if(PoisonBuildupBar.GetComponent<HealthbarScript>().BuildupComplete == true){
            PoisonObject.SetActive(true);
        }else{
            PoisonObject.SetActive(false);
        }

        if(IceBuildupBar.GetComponent<HealthbarScript>().BuildupComplete == true){
            IceObject.SetActive(true);
        }else{
            IceObject.SetActive(false);
        }

        // The sign of the frame-scaled input sets the facing. Zero input stops the walk animation
        // but keeps the last facing.
        if(translation>0){
            WalkStickMan.GetComponent<SpriteAnimator>().IsPlay = true;
            IsFaceRight = true;
        }else if(translation<0){
            WalkStickMan.GetComponent<SpriteAnimator>().IsPlay = true;
            IsFaceRight = false;
        }else{
            WalkStickMan.GetComponent<SpriteAnimator>().IsPlay = false;
        }

        // Facing left mirrors the whole player with a negative x scale and moves ArmourStuff to
        // the opposite offset.
        if(IsFaceRight == true){
            ArmourStuff.transform.localPosition = new Vector3 (-7.8f, 3, 0);
            gameObject.transform.localScale = new Vector3(17,17,4);
        }else{
            ArmourStuff.transform.localPosition = new Vector3 (7.8f, 3, 0);
            gameObject.transform.localScale = new Vector3(-17,17,4);
        }

        //LEVELLING SYSTEM

        PlayerLevel = (int)Mathf.Floor(PlayerXP / XPToLevelUp);
        // Level is floor(PlayerXP / 1000), and the XP bar shows progress within the current level.
        // For example, 2500 XP gives level 2, a bar at 500 of 1000, and 500 shown as remaining.
        XPHealthBar.GetComponent<HealthbarScript>().MaxHealth = XPToLevelUp;
        XPHealthBar.GetComponent<HealthbarScript>().Health = PlayerXP - (XPToLevelUp * PlayerLevel);

        // Negative XP is clamped only after this frame's level has already been computed.
        if(PlayerXP <= 0){
            PlayerXP = 0;
        }

        PlayerLevelText.GetComponent<Text>().text = "Level " + PlayerLevel + " | XP Until Next Level Up: " + (XPToLevelUp - (PlayerXP - (XPToLevelUp * PlayerLevel)));

        // DieReset refills health, so this fires once for each time health reaches 0.
        if(Healthbar.GetComponent<HealthbarScript>().Health <= 0)
        {
            DieReset();
        }

        // Counts down the timer set by DisplayInventoryStat and hides the popup when it runs out.
        statdisplaytimeout -= Time.deltaTime;
        if (statdisplaytimeout <= 0)
        {
            InventoryStatDisplay.SetActive(false);
        }
        
        // Space gives one upward impulse while grounded; a full ice buildup lowers it from 4000 to
        // 2500. hasjumped then stays true until OnCollisionEnter2D.
        if (Input.GetKeyDown(KeyCode.Space) && hasjumped == false)
        {
            //GROUND DASH 
            if(IceBuildupBar.GetComponent<HealthbarScript>().BuildupComplete == false){
                gameObject.GetComponent<Rigidbody2D>().AddForce(gameObject.transform.up * 4000);
            }else{
                gameObject.GetComponent<Rigidbody2D>().AddForce(gameObject.transform.up * 2500);
            }
            hasjumped = true;
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            isopeninventory = !isopeninventory;
        }

        // The pause menu always freezes time. Otherwise time freezes while the inventory or build
        // menu is open, which also stops movement, gravity and the popup timer, since they scale
        // by Time.deltaTime.
        if(GlobalManager.GetComponent<GlobalManager>().IsPauseMenu == true){
            Time.timeScale = 0;
        }else{
            if (isopeninventory == true || ShowBuildUI)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

        if (isopeninventory == true)
        {
            // The inventory is moved off screen instead of being deactivated, so its objects stay
            // active while hidden.
            InventoryStuff.transform.position = new Vector3(1337, 540, 0);
        }
        else
        {
            InventoryStuff.transform.position = new Vector3(10000, 0, 0);
        }

        // The stat popup and the held item follow the mouse in screen space, at 250 and 150 pixels
        // above it.
        InventoryStatDisplay.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 250, Input.mousePosition.z);

        if(InventoryHoverItem != null && IsInventoryHoverItem == true){
            InventoryHoverItem.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 150, Input.mousePosition.z);
        }

        float inputscroll = Input.GetAxis("Mouse ScrollWheel");
        // Scrolling changes the selection only in build mode. The wrap below keeps it within
        // MachineTemplates, so scrolling down from 0 goes to the last index.
        if (IsBuildMode && inputscroll > 0)
        {
            CurrentlySelectedMachine += 1;
        }
        else if (IsBuildMode && inputscroll < 0)
        {
            CurrentlySelectedMachine -= 1;
        }

        if (CurrentlySelectedMachine < 0)
        {
            CurrentlySelectedMachine = MachineTemplates.Length-1;
        }
        if (CurrentlySelectedMachine > MachineTemplates.Length - 1)
        {
            CurrentlySelectedMachine = 0;
        }

        // Every preview is parked far above the scene each frame; only the selected one is brought
        // back to the cursor below.
        for (int m = 0; m < MachineTemplatesMouseVisual.Length; m++)
        {
            MachineTemplatesMouseVisual[m].transform.position = new Vector3(0, 1000000, 0);
        }

        // Placement uses the main camera's world point under the mouse, with z forced to 0.
        Vector3 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 BuildPos = new Vector3(MousePos.x, MousePos.y, 0);

        //Actually Building
        if (IsBuildMode == true)
        {
            for (int j = 0; j < MachineTemplatesMouseVisual.Length; j++)
            {
                if (CurrentlySelectedMachine == j)
                    MachineTemplatesMouseVisual[j].transform.position = BuildPos;
            }
            if (Input.GetMouseButtonDown(0))
            {
                // The new machine is parented under the object tagged AutomationModulesParent and
                // given the current planet ID.
                GameObject NewMachine = Instantiate(MachineTemplates[CurrentlySelectedMachine], BuildPos, Quaternion.identity, GameObject.FindGameObjectWithTag("AutomationModulesParent").transform);
                NewMachine.GetComponent<AutomationModuleScript>().ThisPlanetID = MainSceneObject.GetComponent<MainSceneManager>().CurrentPlanetID;
            }
        }

        // A right click drops any held item and, with a shield equipped, also raises the shield.
        // Releasing the button lowers it.
        if (Input.GetMouseButtonDown(1))
        {
            if(InventoryHoverItem != null)
                DropInventoryHoverItem();
            
            if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
                //RaiseShield
                IsShielding = true;
            }
        }

        if (Input.GetMouseButtonUp(1))
        {
            IsShielding = false;
        }

        if (ShowPressEText)
            PressEUIObject.SetActive(true);
        else
            PressEUIObject.SetActive(false);

        // The weapon keys work only outside the ship.
        if (!MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                CurrentWeaponSlot = 0;
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                CurrentWeaponSlot = 1;
            }
        }

        // Wraps values set elsewhere back into the 0 to 1 range.
        if(CurrentWeaponSlot > 1)
        {
            CurrentWeaponSlot = 0;
        }

        if (CurrentWeaponSlot < 0)
        {
            CurrentWeaponSlot = 1;
        }

        // Each equipped piece is shown in its item's colour, and an empty slot hides its sprite.
        if(BoxHelmet.GetComponent<InventorySlotScript>().Item != null){
            PlayerHelmetDisplaySprite.GetComponent<SpriteRenderer>().color = BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;
            PlayerHelmetDisplaySprite.SetActive(true);
        }else{
            PlayerHelmetDisplaySprite.SetActive(false);
        }

        if(BoxShirt.GetComponent<InventorySlotScript>().Item != null){
            PlayerShirtDisplaySprite.GetComponent<SpriteRenderer>().color = BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;
            PlayerShirtDisplaySprite.SetActive(true);
        }else{
            PlayerShirtDisplaySprite.SetActive(false);
        }

        if(BoxLegs.GetComponent<InventorySlotScript>().Item != null){
            PlayerLegsDisplaySprite.GetComponent<SpriteRenderer>().color = BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;
            PlayerLegsDisplaySprite.SetActive(true);
        }else{
            PlayerLegsDisplaySprite.SetActive(false);
        }

        if(BoxBoots.GetComponent<InventorySlotScript>().Item != null){
            PlayerBootsDisplaySprite.GetComponent<SpriteRenderer>().color = BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;
            PlayerBootsDisplaySprite.SetActive(true);
        }else{
            PlayerBootsDisplaySprite.SetActive(false);
        }

        if(BoxOxygen.GetComponent<InventorySlotScript>().Item != null){
            PlayerOxygenDisplaySprite.GetComponent<SpriteRenderer>().color = BoxOxygen.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;
            PlayerOxygenDisplaySprite.SetActive(true);
        }else{
            PlayerOxygenDisplaySprite.SetActive(false);
        }

        // The shield sprite grows from scale 4 to 6 while shielding. Unequipping the shield also
        // clears IsShielding.
        if(BoxShield.GetComponent<InventorySlotScript>().Item != null){
            PlayerShieldDisplaySprite.SetActive(true);
            PlayerShieldDisplaySprite.GetComponent<SpriteRenderer>().color = BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;
            if(IsShielding){
                PlayerShieldDisplaySprite.transform.localScale = new Vector3(6,6,0);
            }else{
                PlayerShieldDisplaySprite.transform.localScale = new Vector3(4,4,0);
            }
        }else{
            IsShielding = false;
            PlayerShieldDisplaySprite.SetActive(false);
        }

        // Recomputed last so the totals match any slot change made earlier in this frame.
        CalculateDefencePoints();
        // Becomes true at the end of the first complete Update.
        IsPlayerSetup = true;

    }

    /// <summary>
    /// Any new contact, whether floor, wall or object, counts as landing and re-enables the jump.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        hasjumped = false;
    }
}
