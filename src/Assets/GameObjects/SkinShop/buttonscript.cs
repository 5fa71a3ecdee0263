/*
 * Shop button whose action is chosen by buttontype. Type 0 rerolls shop boxes, 1 spends 1000 gold
 * on ResetPotions, and 2 spends 20000 gold to spawn a boss. Types 3–6 and 11 buy or equip ship
 * skins, and types 7–10 player skins. ButtonFunction performs the action. Update finds the player,
 * GlobalManager and MainSceneManager by tag, then refreshes each skin button's label and selection
 * icon from GlobalManager's purchased flags and current skin index. Ownership and the equipped
 * choice live in GlobalManager; gold and bosscoins live on PlayerControl2d.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonscript : MonoBehaviour
{
    /// <summary>
    /// Skin buttons map to array indices: 3, 4, 5, 6 and 11 select ship skins 0 to 4, and 7 to 10
    /// select player skins 0 to 3.
    /// </summary>
    [SerializeField] private int buttontype;

    private GameObject[] AllShopItemBoxes;

    private GameObject Player;
    private GameObject MainSceneManager;

    private GameObject GlobalManager;

    [SerializeField] GameObject SelectionIcon;

    /// <summary>
    /// Charged once when a skin is not yet owned, and shown in the label until it is bought.
    /// </summary>
    [SerializeField] private int BosscoinPrice;

    [SerializeField] private GameObject ButtonPurchaseText;

    [SerializeField] private GameObject CannotResummonText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Uses the Player, GlobalManager and MainSceneManager references that Update finds by tag.
    /// Each buttontype check is separate, but only one matches a given value.
    /// </summary>
    public void ButtonFunction()
    {
        //remeber to go Inventory=>button_storage=>button=>buttonscript=>buttontype
        if (buttontype == 0)
        {
            // Regenerates every object tagged ShopItemBox except those whose InventorySlotType is
            // -3.
            AllShopItemBoxes = GameObject.FindGameObjectsWithTag("ShopItemBox");

            foreach (var ShopItemBox in AllShopItemBoxes)
            {
                if (ShopItemBox.GetComponent<InventorySlotScript>().InventorySlotType != -3)
                {
                    ShopItemBox.GetComponent<InventorySlotScript>().GenerateShopItem();
                }
            }
        }

        if (buttontype == 1)
        {
            if (Player != null)
            {
                // Checks the gold first, then charges the 1000 through the second argument of
                // AddXPAndGold, with 0 for the first.
                if (Player.GetComponent<PlayerControl2d>().GetGold() >= 1000)
                {
                    Player.GetComponent<PlayerControl2d>().ResetPotions();
                    Player.GetComponent<PlayerControl2d>().AddXPAndGold(0, -1000);
                }
            }
        }

        if (buttontype == 2)
        {
            // The boss is spawned before the 20000 gold is taken off.
            if (Player.GetComponent<PlayerControl2d>().GetGold() >= 20000)
            {
                MainSceneManager.GetComponent<MainSceneManager>().SpawnBossOnCurrentPlanet();

                Player.GetComponent<PlayerControl2d>().AddXPAndGold(0, -20000);
            }
        }

        //for loading skin purchasing and setting
        int ItemType = 0;
        
        //pick the type of item we are using (ship or player)
        //also presetting ItemType to the variables associated with the bools in the int arrays
        if (buttontype == 3)
        {
            ItemType = 0;
        }
        if (buttontype == 4)
        {
            ItemType = 1;
        }
        if (buttontype == 5)
        {
            ItemType = 2;
        }
        if (buttontype == 6)
        {
            ItemType = 3;
        }
        // Button 11 maps to ship index 4 because buttons 7–10 already stand for player skins.
        if (buttontype == 11)
        {
            ItemType = 4;
        }
        if (buttontype == 7)
        {
            ItemType = 0;
        }
        if (buttontype == 8)
        {
            ItemType = 1;
        }
        if (buttontype == 9)
        {
            ItemType = 2;
        }
        if (buttontype == 10)
        {
            ItemType = 3;
        }

        // An owned ship skin is simply equipped. An unowned one is bought only if the bosscoins
        // cover the price. Example: 30 coins and a price of 25 leaves 5, marks the skin bought and
        // equips it; with 20 coins nothing changes.
        if (buttontype == 3 || buttontype == 4 || buttontype == 5 || buttontype == 6 || buttontype == 11)
        {
            if (GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[ItemType])
            {
                GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin = ItemType;
            }
            else
            {
                if (Player.GetComponent<PlayerControl2d>().GetBosscoins() - BosscoinPrice >= 0)
                {
                    Player.GetComponent<PlayerControl2d>().AddBosscoins(-BosscoinPrice);
                    GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[ItemType] = true;
                    GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin = ItemType;
                }
            }

            // Runs whether or not the purchase went through, so the player's ship always matches
            // CurrentShipSkin via ShipSkinsClosedDoor.
            Player.GetComponent<PlayerControl2d>().SpaceshipObject= GlobalManager.GetComponent<GlobalManager>().ShipSkinsClosedDoor[GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin];
        }

        if (buttontype == 7 || buttontype == 8 || buttontype == 9 || buttontype == 10)
        {
            // Same own, buy or skip rule as the ship skins, but using the player skin arrays and
            // CurrentPlayerSkin.
            if (GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins[ItemType])
            {
                GlobalManager.GetComponent<GlobalManager>().CurrentPlayerSkin = ItemType;
            }
            else
            {
                if (Player.GetComponent<PlayerControl2d>().GetBosscoins() - BosscoinPrice >= 0)
                {
                    Player.GetComponent<PlayerControl2d>().AddBosscoins(-BosscoinPrice);
                    GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins[ItemType] = true;
                    GlobalManager.GetComponent<GlobalManager>().CurrentPlayerSkin = ItemType;
                }
            }

            // Re-applies the equipped player skin from PlayerSkins at CurrentPlayerSkin, even when
            // the purchase failed.
            Player.GetComponent<PlayerControl2d>().WalkStickMan = GlobalManager.GetComponent<GlobalManager>().PlayerSkins[GlobalManager.GetComponent<GlobalManager>().CurrentPlayerSkin];
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Retried every frame until an object tagged "2dplayer" exists.
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("2dplayer");
        }

        if (GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }
        else
        {
            // The summon button is only ever switched on here, once HasClearedAllBossesOnTheMap is
            // true; this code never switches it back off.
            if (buttontype == 2)
            {
                if (GlobalManager.GetComponent<GlobalManager>().HasClearedAllBossesOnTheMap)
                {
                    GetComponent<Button>().interactable = true;
                    CannotResummonText.SetActive(false);
                }
            }

            //for loading skin purchasing and setting
            if (buttontype == 3)
            {
                // Each skin button shows a plain label once bought and the price otherwise. Its
                // SelectionIcon is on only while its index is the equipped one. Ship buttons
                // compare against indices 0 to 4, matching the mapping in ButtonFunction.
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[0])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Default Ship Skin";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Default Ship Skin (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin == 0)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }
            if (buttontype == 4)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[1])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Blue";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Blue (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin == 1)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }
            if (buttontype == 5)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[2])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Gold";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Gold (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin == 2)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }

            if (buttontype == 6)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[3])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Boss";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Boss (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin == 3)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }

            if (buttontype == 11)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedShipSkins[4])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Orange";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Ship Skin Orange (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentShipSkin == 4)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }




            // Player skin buttons 7 to 10 check PurchasedPlayerSkins and CurrentPlayerSkin at
            // indices 0 to 3.
            if (buttontype == 7)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins[0])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Default Player Skin";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Default Player Skin (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentPlayerSkin == 0)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }
            if (buttontype == 8)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins[1])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Blue Alien Skin";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Blue Alien Skin (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentPlayerSkin == 1)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }
            if (buttontype == 9)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins[2])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Lava Skin";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Lava Skin (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentPlayerSkin == 2)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }

            if (buttontype == 10)
            {
                if (GlobalManager.GetComponent<GlobalManager>().PurchasedPlayerSkins[3])
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Green Alien Skin";
                }
                else
                {
                    ButtonPurchaseText.GetComponent<Text>().text = "Green Alien (" + BosscoinPrice + " bosscoins)";
                }

                if (GlobalManager.GetComponent<GlobalManager>().CurrentPlayerSkin == 3)
                {
                    SelectionIcon.SetActive(true);
                }
                else
                {
                    SelectionIcon.SetActive(false);
                }
            }
        }


        // Looked up last so the boss-summon action has it; like the other lookups, it is retried
        // every frame until found.
        if (MainSceneManager == null)
        {
            MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");
        }
    }
}
