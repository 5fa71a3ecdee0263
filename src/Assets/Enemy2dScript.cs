/*
 * Drives one enemy in a 2D planet scene, with the integer EnemyType choosing its movement, gravity
 * handling, death effects and collision responses. Start caches scene objects by tag and the
 * Rigidbody2D mass; each Update then looks up the sound and global managers, applies wind and ice,
 * assigns a level once the player is set up, steers the enemy, aligns it to MainSceneManager's
 * gravity vector and calls EnemyDie when the Healthbar's health is zero or below. SetLevel feeds
 * EnemyLevelSetup, which scales damage, health, buildup bars, gold and XP against the player's
 * level. Sword and bullet hits lower the Healthbar and wear the player's weapon durability, and
 * touching the player calls DoDamagePlayer.
 */
using UnityEngine;

using UnityEngine.UI;


public class Enemy2dScript : MonoBehaviour
{
    public GameObject player;
    public GameObject playerweapon;



    /// <summary>
    /// Force per second used by the type 0 chase and wander and the type 3 roll, always multiplied
    /// by Time.deltaTime; a frozen type 0 uses a tenth of it.
    /// </summary>
    public float speed = 100;


    /// <summary>
    /// Lets type 0 jump only once per landing: Update sets it after a jump, and any collision with
    /// something not tagged "2dbullet" clears it.
    /// </summary>
    public bool hasjumped;


    public GameObject ExplosionObject;

    /// <summary>
    /// SceneObject2d and MainSceneManager are found by tag in Start; GlobalManager is found lazily
    /// in Update, so it can be null for the first frames.
    /// </summary>
    private GameObject SceneObject2d;
    private GameObject MainSceneManager;
    private GameObject GlobalManager;
    /// <summary>
    /// Its HealthbarScript holds the enemy's health; Update calls EnemyDie once Health is zero or
    /// below, and LightningStrike and the hit handlers write to it.
    /// </summary>
    public GameObject Healthbar;

    /// <summary>
    /// Elemental buildup bars; when a bar reports BuildupComplete, Update shows the matching effect
    /// object, and a full ice bar doubles the mass and slows the type 0 chase.
    /// </summary>
    public GameObject PoisonBuildupBar;
    public GameObject IceBuildupBar;
    public GameObject FireBuildupBar;
    public GameObject LightningBuildupBar;

    public GameObject LightningObject;

    public GameObject FireObject;
    public GameObject PoisonObject;
    public GameObject IceObject;

    /// <summary>
    /// Both rewards are overwritten by EnemyLevelSetup and passed to the player in EnemyDie.
    /// </summary>
    public float XPWorth = 100;

    public int GoldWorth = 10;

    /// <summary>
    /// Set to twice EnemyLevel by EnemyLevelSetup and handed to the player's Healthbar in
    /// DoDamagePlayer.
    /// </summary>
    public float Damage;
    public float DamagePoison;
    public float DamageIce;
    public float DamageFire;
    public float DamageLightning;

    public float TotalDefencePoints;
    public float TotalDefencePoison;
    public float TotalDefenceIce;
    public float TotalDefenceFire;
    public float TotalDefenceLightning;

    /// <summary>
    /// When false, Start hides all five bars and the hit handlers skip health damage, but a
    /// non-fist sword hit still wears the weapon's durability.
    /// </summary>
    public bool IsCapableOfTakingDamage = true;
    public bool IsCapableOfDamagingPlayer = true;
    public float ArmourLimit = 1000;

    /// <summary>
    /// Displacement checked against 400 units in Update; for snakes and type 2 it runs to an offset
    /// target instead of the player's position, so their range test uses that target.
    /// </summary>
    private Vector3 disptoplayer;





    /// <summary>
    /// Snake segments, used by types 1 and 8; SnakeHead carries the snakehead2d floor state and the
    /// Rigidbody2D that forces act on.
    /// </summary>
    [Header("Snake Enemy")]

    public GameObject SnakeHead;
    public GameObject SnakeBody1;
    public GameObject SnakeBody2;
    public GameObject SnakeBody3;

    /// <summary>
    /// Only for EnemyType 1 does Start apply enemycolour to all four snake segments.
    /// </summary>
    public bool issetcolour;
    public Color enemycolour;



    /// <summary>
    /// ProjectileInstantiateTime is a countdown in seconds shared by types 2 and 4; it starts at 5
    /// and is reset to 5 after each shot.
    /// </summary>
    [Header("Projectile / Skeleton mage")]
    public GameObject ProjectileTemplate;
    private float ProjectileInstantiateTime = 5;

    /// <summary>
    /// Lets type 4 teleport once per time the player is out of range; cleared whenever the player
    /// comes within 400 units.
    /// </summary>
    private bool HasTeleported;


