/*
 * Manages one inventory slot that holds at most one item object and shows a type icon. AddItem
 * accepts the player's held item when its type matches the slot type or the slot is generic (0) or
 * a sell slot (-3). Items are released by reparenting them under the object tagged unuseditems.
 * Buy slots (-2) spawn a random shop item whenever empty, and sell slots pay the item's GoldValue
 * and destroy it. Update rewrites the held item's CurrentSlot every frame, which
 * InventoryItemScript relies on for clicks and drops.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlotScript : MonoBehaviour
{
    public GameObject ItemTemplate;
    public GameObject Item;
    GameObject player;
    public GameObject DisplayItem;
    //Item Type Images
    //-3 - The Sell Slot
    //-2 - The Buy Slot
    // 0 - All items can go, typically generic inventory slot
    // 1 - Helmet
    // 2 - Chestplate
    // 3 - Glaives
    // 4 - Trousers
    // 5 - Boots
    // 6 - Weapon
    // 7 - Staff
    // 8 - Oxygen Pack
    public Texture[] Textures;
    //Item Type
    // -3 - Sell Item Slot
    // -2 - Buy Item Slot
    // -1 - No item preference
    // 0 - All items can go, typically generic inventory slot
    // 1 - Helmet
    // 2 - Chestplate
    // 3 - Shield
    // 4 - Trousers
    // 5 - Boots
    // 6 - Weapon
    // 7 - Staff
    // 8 - Oxygen Pack
    [SerializeField]
    private bool HasGeneratedShopItem;
    [SerializeField]
    private GameObject ParentInventory;
    public int InventorySlotType;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("2dplayer");
        // Sell slots use Textures[8], so the array needs nine entries; buy and generic slots hide
        // the icon, and -1 or other values leave it unchanged.
        switch (InventorySlotType)
        {
            case -3:
                DisplayItem.GetComponent<RawImage>().texture = Textures[8];
                break;
            case -2:
                DisplayItem.SetActive(false);
                break;
            case 0:
                DisplayItem.SetActive(false);
                break;
            case 1:
                DisplayItem.GetComponent<RawImage>().texture = Textures[0];
                break;
            case 2:
                DisplayItem.GetComponent<RawImage>().texture = Textures[1];
                break;
            case 3:
                DisplayItem.GetComponent<RawImage>().texture = Textures[2];
                break;
            case 4:
                DisplayItem.GetComponent<RawImage>().texture = Textures[3];
                break;
            case 5:
                DisplayItem.GetComponent<RawImage>().texture = Textures[4];
                break;
            case 6:
                DisplayItem.GetComponent<RawImage>().texture = Textures[5];
                break;
            case 7:
                DisplayItem.GetComponent<RawImage>().texture = Textures[6];
                break;
            case 8:
                DisplayItem.GetComponent<RawImage>().texture = Textures[7];
                break;
        }
    }

    public void GenerateShopItem()
    {
        if (Item != null)
        {
            Destroy(Item);
            Item = null;
        }

        // CurrentSlot is set before rolling so the item knows its slot from the start; passing
        // true also rerolls its type.
        GameObject newItem = Instantiate(ItemTemplate, transform.position,Quaternion.identity,ParentInventory.transform);
        newItem.GetComponent<InventoryItemScript>().CurrentSlot = gameObject;
        Item = newItem;
        newItem.GetComponent<InventoryItemScript>().RandomiseStatsNearPlayerLevel(true, 100, 50, 50, 50, 50);
    }

    public void RemoveCurrentItem()
    {
        if(Item != null)
        {
            // Released items are only reparented, not moved or destroyed; an empty slot makes this
            // a no-op.
            Item.transform.parent = GameObject.FindGameObjectWithTag("unuseditems").transform;
            Item = null;
        }
    }

    /// <summary>
    /// Unlike AddItem, this rejects sell slots (-3); it is false whenever nothing is held.
    /// </summary>
    public bool CanAddItem()
    { 
        if(player.GetComponent<PlayerControl2d>().InventoryHoverItem != null)
        {
            if(InventorySlotType == player.GetComponent<PlayerControl2d>().InventoryHoverItem.GetComponent<InventoryItemScript>().ItemType || InventorySlotType == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public bool AddItem()
    {
        if (player.GetComponent<PlayerControl2d>().InventoryHoverItem != null)
        {
            // The held item is stored in Item before RemoveInventoryHoverItem is called on the
            // player, and it is parented to the slot. The call returns false when nothing is held
            // or the type does not fit.
            if (InventorySlotType == player.GetComponent<PlayerControl2d>().InventoryHoverItem.GetComponent<InventoryItemScript>().ItemType || InventorySlotType == 0 || InventorySlotType == -3)
            {
                player.GetComponent<PlayerControl2d>().IsInventoryHoverItem = false;
                player.GetComponent<PlayerControl2d>().InventoryHoverItem.transform.position = gameObject.transform.position;
                Item = player.GetComponent<PlayerControl2d>().InventoryHoverItem;
                Item.transform.parent = gameObject.transform;
                player.GetComponent<PlayerControl2d>().RemoveInventoryHoverItem();
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void OnPointerClick()
    {
        AddItem();
    }
    // Update is called once per frame
    void Update()
    {
        if (Item != null)
        {
            Item.GetComponent<InventoryItemScript>().CurrentSlot = gameObject;


        }

        // Shop and sell handling wait for IsPlayerSetup, since shop rolls read the player's level.
        if (player.GetComponent<PlayerControl2d>().IsPlayerSetup)
        {
            if (InventorySlotType == -2)
            {
                // A buy slot fills once; the flag is cleared at the bottom of Update when Item is
                // null, so a bought item is replaced on the following frame.
                if (HasGeneratedShopItem == false)
                {
                    GenerateShopItem();
                    HasGeneratedShopItem = true;
                }
            }

            if (InventorySlotType == -3)
            {
                // Destroy takes effect at frame end, after which Item compares equal to null, so
                // each sold item pays out once.
                if (Item != null)
                {
                    player.GetComponent<PlayerControl2d>().AddXPAndGold(0, Item.GetComponent<InventoryItemScript>().GoldValue);
                    Destroy(Item);
                }
            }
        }

        if (Item == null)
        {
            HasGeneratedShopItem = false;
        }
           
    }
}
