/*
 * Shop tests cover buying, selling, restocking, the potion refill and the consumable bar. ItemIn
 * returns a slot's raw GameObject, so tests can use == null, which Unity's overloaded == makes
 * true for destroyed objects, to check that a sold or replaced item was destroyed. Set writes a
 * private instance field by reflection.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    static GameObject ItemIn(string slot)
    {
        return Game.Get<InventorySlotScript>(slot).Item;
    }

    [Fact]
    public void ThePlayerBuysAndSellsInTheShop()
    {
        using Game game = new Game();
        game.Land();
        // The shop slots can be clicked only with the player in ShipRegion and the inventory open.
        game.Run("enter ShipRegion Player", "key I", "stay ShipRegion Player");
        GameObject offer = ItemIn("Shop1");
        int price = offer.GetComponent<InventoryItemScript>().GoldValue;
        Assert.True(price > 0);

        // With 0 gold, buying prints how much more gold is needed and leaves the offer where it
        // is.
        game.Run("ui Shop1");
        Assert.True(game.Printed("Not Enough gold to buy shop item, need " + price + " More"));
        Assert.Equal(0, Game.Player.GetGold());
        Assert.Same(offer, ItemIn("Shop1"));

        // With price + 50 gold, the buy leaves 50, puts the offer in the hand and fills the slot
        // with a new item a frame later.
        Game.Player.AddXPAndGold(0, price + 50);
        game.Run("ui Shop1");
        Assert.Equal(50, Game.Player.GetGold());
        Assert.Same(offer, Game.Player.InventoryHoverItem);
        game.Run("run 1");
        Assert.NotNull(ItemIn("Shop1"));
        Assert.NotSame(offer, ItemIn("Shop1"));

        // Selling the held item adds its price back, giving 50 + price, and destroys it.
        game.Run("ui Sell", "run 1");
        Assert.Equal(50 + price, Game.Player.GetGold());
        Assert.Null(Game.Player.InventoryHoverItem);
        Assert.True(offer == null);
        Assert.True(ItemIn("Sell") == null);
    }

    [Fact]
    public void EveryBuySlotHoldsAnItemNearThePlayersLevelAndRefreshReplacesThem()
    {
        using Game game = new Game();
        GameObject[] before = new GameObject[4];
        // Each of the four shop slots starts with an item of level 0 to PlayerLevel + 8.
        for (int i = 0; i < 4; i++)
        {
            before[i] = ItemIn("Shop" + (i + 1));
            int level = before[i].GetComponent<InventoryItemScript>().ItemLevel;
            Assert.InRange(level, 0, Game.Player.PlayerLevel + 8);
        }
        // RefreshButton destroys every offer and puts a new item in each slot.
        game.Run("key I", "ui RefreshButton");
        for (int i = 0; i < 4; i++)
        {
            Assert.NotNull(ItemIn("Shop" + (i + 1)));
            Assert.NotSame(before[i], ItemIn("Shop" + (i + 1)));
            Assert.True(before[i] == null);
        }
    }

    [Fact]
    public void ThePotionsButtonRefillsOnlyForAThousandGold()
    {
        using Game game = new Game();
        game.Land();
        // Two potions, run 400 apart to clear the cooldown, take the count from 20 to 18.
        game.Run("key F", "run 400", "key F", "run 1");
        Assert.Equal("X 18", Game.Text("ConsumableQuantity0"));
        Game.Player.AddXPAndGold(0, 999);
        // At 999 gold the button does nothing; at exactly 1000 it restores 20 and takes all the
        // gold.
        game.Run("enter ShipRegion Player", "key I", "stay ShipRegion Player", "ui PotionsButton", "run 1");
        Assert.Equal("X 18", Game.Text("ConsumableQuantity0"));
        Assert.Equal(999, Game.Player.GetGold());
        Game.Player.AddXPAndGold(0, 1);
        game.Run("ui PotionsButton", "run 1");
        Assert.Equal("X 20", Game.Text("ConsumableQuantity0"));
        Assert.Equal(0, Game.Player.GetGold());
    }

    [Fact]
    public void QMovesTheHighlightRoundTheConsumables()
    {
        using Game game = new Game();
        Assert.True(Game.Find("ConsumableHighlight0").activeSelf);
        // Q steps the highlight through three consumables and wraps, 0 to 1 to 2 to 0.
        game.Run("key Q", "run 1");
        Assert.True(Game.Find("ConsumableHighlight1").activeSelf);
        Assert.False(Game.Find("ConsumableHighlight0").activeSelf);
        game.Run("key Q", "key Q", "run 1");
        Assert.True(Game.Find("ConsumableHighlight0").activeSelf);
        Assert.Equal("X 10", Game.Text("ConsumableQuantity1"));
    }

    [Fact]
    public void AHealthPotionHealsHalfUpToTheMaxThenWaitsForItsCooldown()
    {
        using Game game = new Game();
        game.Land();
        HealthbarScript health = Game.Player.Healthbar.GetComponent<HealthbarScript>();
        HealthbarScript poison = Game.Player.PoisonBuildupBar.GetComponent<HealthbarScript>();
        // From 20, a potion heals 50, half of the max 100, to reach 70; after the cooldown a
        // potion from 70 stops at the max of 100.
        health.Health = 20;
        game.Run("key F", "run 1");
        Assert.Equal(70, health.Health);
        Assert.True(poison.Health > 40);
        Assert.Equal("X 19", Game.Text("ConsumableQuantity0"));

        // A second press within the cooldown changes neither health nor the count.
        game.Run("key F", "run 1");
        Assert.Equal(70, health.Health, 0);
        Assert.Equal("X 19", Game.Text("ConsumableQuantity0"));

        game.Run("run 400", "key F", "run 1");
        Assert.Equal(100, health.Health);
        Assert.Equal("X 18", Game.Text("ConsumableQuantity0"));
    }

    [Fact]
    public void AStatusCureClearsTheBuildupsAndARepairKitRestoresDurability()
    {
        using Game game = new Game();
        game.Land();
        // The sword is equipped so that the repair kit has durability to restore.
        game.Run("key I", "ui Slot1", "ui SlotSword", "key I");
        HealthbarScript durability = Game.Get<InventorySlotScript>("SlotSword").Item.GetComponent<InventoryItemScript>().DurabilityHealthbar.GetComponent<HealthbarScript>();
        Game.Player.IceBuildupBar.GetComponent<HealthbarScript>().Health = 50;
        Game.Player.FireBuildupBar.GetComponent<HealthbarScript>().Health = 50;
        // The first Q moves the highlight to the status cure, which clears both buildups; the Q at
        // the next step moves it to the repair kit.
        game.Run("key Q", "key F");
        Assert.Equal(0, Game.Player.IceBuildupBar.GetComponent<HealthbarScript>().Health);
        Assert.Equal(0, Game.Player.FireBuildupBar.GetComponent<HealthbarScript>().Health);

        durability.Health = 1;
        game.Run("run 400", "key Q", "key F", "run 1");
        Assert.Equal(durability.MaxHealth, durability.Health);
        Assert.Equal("X 2", Game.Text("ConsumableQuantity2"));

        // With ItemRepairKits set to 0, F leaves the durability at 1.
        Set(Game.Player, "ItemRepairKits", 0);
        durability.Health = 1;
        game.Run("run 400", "key F");
        Assert.Equal(1, durability.Health);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }
}