    /// <summary>
    /// ParentGameobject is destroyed along with the boss when it dies; ExplosiveSpawnTimer starts
    /// at 0, so the first explosive spawns on the boss's first update.
    /// </summary>
    [Header("Enemy Boss")]
    public GameObject ParentGameobject;
    public GameObject BossNameTextObject;
    public string BossName;
    public GameObject ExplosiveObject;
    private float ExplosiveSpawnTimer;

    /// <summary>
    /// Stays 0 until SetLevel runs; Update shows it on EnemyLevelTextGameobject.
    /// </summary>
    public int EnemyLevel;
    public GameObject EnemyLevelTextGameobject;

    /// <summary>
    /// Selects the behaviour branch in Gravity, Update, EnemyDie and OnCollisionEnter2D; values 0
    /// to 8 have branches.
    /// </summary>
    [SerializeField]
    private int EnemyType;




    /// <summary>
    /// When set, ManualEnemyLevelValue is used once instead of a random level near the player's.
    /// </summary>
    [Header("Manual Enemy Level")]
    [SerializeField]
    private bool ManualEnemyLevelSet;
    [SerializeField]
    private int ManualEnemyLevelValue;

    /// <summary>
    /// Makes level assignment happen once, on the first Update after the player reports
    /// IsPlayerSetup.
    /// </summary>
    private bool onetimelevelset;

    /// <summary>
    /// isgravity makes Update call Gravity each frame; types 6 and 7 clear it when they land on a
    /// floor square.
    /// </summary>
    [Header("Other")]

    [SerializeField]
    private bool isgravity = true;
    /// <summary>
    /// Captured in Start so the ice effect can double the mass and later restore it.
    /// </summary>
    private float originalmass;

    /// <summary>
    /// Boss death clears IsBoss1 on this planet's script.
    /// </summary>
    public GameObject ThisPlanet;

    /// <summary>
    /// Found lazily in Update; EnemyDie picks a death sound from it by index.
    /// </summary>
    [Header("Sounds")]
    private GameObject SoundManager;
    /// <summary>
    /// Both sounds get their volume set to GlobalManager's SoundMasterVolume on each frame once
    /// that manager is found.
    /// </summary>
    [SerializeField]
    private GameObject AttackSound;
    [SerializeField]
    private GameObject HitSound;


    /// <summary>
    /// Picked at random from 0 to 4: 1 hovers above the player, 2 and 3 send one hand to the
    /// player, 4 drifts toward the player, and 0 only returns the hands to their markers.
    /// </summary>
    [Header("BossStuff")]
    [SerializeField]
    private int BossState;
    /// <summary>
    /// Each hand eases back to its marker unless the current state is sending that hand out.
    /// </summary>
    [SerializeField]
    private GameObject BossHand1;
    [SerializeField]
    private GameObject BossHand1Marker;

    [SerializeField]
    private GameObject BossHand2;
    [SerializeField]
    private GameObject BossHand2Marker;
    /// <summary>
    /// Seconds left in the current boss state; on reaching zero it is reset to a random 0.4 to 4
    /// seconds.
    /// </summary>
    [SerializeField]
    private float BossStateTimer = 1;


    void Start()
    {

        MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");

        SceneObject2d = GameObject.FindGameObjectWithTag("2dScene");
        player = GameObject.FindGameObjectWithTag("2dplayer");
        playerweapon = GameObject.FindGameObjectWithTag("2dplayerWeapon");

       

        // Enemies that cannot be damaged show no health or buildup bars.
        if (IsCapableOfTakingDamage == false)
        {
            Healthbar.SetActive(false);
            PoisonBuildupBar.SetActive(false);
            IceBuildupBar.SetActive(false);
            FireBuildupBar.SetActive(false);
            LightningBuildupBar.SetActive(false);
        }

        // Read before anything changes the mass, so Update's ice branch always restores the spawn
        // value.
        originalmass = GetComponent<Rigidbody2D>().mass;

        // Tinting covers type 1 only; type 8 snakes keep their sprite colours.
        if (EnemyType == 1 && issetcolour == true)
        {
            //snake, 

            SnakeHead.GetComponent<SpriteAnimator>().SetColour(enemycolour);
            SnakeBody1.GetComponent<SpriteAnimator>().SetColour(enemycolour);
            SnakeBody2.GetComponent<SpriteAnimator>().SetColour(enemycolour);
            SnakeBody3.GetComponent<SpriteAnimator>().SetColour(enemycolour);

        }

    }


