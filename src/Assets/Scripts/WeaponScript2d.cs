/*
 * Drives the player's held weapon each frame. It aims the weapon at the mouse, picks gun, sword or
 * fist from the current weapon slot and its inventory box, and on left click fires a bullet or
 * plays a swing. Sword and fist swings share one cooldown flag and timer, and the swing hitbox is
 * active only while the whoosh animation object is. Sound volumes follow GlobalManager's
 * SoundMasterVolume once that object is found.
 */
using UnityEngine;

public class WeaponScript2d : MonoBehaviour
{
    public GameObject BulletTemplate;
    [SerializeField]
    GameObject SwordSound;

    [SerializeField]
    GameObject GunSound;

    /// <summary>
    /// Seconds between swings; counted down only while CanUseSword is false and reset to 0.5 when
    /// it reaches zero.
    /// </summary>
    private float SwordCooldown = 0.5f;
    private bool CanUseSword = true;
    GameObject Player;

    GameObject GlobalManager;
    public Sprite SwordSprite;
    public Sprite GunSprite;
    public Sprite EmptySprite;

    public GameObject BoxSword;
    public GameObject BoxGun;
    public GameObject Weapon;
    public GameObject Fist;
    public GameObject WhooshAnimation;
    public GameObject SwordHitbox;

    // Start is called before the first frame update
    void Start()
    {
       
        Player = GameObject.FindGameObjectWithTag("2dplayer");
    }

    void FaceMouseDirection()
    {
        Vector3 mousepos = Input.mousePosition;

        mousepos = Camera.main.ScreenToWorldPoint(mousepos);

        transform.right = new Vector3(mousepos.x, mousepos.y, 0) - transform.position;
        if (Player.GetComponent<PlayerControl2d>().IsFaceRight == true)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, -1, 1);
        }


    }

    // Update is called once per frame
    void Update()
    {
        if(GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }
        else
        {
            SwordSound.GetComponent<AudioSource>().volume = GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
            GunSound.GetComponent<AudioSource>().volume = GlobalManager.GetComponent<GlobalManager>().SoundMasterVolume;
        }


        // Copies the whoosh object's own active flag, so the hitbox lasts exactly as long as the
        // swing animation object stays active.
        SwordHitbox.SetActive(WhooshAnimation.activeSelf);

        FaceMouseDirection();



       

        // Slot 1 with a gun item shows the gun, tinted with the item's colour; slot 0 with a sword
        // item shows the sword; any other case shows the fist and an empty weapon sprite.
        if(Player.GetComponent<PlayerControl2d>().CurrentWeaponSlot == 1 && BoxGun.GetComponent<InventorySlotScript>().Item != null)
        {
            Fist.SetActive(false);
            Weapon.GetComponent<SpriteRenderer>().sprite = GunSprite;
            Weapon.GetComponent<SpriteRenderer>().color = BoxGun.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;

            if (Input.GetMouseButtonDown(0) == true)
            {
                GunSound.GetComponent<AudioSource>().Play();

                // The bullet spawns one unit along the aim direction from the weapon; for example,
                // a weapon at (2, 3) aiming along +x gives (3, 3, 0).
                Vector3 WeaponPos = new Vector3(transform.right.x+transform.position.x, transform.right.y + transform.position.y,0);
                GameObject Bullet = Instantiate(BulletTemplate, WeaponPos, Quaternion.identity);

                Bullet.GetComponent<Rigidbody2D>().velocity = transform.right * 300;
                
            }
        }else
        if (Player.GetComponent<PlayerControl2d>().CurrentWeaponSlot == 0 && BoxSword.GetComponent<InventorySlotScript>().Item != null)
        {
            Fist.SetActive(false);
            if (Input.GetMouseButtonDown(0)==true && CanUseSword ==true)
            {
                SwordSound.GetComponent<AudioSource>().Play();
                // Restarting the animation before activating it makes each swing play from frame
                // 0.
                WhooshAnimation.GetComponent<SpriteAnimator>().ResetAnimation();
                WhooshAnimation.SetActive(true);

                CanUseSword = false;

            }

            Weapon.GetComponent<SpriteRenderer>().sprite = SwordSprite;

            Weapon.GetComponent<SpriteRenderer>().color = BoxSword.GetComponent<InventorySlotScript>().Item.GetComponent<InventoryItemScript>().ItemColour;
        }
        else
        {
            Fist.SetActive(true);

            Weapon.GetComponent<SpriteRenderer>().sprite = EmptySprite;
            if (Input.GetMouseButtonDown(0) == true && CanUseSword == true)
            {
                SwordSound.GetComponent<AudioSource>().Play();
                WhooshAnimation.GetComponent<SpriteAnimator>().ResetAnimation();
                WhooshAnimation.SetActive(true);

                CanUseSword = false;

            }
        }

       
  





        // Example: after a swing CanUseSword is false, so the timer falls from 0.5 by each frame's
        // deltaTime; once it is at or below 0, it resets to 0.5 and swinging is allowed again.
        if (CanUseSword == false)
        {
            //Player cant use weapon,so much simpler to just move cooldown variable here
            SwordCooldown -= Time.deltaTime;
        }

        if(SwordCooldown <= 0)
        {
            SwordCooldown = 0.5f;
            CanUseSword = true;
        }
    }
}
