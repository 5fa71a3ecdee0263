/*
 * Drives one bar on a 2D character whose fill is Health/MaxHealth; the same component acts as a
 * hit-point bar, a status buildup bar or an oxygen bar depending on its flags. The Damage
 * overloads scale incoming damage by the target's armour, then feed elemental amounts into the
 * target's four buildup bars, which are themselves instances of this component. Each frame, Update
 * drains buildup bars and sets BuildupComplete once a bar fills. A full bar turns into periodic
 * hits on the owner's main health bar or into a lightning strike. The oxygen bar drains while the
 * player is away from the ship, refills from an equipped oxygen item and, once empty, reuses the
 * same periodic-hit path; every Update ends by clamping Health to 0..MaxHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarScript : MonoBehaviour
{

    /// <summary>
    /// Visual fill: its local X scale is set to Health/MaxHealth every frame.
    /// </summary>
    public GameObject Healthbar;
    public float MaxHealth;
    public float Health;
    /// <summary>
    /// Gates the overloads that take no Enemy parameter; they read armour and buildup bars from the
    /// player and only log a message when this is false.
    /// </summary>
    public bool IsPlayerRelated;
    /// <summary>
    /// When a buildup bar completes, chooses whether periodic hits and the lightning strike go to
    /// the player or to the Enemy field.
    /// </summary>
    public bool IsDamagePlayer;
    public GameObject HealthbarText;
    GameObject player;
    /// <summary>
    /// Owner used by buildup effects when IsDamagePlayer is false; the Damage overloads with an
    /// Enemy parameter shadow this field and do not use it.
    /// </summary>
    public GameObject Enemy;
    /// <summary>
    /// Looked up lazily in Update and read for ItemDamageMultiplier when the player is damaged.
    /// </summary>
    GameObject GlobalManager;
    public GameObject HealthbarCanvas;

    /// <summary>
    /// Drain per second for buildup bars, recomputed every Update from BuildupBarType and
    /// MaxHealth.
    /// </summary>
    float BarReduceRate = 0.1f;

    [Header("Is Buildup Bar Variables")]
    [SerializeField] bool isabuildupbar;
    /// <summary>
    /// True once a buildup bar reaches MaxHealth and false again only when it drains to 0; while
    /// true, the resistance-based buildup overloads add nothing and the status icon is shown.
    /// </summary>
    public bool BuildupComplete;

    /// <summary>
    /// Snapshot of DamageFrequency taken in Start, so the countdown in DamageBuildupPoison can be
    /// reset after each tick.
    /// </summary>
    public float OriginalDamageFreq;
    /// <summary>
    /// Countdown in seconds between periodic hits; it only counts down while BuildupComplete or
    /// OxygenDepleted is true.
    /// </summary>
    public float DamageFrequency = 1f;
    public float DamagePerFrequency = 5f;
    /// <summary>
    /// Values 0 to 3 pick the effect in Update and match the DamageType passed for the poison, ice,
    /// fire and lightning bars; -1 fixes the drain at 20 per second instead of MaxHealth/25.
    /// </summary>
    public int BuildupBarType;

    public GameObject StatusEffectIcon;

    [Header("Is Oxygen Bar Variables")]
    [SerializeField] bool IsOxygenBar;
    /// <summary>
    /// Set by the oxygen logic in Update; while true, DamageBuildupPoison ticks and always targets
    /// the player.
    /// </summary>
    public bool OxygenDepleted;
    public GameObject SpaceshipTriggerObject;
    GameObject MainSceneObject;

    // Start is called before the first frame update
    void Start()
    {
        MainSceneObject = GameObject.FindGameObjectWithTag("MainSceneManager");
        player = GameObject.FindGameObjectWithTag("2dplayer");
        // Must follow any inspector value of DamageFrequency, because later resets restore this
        // snapshot.
        OriginalDamageFreq = DamageFrequency;
    }

    /// <summary>
    /// Applies the damage unreduced to the durability bar of each item equipped in the shield,
    /// helmet, shirt, legs and boots slots, skipping empty slots; each durability bar is another
    /// HealthbarScript.
    /// </summary>
    void DamageArmourItems(float damage)
    {
        Debug.Log("Trying to Damage Armour Items: " + damage);

        if (player.GetComponent<PlayerControl2d>().BoxShield.GetComponent<InventorySlotScript>().Item)
        {
            player.GetComponent<PlayerControl2d>().BoxShield.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(damage);
        }
        if (player.GetComponent<PlayerControl2d>().BoxHelmet.GetComponent<InventorySlotScript>().Item)
        {
            player.GetComponent<PlayerControl2d>().BoxHelmet.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(damage);
        }
        if (player.GetComponent<PlayerControl2d>().BoxShirt.GetComponent<InventorySlotScript>().Item)
        {
            player.GetComponent<PlayerControl2d>().BoxShirt.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(damage);
        }
        if (player.GetComponent<PlayerControl2d>().BoxLegs.GetComponent<InventorySlotScript>().Item)
        {
            player.GetComponent<PlayerControl2d>().BoxLegs.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(damage);
        }
        if (player.GetComponent<PlayerControl2d>().BoxBoots.GetComponent<InventorySlotScript>().Item)
        {
            player.GetComponent<PlayerControl2d>().BoxBoots.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(damage);
        }
    }

    /// <summary>
    /// Normal damage is scaled by (ArmourLimit - TotalDefencePoints) / ArmourLimit, floored at 0;
    /// for example ArmourLimit 100 and defence 25 give 0.75, so 20 damage removes 15. Defence above
    /// the limit yields 0, so a hit never heals.
    /// </summary>
    public void Damage(GameObject Enemy, GameObject AttackingItem)
    {
        Enemy.GetComponent<Enemy2dScript>().PlayHitSound();

        float NormalDamage = AttackingItem.GetComponent<InventoryItemScript>().Damage;
        float PoisonDamage = AttackingItem.GetComponent<InventoryItemScript>().DamagePoison;
        float IceDamage = AttackingItem.GetComponent<InventoryItemScript>().DamageIce;
        float FireDamage = AttackingItem.GetComponent<InventoryItemScript>().DamageFire;
        float LightningDamage = AttackingItem.GetComponent<InventoryItemScript>().DamageLightning;

        float DefencePoints = ((Enemy.GetComponent<Enemy2dScript>().ArmourLimit - Enemy.GetComponent<Enemy2dScript>().TotalDefencePoints) / Enemy.GetComponent<Enemy2dScript>().ArmourLimit);
        if (DefencePoints < 0)
        {
            DefencePoints = 0;
        }

        Health -= NormalDamage * DefencePoints;
        // Elemental values are negated because the buildup overload does Health -= damage *
        // factor, so a negative amount raises the buildup. For example poison 10 with ArmourLimit
        // 100 and TotalDefencePoison 40 adds 6.
        Enemy.GetComponent<Enemy2dScript>().PoisonBuildupBar.GetComponent<HealthbarScript>().Damage(-PoisonDamage, Enemy, 0);
        Enemy.GetComponent<Enemy2dScript>().IceBuildupBar.GetComponent<HealthbarScript>().Damage(-IceDamage, Enemy, 1);
        Enemy.GetComponent<Enemy2dScript>().FireBuildupBar.GetComponent<HealthbarScript>().Damage(-FireDamage, Enemy, 2);
        Enemy.GetComponent<Enemy2dScript>().LightningBuildupBar.GetComponent<HealthbarScript>().Damage(-LightningDamage, Enemy, 3);
    }

    /// <summary>
    /// Same calculation as the item overload, but it takes the five damage values directly instead
    /// of reading them from an attacking item.
    /// </summary>
    public void Damage(float damage, float poison, float ice, float fire, float lightning, GameObject Enemy)
    {
        Enemy.GetComponent<Enemy2dScript>().PlayHitSound();

        float DefencePoints = ((Enemy.GetComponent<Enemy2dScript>().ArmourLimit - Enemy.GetComponent<Enemy2dScript>().TotalDefencePoints) / Enemy.GetComponent<Enemy2dScript>().ArmourLimit);
        if (DefencePoints < 0)
        {
            DefencePoints = 0;
        }

        Health -= damage * DefencePoints;
        Enemy.GetComponent<Enemy2dScript>().PoisonBuildupBar.GetComponent<HealthbarScript>().Damage(-poison, Enemy, 0);
        Enemy.GetComponent<Enemy2dScript>().IceBuildupBar.GetComponent<HealthbarScript>().Damage(-ice, Enemy, 1);
        Enemy.GetComponent<Enemy2dScript>().FireBuildupBar.GetComponent<HealthbarScript>().Damage(-fire, Enemy, 2);
        Enemy.GetComponent<Enemy2dScript>().LightningBuildupBar.GetComponent<HealthbarScript>().Damage(-lightning, Enemy, 3);
    }


    /// <summary>
    /// Player counterpart: armour items lose the raw damage times ItemDamageMultiplier rather than
    /// the reduced amount, and buildups go through the two-argument overload, which plays no hit
    /// sound.
    /// </summary>
    public void Damage(float damage, float poison, float ice, float fire, float lightning)
    {
        if (IsPlayerRelated)
        {
            player.GetComponent<PlayerControl2d>().PlayHitSound();

            float DefencePoints = ((player.GetComponent<PlayerControl2d>().ArmourLimit - player.GetComponent<PlayerControl2d>().TotalDefencePoints) / player.GetComponent<PlayerControl2d>().ArmourLimit);
            if (DefencePoints < 0)
            {
                DefencePoints = 0;
            }

            Health -= damage * DefencePoints;
            DamageArmourItems(damage * GlobalManager.GetComponent<GlobalManager>().ItemDamageMultiplier);
            player.GetComponent<PlayerControl2d>().PoisonBuildupBar.GetComponent<HealthbarScript>().Damage(-poison, 0);
            player.GetComponent<PlayerControl2d>().IceBuildupBar.GetComponent<HealthbarScript>().Damage(-ice, 1);
            player.GetComponent<PlayerControl2d>().FireBuildupBar.GetComponent<HealthbarScript>().Damage(-fire, 2);
            player.GetComponent<PlayerControl2d>().LightningBuildupBar.GetComponent<HealthbarScript>().Damage(-lightning, 3);
        }
        else
        {
            Debug.Log("Healthbar Script Wrong damage function for enemy");
        }
    }

    /// <summary>
    /// DamageType -1 subtracts general defence and 0 to 3 subtract the matching elemental defence;
    /// any other value subtracts nothing, giving a factor of 1. The hit sound plays even when the
    /// bar is complete and nothing changes.
    /// </summary>
    public void Damage(float damage, GameObject Enemy, int DamageType)
    {
        Enemy.GetComponent<Enemy2dScript>().PlayHitSound();

        float DefencePoints = Enemy.GetComponent<Enemy2dScript>().ArmourLimit;
        if (DamageType == -1)
        {
            DefencePoints -= Enemy.GetComponent<Enemy2dScript>().TotalDefencePoints;
        }
        if (DamageType == 0)
        {
            DefencePoints -= Enemy.GetComponent<Enemy2dScript>().TotalDefencePoison;
        }
        if (DamageType == 1)
        {
            DefencePoints -= Enemy.GetComponent<Enemy2dScript>().TotalDefenceIce;
        }
        if (DamageType == 2)
        {
            DefencePoints -= Enemy.GetComponent<Enemy2dScript>().TotalDefenceFire;
        }
        if (DamageType == 3)
        {
            DefencePoints -= Enemy.GetComponent<Enemy2dScript>().TotalDefenceLightning;
        }

        float finaldefencepoints = DefencePoints / Enemy.GetComponent<Enemy2dScript>().ArmourLimit;
        if (finaldefencepoints < 0)
        {
            finaldefencepoints = 0;
        }
        // A completed bar ignores further buildup; it keeps draining in Update and accepts buildup
        // again only after it reaches 0.
        if (BuildupComplete == false)
        {
            Health -= damage * finaldefencepoints;
        }
    }

    /// <summary>
    /// The whole calculation is skipped while BuildupComplete is set; the reduction mirrors the
    /// enemy overload but reads the player's defences.
    /// </summary>
    public void Damage(float damage, int DamageType)
    {
        if (BuildupComplete == false)
        {
            if (IsPlayerRelated)
            {
                float DefencePoints = player.GetComponent<PlayerControl2d>().ArmourLimit;
                if (DamageType == -1)
                {
                    DefencePoints -= player.GetComponent<PlayerControl2d>().TotalDefencePoints;
                }
                if (DamageType == 0)
                {
                    DefencePoints -= player.GetComponent<PlayerControl2d>().TotalDefencePoison;
                }
                if (DamageType == 1)
                {
                    DefencePoints -= player.GetComponent<PlayerControl2d>().TotalDefenceIce;
                }
                if (DamageType == 2)
                {
                    DefencePoints -= player.GetComponent<PlayerControl2d>().TotalDefenceFire;
                }
                if (DamageType == 3)
                {
                    DefencePoints -= player.GetComponent<PlayerControl2d>().TotalDefenceLightning;
                }

                float finaldefencepoints = DefencePoints / player.GetComponent<PlayerControl2d>().ArmourLimit;
                if (finaldefencepoints < 0)
                {
                    finaldefencepoints = 0;
                }
                Health -= damage * finaldefencepoints;
            }
            else
            {
                Debug.Log("Healthbar Script Wrong damage function for enemy");
            }
        }
    }

    /// <summary>
    /// Plain subtraction with no armour scaling; a negative amount raises Health.
    /// </summary>
    public void DamageNoResistance(float damage)
    {
        Health -= damage;
    }

    /// <summary>
    /// Buildup amounts are added straight to the player's bars with their sign as given, unlike
    /// Damage, which expects negated values; they bypass elemental defence and the BuildupComplete
    /// check.
    /// </summary>
    public void DamageNoResistance(float damage, float poison, float ice, float fire, float lightning)
    {
        if (IsPlayerRelated)
        {
            Health -= damage;
            player.GetComponent<PlayerControl2d>().PoisonBuildupBar.GetComponent<HealthbarScript>().Health += poison;
            player.GetComponent<PlayerControl2d>().IceBuildupBar.GetComponent<HealthbarScript>().Health += ice;
            player.GetComponent<PlayerControl2d>().FireBuildupBar.GetComponent<HealthbarScript>().Health += fire;
            player.GetComponent<PlayerControl2d>().LightningBuildupBar.GetComponent<HealthbarScript>().Health += lightning;
        }
        else
        {
            Debug.Log("Healthbar Script Wrong damage function for enemy");
        }
    }

    /// <summary>
    /// Enemy counterpart; it plays the hit sound and has no IsPlayerRelated check.
    /// </summary>
    public void DamageNoResistance(float damage, float poison, float ice, float fire, float lightning, GameObject Enemy)
    {
        Enemy.GetComponent<Enemy2dScript>().PlayHitSound();
        Health -= damage;
        Enemy.GetComponent<Enemy2dScript>().PoisonBuildupBar.GetComponent<HealthbarScript>().Health += poison;
        Enemy.GetComponent<Enemy2dScript>().IceBuildupBar.GetComponent<HealthbarScript>().Health += ice;
        Enemy.GetComponent<Enemy2dScript>().FireBuildupBar.GetComponent<HealthbarScript>().Health += fire;
        Enemy.GetComponent<Enemy2dScript>().LightningBuildupBar.GetComponent<HealthbarScript>().Health += lightning;
    }

    /// <summary>
    /// Shared periodic hit for poison, fire and empty oxygen: each time the countdown reaches 0 it
    /// resets and removes 5% of the target's MaxHealth with no resistance, so MaxHealth 200 with a
    /// 1-second frequency loses 10 per second.
    /// </summary>
    void DamageBuildupPoison()
    {
        if (BuildupComplete || OxygenDepleted)
        {
            DamageFrequency -= Time.deltaTime;
            if (DamageFrequency <= 0)
            {
                DamageFrequency = OriginalDamageFreq;
                if (IsDamagePlayer || OxygenDepleted)
                {
                    player.GetComponent<PlayerControl2d>().Healthbar.GetComponent<HealthbarScript>().DamageNoResistance((player.GetComponent<PlayerControl2d>().Healthbar.GetComponent<HealthbarScript>().MaxHealth / 100) * 5f, 0, 0, 0, 0);
                }
                else
                {
                    // When the bar is not aimed at the player and Enemy is unset, the tick passes
                    // without a hit.
                    if (Enemy != null)
                    {
                        Enemy.GetComponent<Enemy2dScript>().Healthbar.GetComponent<HealthbarScript>().DamageNoResistance((Enemy.GetComponent<Enemy2dScript>().Healthbar.GetComponent<HealthbarScript>().MaxHealth / 100) * 5f, 0, 0, 0, 0, Enemy);
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Searched every frame until found.
        if (GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }

        // Runs for every bar type, so StatusEffectIcon must be assigned even on plain health and
        // oxygen bars.
        StatusEffectIcon.SetActive(BuildupComplete);

        // MaxHealth/25 empties a full bar in 25 seconds; for example, MaxHealth 100 drains at 4
        // per second.
        if (BuildupBarType != -1)
            BarReduceRate = MaxHealth / 25;
        else
            BarReduceRate = 20;

        // Uses Health before this frame's drain and clamp.
        Healthbar.transform.localScale = new Vector3(Health / MaxHealth, 1, 1);

        if (isabuildupbar)
        {
            Health -= BarReduceRate * Time.deltaTime;
            if (Health <= 0)
            {
                // At 0 the effect ends and the canvas hides; any remaining buildup keeps the
                // canvas visible.
                BuildupComplete = false;
                HealthbarCanvas.SetActive(false);
            }
            else
            {
                HealthbarCanvas.SetActive(true);
            }
            if (Health >= MaxHealth)
            {
                BuildupComplete = true;
            }

            // Poison and fire share the periodic hit; type 1 has no per-frame effect here.
            if (BuildupBarType == 0)
            {
                DamageBuildupPoison();
            }
            if (BuildupBarType == 2)
            {
                //fire
                DamageBuildupPoison();
            }
            // Strikes once per fill, passing half and a third of the target's main MaxHealth.
            // Setting Health to 0 makes next frame's drain go negative, which clears
            // BuildupComplete before this check runs again.
            if (BuildupBarType == 3)
            {
                if (BuildupComplete == true)
                {
                    //lightning
                    if (IsDamagePlayer)
                    {
                        player.GetComponent<PlayerControl2d>().LightningStrike(player.GetComponent<PlayerControl2d>().Healthbar.GetComponent<HealthbarScript>().MaxHealth / 2, player.GetComponent<PlayerControl2d>().Healthbar.GetComponent<HealthbarScript>().MaxHealth / 3);
                    }
                    else
                    {
                        Enemy.GetComponent<Enemy2dScript>().LightningStrike(Enemy.GetComponent<Enemy2dScript>().Healthbar.GetComponent<HealthbarScript>().MaxHealth / 2, Enemy.GetComponent<Enemy2dScript>().Healthbar.GetComponent<HealthbarScript>().MaxHealth / 3);
                    }
                    Health = 0;
                }
            }
        }

        if (IsOxygenBar)
        {
            // Inside both the ship region and the ship, oxygen neither drains nor refills, and the
            // text is left unchanged.
            if (SpaceshipTriggerObject.GetComponent<SpaceshipTriggerScript>().PlayerInShipRegion && MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
            {

            }
            else
            {

                // Seconds left at the current rate; Health 150 at rate 1 gives 150, shown as 2
                // minutes (truncated by the int cast) and 30 seconds, with seconds keeping their
                // fraction.
                float Duration = (Health / MainSceneObject.GetComponent<MainSceneManager>().OxygenDepletionRate);

                float mins = (int)(Duration / 60);
                float seconds = Duration % 60;

                string text = "Oxygen Mins: " + mins + " Seconds: " + seconds;
                HealthbarText.GetComponent<Text>().text = text;

                Health -= MainSceneObject.GetComponent<MainSceneManager>().OxygenDepletionRate * Time.deltaTime;
                // Refill tops the bar to MaxHealth only if the item holds more than the missing
                // amount; for example Health 99.5 of 100 with 50 stored leaves 49.5 in the item.
                // This happens every frame, so the bar stays full until the item runs low.
                if (player.GetComponent<PlayerControl2d>().BoxOxygen.GetComponent<InventorySlotScript>().Item != null)
                {
                    float remainder = MaxHealth - Health;
                    if (player.GetComponent<PlayerControl2d>().BoxOxygen.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Oxygen > remainder)
                    {
                        player.GetComponent<PlayerControl2d>().BoxOxygen.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().Oxygen -= remainder;
                        Health = MaxHealth;
                        HealthbarCanvas.SetActive(false);
                    }
                    else
                    {
                        HealthbarCanvas.SetActive(true);
                    }
                }
                else
                {
                    // Reached when the player is inside the ship but outside the trigger region,
                    // or outside the ship altogether.
                    if (MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip)
                    {
                        HealthbarCanvas.SetActive(false);
                    }
                    else
                    {
                        HealthbarCanvas.SetActive(true);
                    }
                }

                // Recomputed every frame from Health, so refilling above 0 stops the periodic
                // hits.
                if (Health <= 0)
                {
                    OxygenDepleted = true;
                }
                else
                {
                    OxygenDepleted = false;
                }
                if (OxygenDepleted == true)
                {
                    DamageBuildupPoison();
                }
            }
        }

        // Final clamp, so values pushed out of range by Damage calls during the frame are
        // corrected here.
        if (Health >= MaxHealth)
        {
            Health = MaxHealth;
        }
        if (Health <= 0)
        {
            Health = 0;
        }
    }
}