    /// <summary>
    /// Shows the lightning effect and applies damage in the first slot and firedamage in the fourth
    /// of the Healthbar's six-argument Damage, leaving the other elemental slots at zero. Update
    /// resets LightningObject to the lightning bar's BuildupComplete every frame, so the effect can
    /// vanish on the next frame.
    /// </summary>
    public void LightningStrike(float damage, float firedamage)
    {

        LightningObject.SetActive(true);

        Healthbar.GetComponent<HealthbarScript>().Damage(damage, 0, 0, firedamage, 0, gameObject);


    }

     /// <summary>
     /// Per-type gravity: most types point transform.up along MainSceneManager's gravity vector,
     /// and some also push toward the opposite of up. Scaling the vector, as types 0 and 6 do, does
     /// not change the direction assigned to transform.up. Snakes instead pull their head toward
     /// the world origin while it is out of the floor. Types 2, 4 and 5 are only turned, with no
     /// force.
     /// </summary>
     void Gravity()
    {


        //idk gravity is a mess but it works for each enemy type........... so dont touch pls

        if (EnemyType == 0)
        {
            // Type 0 is pulled "down" with 10000 × deltaTime, about 167 per frame at 60 fps.
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position) * 10;
            GetComponent<Rigidbody2D>().AddForce(-transform.up.normalized * 10000 * Time.deltaTime);

        }

        if (EnemyType == 1)
        {
            if (SnakeHead.GetComponent<snakehead2d>().IsInFloor == false)
            {
                // Pulls the snake head toward the world origin only while snakehead2d reports it
                // is out of the floor.
                SnakeHead.GetComponent<Rigidbody2D>().AddForce(-SnakeHead.transform.position.normalized * 4000 * Time.deltaTime);
            }

        }
        if (EnemyType == 2)
        {
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
        }

        if (EnemyType == 3)
        {
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
            GetComponent<Rigidbody2D>().AddForce(-transform.up.normalized * 10000 * Time.deltaTime);
        }

