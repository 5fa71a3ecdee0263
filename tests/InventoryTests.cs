/*
 * Inventory tests drive a fresh Game per test through its text commands and check the slots, the
 * held item and the player's derived stats. ItemIn reads a named slot's item as its
 * InventoryItemScript. Tests that move items land first and open the inventory with key I, because
 * a ui click on a slot that is not shown only prints a notice. A click on a filled slot with an
 * empty hand picks its item up as InventoryHoverItem, and a click while holding tries to place it.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
    /// <summary>
    /// Returns null for an empty slot, so tests can assert that a slot was left empty.
    /// </summary>
    static InventoryItemScript ItemIn(string slot)
    {
        GameObject item = Game.Get<InventorySlotScript>(slot).Item;
        return item == null ? null : item.GetComponent<InventoryItemScript>();
    }

    [Fact]
    public void ThePlayerEquipsAnItemFromTheInventory()
    {
        using Game game = new Game();
        game.Land();
        // Before the inventory is opened, the ui click on Slot3 does nothing but print that it is
        // not on screen.
        game.Run("ui Slot3");
        Assert.True(game.Printed("Slot3 is not on screen"));
        game.Run("key I");
        // Opening the inventory pauses the game and moves its panel to a fixed screen position.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(1337, 540, 0), Game.Find("InventoryStuff").transform.position);

        InventoryItemScript helmet = ItemIn("Slot3");
        // With the mouse at (400, 300), one run later the held helmet sits at (400, 450), 150
        // above the cursor.
        game.Run("ui Slot3", "mouse 400 300", "run 1");
        Assert.Same(helmet.gameObject, Game.Player.InventoryHoverItem);
        Assert.Equal(new Vector3(400, 450, 0), helmet.transform.position);
        // SlotShield refuses the helmet: it stays in the hand and the shield slot stays empty.
        game.Run("ui SlotShield");
        Assert.Same(helmet.gameObject, Game.Player.InventoryHoverItem);
        Assert.Null(ItemIn("SlotShield"));

        // Placing it in SlotHelmet equips it, empties the hand, shows the helmet sprite in the
        // item's colour and adds its Defence to the defence text.
        game.Run("ui SlotHelmet");
        Assert.Same(helmet, ItemIn("SlotHelmet"));
        Assert.Null(Game.Player.InventoryHoverItem);
        Assert.True(Game.Find("PlayerHelmetSprite").activeSelf);
        Assert.Equal(helmet.ItemColour, Game.Get<SpriteRenderer>("PlayerHelmetSprite").color);
        Assert.Contains("Physical: " + helmet.Defence, Game.Text("TotalDefenceText"));

        // A bare hover with no name clears the hover and hides the stat panel.
        game.Run("hover SlotHelmet");
        Assert.True(Game.Find("StatDisplay").activeSelf);
        Assert.StartsWith("Item Type: Helmet", Game.Text("StatItemType"));
        Assert.Equal("Gold Value: " + helmet.GoldValue, Game.Text("StatGoldValue"));
        game.Run("hover");
        Assert.False(Game.Find("StatDisplay").activeSelf);

        game.Run("key I");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlacingOnAFilledSlotSwapsTheHeldItemIn()
    {
        using Game game = new Game();
        game.Land();
        InventoryItemScript gun = ItemIn("Slot2");
        InventoryItemScript tank = ItemIn("Slot4");
        // Placing the gun on the filled Slot4 leaves the tank in the hand, so a swap never loses
        // an item; placing the tank on the now-empty Slot2 empties the hand.
        game.Run("key I", "ui Slot2", "ui Slot4");
        Assert.Same(gun, ItemIn("Slot4"));
        Assert.Same(tank.gameObject, Game.Player.InventoryHoverItem);
        game.Run("ui Slot2");
        Assert.Same(tank, ItemIn("Slot2"));
        Assert.Same(gun, ItemIn("Slot4"));
        Assert.Null(Game.Player.InventoryHoverItem);
    }

    [Fact]
    public void ASlotTakesItsOwnTypeOrAnyWhenGeneral()
    {
        using Game game = new Game();
        game.Land();
        // The Slot1 item is refused by the gun, helmet and oxygen slots and is then taken by
        // SlotSword; the general Slot8 takes it too, with the same ItemType.
        game.Run("key I", "ui Slot1", "ui SlotGun", "ui SlotHelmet", "ui SlotOxygen");
        Assert.Null(ItemIn("SlotGun"));
        Assert.Null(ItemIn("SlotHelmet"));
        Assert.Null(ItemIn("SlotOxygen"));
        game.Run("ui SlotSword");
        Assert.Equal(7, ItemIn("SlotSword").ItemType);
        game.Run("ui SlotSword", "ui Slot8");
        Assert.Equal(7, ItemIn("Slot8").ItemType);
    }

    [Fact]
    public void TotalDefenceSumsTheEquippedArmourPerElement()
    {
        using Game game = new Game();
        game.Land();
        // Slot4's item is given type 1 so it can go in SlotShield; the float sums are compared to
        // 3 decimal places.
        ItemIn("Slot4").ItemType = 1;
        game.Run("key I", "ui Slot3", "ui SlotHelmet", "ui Slot4", "ui SlotShield", "key I");
        InventoryItemScript helmet = ItemIn("SlotHelmet");
        InventoryItemScript shield = ItemIn("SlotShield");
        Assert.Equal(helmet.Defence + shield.Defence, Game.Player.TotalDefencePoints, 3);
        Assert.Equal(helmet.DefencePoison + shield.DefencePoison, Game.Player.TotalDefencePoison, 3);
        Assert.Equal(helmet.DefenceIce + shield.DefenceIce, Game.Player.TotalDefenceIce, 3);
        Assert.Equal(helmet.DefenceFire + shield.DefenceFire, Game.Player.TotalDefenceFire, 3);
        Assert.Equal(helmet.DefenceLightning + shield.DefenceLightning, Game.Player.TotalDefenceLightning, 3);
    }

    [Fact]
    public void ADroppedItemLiesInACrateUntilThePlayerTouchesIt()
    {
        using Game game = new Game();
        game.Land();
        GameObject sword = Game.Get<InventorySlotScript>("Slot1").Item;
        // Button 1 with the item held drops it into ItemCrate0; touching the crate returns it to
        // the hand and removes the crate.
        game.Run("key I", "ui Slot1", "click 1");
        Assert.Null(Game.Player.InventoryHoverItem);
        Assert.Same(sword, Game.Get<PhysicalItemScript>("ItemCrate0").Item);
        game.Run("touch ItemCrate0 Player");
        Assert.Same(sword, Game.Player.InventoryHoverItem);
        Assert.Null(Game.Find("ItemCrate0"));
    }

    [Fact]
    public void DamageWearsTheArmourUntilItBreaks()
    {
        using Game game = new Game();
        game.Land();
        game.Run("key I", "ui Slot3", "ui SlotHelmet", "key I");
        HealthbarScript durability = ItemIn("SlotHelmet").DurabilityHealthbar.GetComponent<HealthbarScript>();
        float full = durability.Health;
        // Ten points of damage to the player wear the helmet by 10 × 0.2 = 2.
        Game.Player.Healthbar.GetComponent<HealthbarScript>().Damage(10, 0, 0, 0, 0);
        Assert.Equal(full - 10 * 0.2f, durability.Health, 3);

        // At 0.05 durability the helmet breaks within run 2, which empties the slot and hides the
        // sprite.
        durability.Health = 0.05f;
        game.Run("run 2");
        Assert.Null(ItemIn("SlotHelmet"));
        Assert.False(Game.Find("PlayerHelmetSprite").activeSelf);
    }

    [Fact]
    public void NumberKeysSelectTheSwordOrTheGun()
    {
        using Game game = new Game();
        game.Land();
        // Alpha2 selects weapon slot 1 and Alpha1 weapon slot 0.
        game.Run("key Alpha2");
        Assert.Equal(1, Game.Player.CurrentWeaponSlot);
        game.Run("key Alpha1");
        Assert.Equal(0, Game.Player.CurrentWeaponSlot);
    }
}
