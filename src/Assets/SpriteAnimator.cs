/*
 * Steps a SpriteRenderer through a frame array at TimePerFrame, and at the end of a pass can
 * deactivate or destroy the object, with UniqueType 1 first spawning an explosion through the
 * scene manager. Optionally the object falls along the scene manager's gravity vector until it
 * lands on a FloorSquare, and UniqueType 3 also drifts sideways at a fixed distance from the
 * origin. Types 2 and 3 start on a random frame and scale, and type 4 starts on a random frame.
 */
using UnityEngine;


public class SpriteAnimator : MonoBehaviour
{
    public bool IsPlay = true;

    [SerializeField]
    Sprite[] frameArray;

    public int currentFrame;
    float timer;
    public float TimePerFrame;

    public bool IsAtEndAnimation;
    public bool IsSetInactiveAfterAnimation; 

    public bool DestroyAfterAnimation;

    [SerializeField]
    float gravityforce;

    public int UniqueType;//0 is default, //1 is a blowup animation of exploding functionality
    //FOR 1= blowupanimation
    //PhysicalDamage PoisonDamage IceDamage FireDamage LightningDamage DamageRadius

    public int cloudspeed;

    [SerializeField]
    bool IsSetRandomColour;

    GameObject MainSceneManager;
    public bool IsAffectedByGravity;

    /// <summary>
    /// Distance from the world origin recorded in Start; UniqueType 3 objects are pulled back to
    /// this radius every frame.
    /// </summary>
    public float CloudOriginalDispMagnitude;

    public bool IsSetRandomFrame;

    [Header("ExplosionInformation")]
    public float PhysicalDamage;
    public float PoisonDamage;
    public float IceDamage;
    public float FireDamage;
    public float LightningDamage;
    public float DamageRadius;

    public void SetColour(Color colour)
    {
        GetComponent<SpriteRenderer>().color = colour;
    }

    void SetRandomColour()
    {
        GetComponent<SpriteRenderer>().color = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
    }

    public void SetRandomCurrentFrame()
    {
        // Random.Range with int bounds excludes the upper bound, so the index stays within
        // frameArray.
        currentFrame = Random.Range(0, frameArray.Length);
    }

    void Start()
    {
        CloudOriginalDispMagnitude = transform.position.magnitude;
        MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");

        if(UniqueType == 2 || UniqueType == 3)
        {
            SetRandomCurrentFrame();
            int RandomScale = Random.Range(50, 70);
            transform.localScale = new Vector3(RandomScale, RandomScale, 1);
        }
        if(UniqueType == 4)
        {
            SetRandomCurrentFrame();
        }

   


        if (IsSetRandomColour == true )
        {
            SetRandomColour();
        }
    }

    public void ResetAnimation()
    {
        timer = 0;
        currentFrame = 0;
        IsAtEndAnimation = false;
    }


    void Update()
    {
        if (IsSetRandomFrame == true)
        {
            SetRandomCurrentFrame();
            IsSetRandomFrame = false;
        }

        if (IsPlay == true)
        {

            timer += Time.deltaTime;
            // The timer resets to 0 rather than subtracting TimePerFrame, so leftover time is
            // dropped and at most one frame advances per Update; with TimePerFrame 0.1 and
            // 0.06-second frames, the sprite advances every second frame.
            if (timer >= TimePerFrame)
            {
                timer = 0;

                currentFrame = currentFrame + 1;

                // Past the last frame the pass ends: IsAtEndAnimation stays true until
                // ResetAnimation, and the index wraps to 0 so looping animations continue.
                if (currentFrame >= frameArray.Length)
                {
                    IsAtEndAnimation = true;

                    if(IsSetInactiveAfterAnimation == true)
                    {
                        this.gameObject.SetActive(false);
                    }
                    if(DestroyAfterAnimation == true)
                    {
                        if (UniqueType == 0)
                        {
                            Destroy(gameObject);
                        }
                        if(UniqueType == 1)
                        {                        
                            // Spawns a red explosion at this position, passing 500 and the damage
                            // values from the ExplosionInformation fields, before removing itself.
                            MainSceneManager.GetComponent<MainSceneManager>().SpawnExplosion(Color.red, 500, transform.position,PhysicalDamage,PoisonDamage,IceDamage,FireDamage,LightningDamage,DamageRadius);
                            Destroy(gameObject);
                        }
                    }

                    currentFrame = 0;

                }
                this.gameObject.GetComponent<SpriteRenderer>().sprite = frameArray[currentFrame];
            }

        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = frameArray[currentFrame];
        }

        if(IsAffectedByGravity == true)
        {
            // Aligns up with the scene manager's gravity vector and pushes opposite it with
            // gravityforce every Update.
            transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
            GetComponent<Rigidbody2D>().AddForce(
      (-transform.up.normalized * gravityforce));



        }

        if (UniqueType == 3)
        {
            
            if (MainSceneManager != null)
            {
                if (MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController != null)
                {
                    // Projects the position back onto the radius recorded in Start, so sideways
                    // movement keeps a constant distance from the origin.
                    if(transform.position.magnitude != CloudOriginalDispMagnitude)
                    {
                        transform.position = transform.position.normalized * CloudOriginalDispMagnitude;
                    }


                    if ((MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 7 ||
                    MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 8 ||
                    MainSceneManager.GetComponent<MainSceneManager>().CurrPlanetController.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare == 9))
                    {
                        gameObject.SetActive(false);

                    }
                    else
                    {
                        gameObject.SetActive(true);

                    }

                    transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);

                    // Speeds from -1 to 1 are rerolled to an integer from -30 to 29, so the object
                    // does not stay near stationary.
                    if (Mathf.Abs(cloudspeed) < 2)
                    {
                        cloudspeed = Random.Range(-30, 30);
                    }

                    // Rotated exactly 180 degrees around z, the local x axis points the other way,
                    // so the speed is negated to keep the same world direction.
                    if(GetComponent<Transform>().rotation.eulerAngles.z == 180)
                    {
                        GetComponent<Transform>().Translate(new Vector3(-cloudspeed * Time.deltaTime, 0, 0), Space.Self);

                    }
                    else
                    {
                        GetComponent<Transform>().Translate(new Vector3(cloudspeed * Time.deltaTime, 0, 0), Space.Self);

                    }


                }

            }
            else
            {
                MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");
            }
            
          
            
           
        

        }


    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // On first contact with a FloorSquare while falling, the object freezes, aligns up with
        // the contact normal and turns its collider into a trigger, so this runs only once.
        if (collision.gameObject.tag == "FloorSquare" && IsAffectedByGravity == true)
        {
            IsAffectedByGravity = false;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            transform.up = collision.GetContact(0).normal;
            GetComponent<BoxCollider2D>().isTrigger = true;

            if(UniqueType==2 || UniqueType == 3 )
            {
                // Types 2 and 3 re-align with gravity instead and remove their collider, rigidbody
                // and this animator, leaving a static sprite.
                transform.up = MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
               
                Destroy(GetComponent<BoxCollider2D>());
                Destroy(GetComponent<Rigidbody2D>());
                Destroy(GetComponent<SpriteAnimator>());
            }

        }
    }

}