        if (EnemyType == 4)
        {
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
        }
        if (EnemyType == 5)
        {
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
        }
        if (EnemyType == 6)
        {
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
            // Types 6 and 7 get a fixed 10,000,000 per frame with no Time.deltaTime, until they
            // land and their Rigidbody2D is destroyed.
            GetComponent<Rigidbody2D>().AddForce(-transform.up.normalized * 10000000);
        }
        if (EnemyType == 7)
        {
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
            GetComponent<Rigidbody2D>().AddForce(-transform.up.normalized * 10000000);
        }
        if (EnemyType == 8)
        {
            if (SnakeHead.GetComponent<snakehead2d>().IsInFloor == false)
            {
                // Type 8 uses twice the type 1 pull.
                SnakeHead.GetComponent<Rigidbody2D>().AddForce(-SnakeHead.transform.position.normalized * 8000 * Time.deltaTime);
            }

        }

    }


    /// <summary>
    /// Derives all level-based stats. Example: EnemyLevel 12 against player level 10 with an
    /// EnemyWorthMultiplier of 1 gives (2 × 1) × 112 + 100 = 324 gold and XP, 24 of every damage
    /// type, and 240 max health. At level 9 against player level 10 the reward is 100 − 1 = 99, and
    /// a gap of 100 or more below the player leaves it at 1.
    /// </summary>
    void EnemyLevelSetup()
    {

        Damage = EnemyLevel * 2;
        DamagePoison = EnemyLevel * 2;
        DamageIce = EnemyLevel * 2;
        DamageFire = EnemyLevel * 2;
        DamageLightning = EnemyLevel * 2;

        int leveldifferencemultiplier = EnemyLevel - player.GetComponent<PlayerControl2d>().PlayerLevel;

        float goldvalue = 1;

        if (leveldifferencemultiplier >= 1)
        {
            // Only an enemy above the player's level reads GlobalManager here, so that branch
            // needs the manager to be found first.
            goldvalue = (leveldifferencemultiplier * GlobalManager.GetComponent<GlobalManager>().EnemyWorthMultiplier) * (100 + EnemyLevel) + 100;
        }
        else
        {
            if ((100 + leveldifferencemultiplier) > 0)
            {
                goldvalue = (100 + leveldifferencemultiplier);
            }
           
        }


        GoldWorth = Mathf.FloorToInt(goldvalue);
        XPWorth = (goldvalue);



        Healthbar.GetComponent<HealthbarScript>().MaxHealth = EnemyLevel * 20;
        // Refills health to the new maximum, so each call fully heals the enemy; the buildup bars
        // get a new maximum only.
        Healthbar.GetComponent<HealthbarScript>().Health = Healthbar.GetComponent<HealthbarScript>().MaxHealth;

        PoisonBuildupBar.GetComponent<HealthbarScript>().MaxHealth = EnemyLevel * 20;
        IceBuildupBar.GetComponent<HealthbarScript>().MaxHealth = EnemyLevel * 20;
        FireBuildupBar.GetComponent<HealthbarScript>().MaxHealth = EnemyLevel * 20;
        LightningBuildupBar.GetComponent<HealthbarScript>().MaxHealth = EnemyLevel * 20;



    }


    void SetLevel(int level)
    {
        EnemyLevel = level;
        EnemyLevelSetup();

    }
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so for player level P the level is
    /// drawn from P−1 to P+7; for P = 1 a draw of 0 is clamped up to 1.
    /// </summary>
    void SetLevel()
    {

        EnemyLevel = Random.Range(player.GetComponent<PlayerControl2d>().PlayerLevel - 1, player.GetComponent<PlayerControl2d>().PlayerLevel + 8);
        if(EnemyLevel <= 1)
        {
            EnemyLevel = 1;
        }
        EnemyLevelSetup();

    }

    /// <summary>
    /// Boss behaviour for type 5, called from Update: it forces level 100, runs a random state
    /// machine for the body and hands, and throws explosives on a random timer.
    /// </summary>
    void BossUpdate()
    {

        // Whenever another path changes EnemyLevel, for example the one-time SetLevel later in the
        // same Update, this resets it to 100 and EnemyLevelSetup refills health.
        if(EnemyLevel != 100)
        {
            SetLevel(100);
        }



        BossStateTimer -= Time.deltaTime;
        if (BossStateTimer <= 0)
        {

            // The float overload gives 0.4 to 4 seconds; the int overload gives states 0 to 4.
            BossStateTimer = Random.Range(0.4f, 4);
            BossState = Random.Range(0, 5);
        }


        if(BossState == 1)
        {

            // Lerp with t = 4 × deltaTime covers a fixed fraction of the remaining gap per frame,
            // about 6.7% at 60 fps, so the boss eases into a spot 100 units above the player.
            transform.position = Vector3.Lerp(transform.position,player.transform.position + player.transform.up * 100,Time.deltaTime * 4);
        }

       
        if (BossState == 2)
        {

            BossHand1.transform.position = Vector3.Lerp(BossHand1.transform.position, player.transform.position, Time.deltaTime * 4);
           
        }
        if (BossState == 3)
        {

            BossHand2.transform.position = Vector3.Lerp(BossHand2.transform.position, player.transform.position, Time.deltaTime * 4);

        }
        if (BossState == 4)
        {

            transform.position = Vector3.Lerp(transform.position, player.transform.position, Time.deltaTime);


        }


        if(BossState != 2 && BossState != 3)
        {
            BossHand1.transform.position = Vector3.Lerp(BossHand1.transform.position, BossHand1Marker.transform.position, Time.deltaTime * 4);
            BossHand2.transform.position = Vector3.Lerp(BossHand2.transform.position, BossHand2Marker.transform.position, Time.deltaTime * 4);
        }

        Vector3 distance1 = BossHand1.transform.position - player.transform.position;
        Vector3 distance2 = BossHand2.transform.position - player.transform.position;

        // If either hand ends up more than 200 units from the player, the next frames use state 1
        // until the timer picks again, bringing the boss and its hands back near the player.
        if (distance1.magnitude > 200 || distance2.magnitude > 200)
        {
            BossState = 1;
        }



        ExplosiveSpawnTimer -= Time.deltaTime;

        if(ExplosiveSpawnTimer <= 0)
        {
            GameObject Explosive = Instantiate(ExplosiveObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
            // The explosive is launched along the boss's right axis at a random signed speed, so
            // it can fly either way.
            Explosive.GetComponent<Rigidbody2D>().velocity =  transform.right * Random.Range(-500f, 500f);


            ExplosiveSpawnTimer = Random.Range(1f, 5f);
        }
    }

    void Update()
    {


        // Local death handler: it plays a per-type sound, spawns a scaled and tinted explosion,
        // gives type 5 its boss rewards, then awards XP and gold and destroys this object. Types
        // 5, 7 and 8 play no sound here, and types outside 0 to 8 get no explosion but still pay
        // out.
        void EnemyDie()
        {

            if (EnemyType == 4)
            {
                SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(0);
            }

            if (EnemyType == 0)
            {
                SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(1);
            }

            if (EnemyType == 1)
            {
                SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(2);
            }

            if (EnemyType == 3)
            {
                SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(3);
            }

            if (EnemyType == 2)
            {
                SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(4);
            }

            if (EnemyType == 6)
            {
                SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(4);
            }


            if (EnemyType == 0)
            {
                GameObject Explosion = Instantiate(ExplosionObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;

            }

            if (EnemyType == 1)
            {
                GameObject Explosion = Instantiate(ExplosionObject, SnakeHead.transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(500, 500, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;

            }

            if (EnemyType == 2)
            {
                GameObject Explosion = Instantiate(ExplosionObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(100, 100, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;

            }

            if (EnemyType == 3)
            {
                GameObject Explosion = Instantiate(ExplosionObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(300, 300, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;

            }

            if (EnemyType == 4)
            {
                GameObject Explosion = Instantiate(ExplosionObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(100, 100, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;
            }

            if (EnemyType == 5)
            {
                GameObject Explosion = Instantiate(ExplosionObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(500, 500, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.yellow;
                ThisPlanet.GetComponent<Planetscript_SINGLE_>().IsBoss1 = false;
                GlobalManager.GetComponent<GlobalManager>().UpdateGalaxymapUI();


                // Int Random.Range excludes the upper bound, giving 20 to 24 boss coins.
                player.GetComponent<PlayerControl2d>().AddBosscoins(Random.Range(20, 25));
                Destroy(ParentGameobject);


            }

            if (EnemyType == 6)
            {
                GameObject Explosion = Instantiate(ExplosionObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(100, 100, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;
            }


            if (EnemyType == 7)
            {
                GameObject Explosion = Instantiate(ExplosionObject, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(500, 500, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;
            }

            if (EnemyType == 8)
            {
                GameObject Explosion = Instantiate(ExplosionObject, SnakeHead.transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                Explosion.transform.localScale = new Vector3(500, 500, 1);
                Explosion.GetComponent<SpriteRenderer>().color = Color.green;

            }


            player.GetComponent<PlayerControl2d>().AddXPAndGold(XPWorth, GoldWorth);


            Destroy(gameObject);
        }


        if(SoundManager == null)
        {
            SoundManager = GameObject.FindGameObjectWithTag("SoundManager");
        }

        if(GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }
        else
        {
            if(AttackSound != null)
            {
                AttackSound.GetComponent<AudioSource>().volume = GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
            }
            if(HitSound != null)
            {
                HitSound.GetComponent<AudioSource>().volume = GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
            }
        }

        // High wind moves every type except 6 and 7 along its local x axis at 50 × IsHighWindInt
        // units per second, about 1.67 per frame at 60 fps for a value of 2. When the z angle
        // reads exactly 180 the local axis points the other way, so the sign is flipped to keep
        // the same world direction.
        if (EnemyType != 7 && EnemyType != 6)
        {
            if (MainSceneManager.GetComponent<MainSceneManager>().IsHighWindInt != 0)
            {


                //if rotation is left,wind should acts in opposite directtion


                if (transform.rotation.eulerAngles.z == 180)
                {
                    GetComponent<Transform>().Translate(new Vector3(-50 * Time.deltaTime * MainSceneManager.GetComponent<MainSceneManager>().IsHighWindInt, 0, 0), Space.Self);

                }
                else
                {
                    GetComponent<Transform>().Translate(new Vector3(50 * Time.deltaTime * MainSceneManager.GetComponent<MainSceneManager>().IsHighWindInt, 0, 0), Space.Self);
                }



            }
        }

        //boss

        if(EnemyType == 5)
        {
            BossUpdate();
        }







        // Types 6 and 7 are skipped, and the Rigidbody2D is checked for null, because those types
        // destroy their Rigidbody2D when they land.
        if (IceBuildupBar != null)
        {

            if (EnemyType != 7 && EnemyType != 6)
            {
                if (GetComponent<Rigidbody2D>() != null)
                {

                    if (IceBuildupBar.GetComponent<HealthbarScript>().BuildupComplete)
                    {
                        GetComponent<Rigidbody2D>().mass = originalmass * 2;
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().mass = originalmass;

                    }

                }
            }

        }

       

        // Level assignment waits for the player's setup so that PlayerLevel is ready for SetLevel
        // and EnemyLevelSetup.
        if(player.GetComponent<PlayerControl2d>().IsPlayerSetup)
        {
            if (ManualEnemyLevelSet == true)
            {

                if(onetimelevelset == false)
                {
                    SetLevel(ManualEnemyLevelValue);
                    onetimelevelset = true;
                }
               
            }
            else
            {

                if (onetimelevelset == false)
                {
                    SetLevel();
                    onetimelevelset = true;
                }

            }

           
        }

       

        if (EnemyLevelTextGameobject != null)
        {
            EnemyLevelTextGameobject.GetComponent<Text>().text = "LVL " + EnemyLevel;
        }

        if (BossNameTextObject != null)
        {
            BossNameTextObject.SetActive(true);
            BossNameTextObject.GetComponent<Text>().text = BossName;
        }



        // Only types 0, 1 and 8 set a direction, and only type 0 uses it for the chase force
        // below.
        Vector3 dirtoplayer = new Vector3(0, 0, 0);
        disptoplayer = player.transform.position - transform.position;






        if (EnemyType == 0)
        {
            disptoplayer = player.transform.position - transform.position;
            dirtoplayer = disptoplayer.normalized;

            // Jumps only when nearly still and not already airborne from a jump.
            if (GetComponent<Rigidbody2D>().velocity.magnitude < 1 && hasjumped == false)

            {
                GetComponent<Rigidbody2D>().AddForce(transform.up * 4000 * Time.deltaTime);

                hasjumped = true;
            }
        }


        if (EnemyType == 1)
        {


            // A new offset from −100 to 99 along the player's right axis is drawn every frame, so
            // the snake's target jitters around the player.
            Vector3 targetposition = player.transform.position + (player.transform.right * Random.Range(-100, 100));
            disptoplayer = targetposition -
            SnakeHead.transform.position;
            dirtoplayer = disptoplayer.normalized;

            // Each segment looks at the point ahead of it, and the head looks along its own
            // velocity; the extra 90° turn about y then sets each segment's facing.
            SnakeHead.transform.LookAt(SnakeHead.GetComponent<Rigidbody2D>().velocity + new Vector2(SnakeHead.transform.position.x, SnakeHead.transform.position.y));
            SnakeHead.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            SnakeBody1.transform.LookAt(SnakeHead.transform);
            SnakeBody1.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            SnakeBody2.transform.LookAt(SnakeBody1.transform);
            SnakeBody2.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            SnakeBody3.transform.LookAt(SnakeBody2.transform);
            SnakeBody3.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            // Each body segment steps at most 20, 19 or 18 units per frame toward a point offset
            // from the segment before it along that segment's right axis. The x offset is scaled
            // by 20 and the y offset is not.
            SnakeBody1.transform.position = Vector2.MoveTowards(SnakeBody1.transform.position, SnakeHead.transform.position + new Vector3(SnakeHead.transform.right.x * 20, SnakeHead.transform.right.y, 0), 20);
            SnakeBody2.transform.position = Vector2.MoveTowards(SnakeBody2.transform.position, SnakeBody1.transform.position + new Vector3(SnakeBody1.transform.right.x * 20, SnakeBody1.transform.right.y, 0), 19);
            SnakeBody3.transform.position = Vector2.MoveTowards(SnakeBody3.transform.position, SnakeBody2.transform.position + new Vector3(SnakeBody2.transform.right.x * 20, SnakeBody2.transform.right.y, 0), 18);

            // The head is pushed toward the target only after InFloorTimer reaches 2.
            if (SnakeHead.GetComponent<snakehead2d>().InFloorTimer >= 2)
            {
                SnakeHead.GetComponent<Rigidbody2D>().AddForce(disptoplayer.normalized * 7000 * Time.deltaTime);

            }

        }



        if (EnemyType == 2)
        {
            // Type 2 flies toward a point 50 units above the player, but only while both are on
            // the same planet.
            if (MainSceneManager.GetComponent<MainSceneManager>().IsOnSamePlanet(player, gameObject) == true)
            {
                disptoplayer = player.transform.position + player.transform.up * 50 - transform.position;
                GetComponent<Rigidbody2D>().AddForce(disptoplayer.normalized * 1000 * Time.deltaTime);
            }


            // One projectile every 5 seconds, parented to the 2dScene object and given this enemy
            // as its ParentMageEnemy; if no 2dScene object exists, that shot is skipped while the
            // timer still resets.
            ProjectileInstantiateTime -= Time.deltaTime;
            if (ProjectileInstantiateTime <= 0)
            {
                ProjectileInstantiateTime = 5;

                if (GameObject.FindGameObjectWithTag("2dScene") != null)
                {

                    GameObject Projectile = Instantiate(ProjectileTemplate, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                    Projectile.transform.localScale = new Vector3(100, 100, 100);

                    Projectile.GetComponent<MageProjectileScript>().ParentMageEnemy = gameObject;
                }
            }
        }

        if (EnemyType == 3)
        {


            // Type 3 is pushed along −right every frame, whatever the player's position.
            GetComponent<Rigidbody2D>().AddForce(-transform.right * speed * Time.deltaTime);
        }

        if (EnemyType == 4)
        {


            ProjectileInstantiateTime -= Time.deltaTime;
            if (ProjectileInstantiateTime <= 0)
            {
                ProjectileInstantiateTime = 5;

                if (GameObject.FindGameObjectWithTag("2dScene") != null)
                {
                    GameObject Projectile = Instantiate(ProjectileTemplate, transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
                    Projectile.transform.localScale = new Vector3(100, 100, 100);

                    Projectile.GetComponent<MageProjectileScript>().ParentMageEnemy = gameObject;
                }
            }


        }

        if (EnemyType == 8)
        {

            // Type 8 aims 500 units above the player and is pushed much harder than type 1, after
            // 3 seconds in the floor.
            Vector3 targetposition = player.transform.position + (player.transform.up * 500);
            disptoplayer = targetposition - SnakeHead.transform.position;
            dirtoplayer = disptoplayer.normalized;


            SnakeHead.transform.LookAt(SnakeHead.GetComponent<Rigidbody2D>().velocity + new Vector2(SnakeHead.transform.position.x, SnakeHead.transform.position.y));
            SnakeHead.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            SnakeBody1.transform.LookAt(SnakeHead.transform);
            SnakeBody1.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            SnakeBody2.transform.LookAt(SnakeBody1.transform);
            SnakeBody2.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            SnakeBody3.transform.LookAt(SnakeBody2.transform);
            SnakeBody3.transform.rotation *= Quaternion.Euler(new Vector3(0, 90, 0));

            if (SnakeHead.GetComponent<snakehead2d>().InFloorTimer >= 3)
            {
                SnakeHead.GetComponent<Rigidbody2D>().AddForce(disptoplayer.normalized * 50000 * Time.deltaTime);

            }


            // As soon as this head is out of the floor, every object tagged Enemy2dSnake explodes
            // at its snake head and is destroyed; each of them must carry an Enemy2dScript with
            // SnakeHead set.
            if (SnakeHead.GetComponent<snakehead2d>().IsInFloor == false)
            {

                foreach (GameObject snake in GameObject.FindGameObjectsWithTag("Enemy2dSnake"))
                {
                    MainSceneManager.GetComponent<MainSceneManager>().SpawnExplosion(Color.black, 100, snake.GetComponent<Enemy2dScript>().SnakeHead.transform.position);

                    Destroy(snake);
                }

            }

        }



        // Types 6 and 7 stop being turned to the gravity vector once isgravity is cleared on
        // landing, so they keep the contact normal set in OnCollisionEnter2D.
        if (isgravity == true || (EnemyType != 6 && EnemyType != 7))
        {
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position) * 10;
        }


        if (isgravity == true)
        {
            Gravity();
        }



        // Effect objects follow their bars' BuildupComplete flags every frame.
        LightningObject.SetActive(LightningBuildupBar.GetComponent<HealthbarScript>().BuildupComplete);
        FireObject.SetActive(FireBuildupBar.GetComponent<HealthbarScript>().BuildupComplete);
        PoisonObject.SetActive(PoisonBuildupBar.GetComponent<HealthbarScript>().BuildupComplete);
        IceObject.SetActive(IceBuildupBar.GetComponent<HealthbarScript>().BuildupComplete);




        // Close range is under 400 units of disptoplayer as last set above.
        if (disptoplayer.magnitude < 400)
        {



            if (EnemyType == 0)
            {
                if(IceBuildupBar.GetComponent<HealthbarScript>().BuildupComplete == true)
                {
                    // Full ice buildup cuts the chase force to 10%.
                    GetComponent<Rigidbody2D>().AddForce(dirtoplayer * speed * 0.1f * Time.deltaTime);
                }

                else
                {
                    GetComponent<Rigidbody2D>().AddForce(dirtoplayer * speed * Time.deltaTime);
                }

            }


            if (EnemyType == 4)
            {
                HasTeleported = false;
            }


        }
        else
        {


            if (EnemyType == 0)
            {
                GetComponent<Rigidbody2D>().AddForce(-transform.right * speed * Time.deltaTime);
            }



            if (EnemyType == 4)
            {
                if (HasTeleported == false)
                {
                    if (MainSceneManager.GetComponent<MainSceneManager>().IsOnSamePlanet(player, gameObject) == true)
                    {
                        if (MainSceneManager.GetComponent<MainSceneManager>().PlayerInsideShip == false)
                        {
                            // Teleports to an integer offset from −100 to 99 on each axis around
                            // the player, only when on the same planet and the player is not
                            // inside the ship; HasTeleported stops a repeat until the player comes
                            // back into range.
                            transform.position = player.transform.position + new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), 0);


                            MainSceneManager.GetComponent<MainSceneManager>().SpawnExplosion(Color.red, 100, transform.position);

                            HasTeleported = true;
                        }
                    }
                }

            }

        }

        // The death check runs after all movement, so an enemy moves once more on the frame its
        // health hits zero.
        if (Healthbar.GetComponent<HealthbarScript>().Health <= 0)
        {
            EnemyDie();
        }

    }

    /// <summary>
    /// Hit handler for trigger colliders. A fist deals a flat 2 health with no durability cost; a
    /// sword applies the equipped item's damage and then wears the item's durability by
    /// WeaponDamageMultiplier × ItemDamageMultiplier, for example 1.5 × 2 = 3 per hit.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "SwordHitbox")
        {

            
            if(playerweapon.GetComponent<WeaponScript2d>().Fist.activeSelf == true)
            {

                if(IsCapableOfTakingDamage == true)
                {
                    if (HitSound != null)
                    {
                        HitSound.GetComponent<AudioSource>().Play();

                    }

                    Healthbar.GetComponent<HealthbarScript>().Health -= 2;
                }
              
            }
            else
            {

                if (IsCapableOfTakingDamage == true)
                {

                    Healthbar.GetComponent<HealthbarScript>().Damage(gameObject, playerweapon.GetComponent<WeaponScript2d>().BoxSword.GetComponent<InventorySlotScript>().Item);
                }

                // This wear runs even when IsCapableOfTakingDamage is false.
                float weapondurabilitydamage = GlobalManager.GetComponent<GlobalManager>().WeaponDamageMultiplier 
                    * GlobalManager.GetComponent<GlobalManager>().ItemDamageMultiplier;

                playerweapon.GetComponent<WeaponScript2d>().BoxSword.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>()
                    .DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(weapondurabilitydamage);
            }

           



           
        }

        // A bullet trigger deals a flat 5 of each of the five damage types with no resistance,
        // wears the gun item, and destroys the bullet, but only when this enemy can take damage.
        if (collision.gameObject.tag == "2dbullet")
        {

            if (IsCapableOfTakingDamage == true)
            {
                if (HitSound != null)
                {
                    HitSound.GetComponent<AudioSource>().Play();

                }

                Healthbar.GetComponent<HealthbarScript>().DamageNoResistance(5, 5, 5, 5, 5, gameObject);

                float weapondurabilitydamage = GlobalManager.GetComponent<GlobalManager>().WeaponDamageMultiplier
                    * GlobalManager.GetComponent<GlobalManager>().ItemDamageMultiplier;

                playerweapon.GetComponent<WeaponScript2d>().BoxGun.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>()
                        .DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(weapondurabilitydamage);


                Debug.Log(gameObject.name + " Hit By Bullet");
                Destroy(collision.gameObject);
            }
          
        }

       
    }

    /// <summary>
    /// Plays the attack sound if one is set and applies all five damage values to the player's
    /// Healthbar, unless IsCapableOfDamagingPlayer is off.
    /// </summary>
    public void DoDamagePlayer()
    {
        if(IsCapableOfDamagingPlayer)
        {
            if (AttackSound != null)
            {
                AttackSound.GetComponent<AudioSource>().Play();

            }

            player.GetComponent<PlayerControl2d>().Healthbar.GetComponent<HealthbarScript>().Damage(Damage, DamagePoison, DamageIce, DamageFire, DamageLightning);

       
        }
    }

    /// <summary>
    /// Unlike the hit handlers, this does not check HitSound for null, so callers need it assigned.
    /// </summary>
    public void PlayHitSound()
    {
        HitSound.GetComponent<AudioSource>().Play();
    }


    /// <summary>
    /// Physics contacts: types 6 and 7 stick to the first floor square they hit. A solid bullet hit
    /// uses the gun item's damage and wear, and touching the player deals damage.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "FloorSquare")
        {



        // Turns off gravity and aligns up with the contact normal, and removing the Rigidbody2D
        // keeps the enemy fixed where it landed.
        if (EnemyType == 7 || EnemyType == 6)
            {
                isgravity = false;
                transform.up = collision.GetContact(0).normal;
                Destroy(GetComponent<Rigidbody2D>());
            }
        }
        if (collision.gameObject.tag == "2dbullet")
        {

            if (IsCapableOfTakingDamage == true)
            {
                if (HitSound != null)
                {
                    HitSound.GetComponent<AudioSource>().Play();

                }

                Healthbar.GetComponent<HealthbarScript>().Damage(gameObject, playerweapon.GetComponent<WeaponScript2d>().BoxGun.GetComponent<InventorySlotScript>().Item);



                float weapondurabilitydamage = GlobalManager.GetComponent<GlobalManager>().WeaponDamageMultiplier
                    * GlobalManager.GetComponent<GlobalManager>().ItemDamageMultiplier;

                playerweapon.GetComponent<WeaponScript2d>().BoxGun.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>()
                        .DurabilityHealthbar.GetComponent<HealthbarScript>().DamageNoResistance(weapondurabilitydamage);
            }
          
        }

        else
        {
            // Any non-bullet contact, including walls and the player, counts as landing and
            // re-arms the type 0 jump.
            hasjumped = false;
        }

        if (collision.gameObject.tag == "2dplayer")
        {

            DoDamagePlayer();

           

        }

        // Type 3 gets an upward kick on every collision, bullets and the player included.
        if (EnemyType == 3)
        {


            GetComponent<Rigidbody2D>().AddForce(transform.up * 20000 * Time.deltaTime);
        }
    }
}
