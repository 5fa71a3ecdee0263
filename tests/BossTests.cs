using UnityEngine;
using Xunit;

public class BossTests
{
    [Fact]
    public void ABossPlanetBringsOutTheBossWhoseDefeatClearsTheMap()
    {
        using Game game = new Game();
        GlobalManager global = Game.Get<GlobalManager>("GlobalManager");
        // Planet1 starts as the boss planet; the same flag must read false once the boss is dead.
        Assert.True(Game.Get<Planetscript_SINGLE_>("Planet1").IsBoss1);
        game.TravelTo("Planet1");
        Enemy2dScript boss = Game.Get<Enemy2dScript>("Boss0");
        // The distance is taken before the 30 frames, so the later check proves the boss closed in
        // on the player.
        float far = (boss.transform.position - Game.Find("Player").transform.position).magnitude;
        game.Run("run 30");
        Assert.True((boss.transform.position - Game.Find("Player").transform.position).magnitude < far);
        Assert.Same(Game.Find("Planet1"), boss.ThisPlanet);
        Assert.Equal(100, boss.EnemyLevel);
        Assert.Equal("The Planet Eater", Game.Text("BossName"));
        Assert.NotNull(Game.Find("Explosive0"));

        // Health is set straight to zero, and one frame is enough for the death to be handled and
        // the boss removed.
        boss.Healthbar.GetComponent<HealthbarScript>().Health = 0;
        game.Run("run 1");
        Assert.Null(Game.Find("Boss0"));
        // The bosscoin reward varies, so any amount from 20 to 24 passes.
        Assert.InRange(Game.Player.GetBosscoins(), 20, 24);
        // A fresh game starts with no gold, so the total equals the boss's worth.
        Assert.Equal(boss.GoldWorth, Game.Player.GetGold());
        Assert.False(Game.Get<Planetscript_SINGLE_>("Planet1").IsBoss1);
        Assert.Equal(0, global.GetPlanetsWithBosses());
        Assert.True(global.HasClearedAllBossesOnTheMap);
        Assert.False(Game.Find("Planet1/PlanetCanvas/BossIcon").activeSelf);
    }

    [Fact]
    public void TheResummonButtonOpensOnceTheMapIsClearAndCostsTwentyThousandGold()
    {
        using Game game = new Game();
        game.Run("key I", "ui ResummonButton");
        Assert.True(game.Printed("ResummonButton is not interactable"));

        Game.Get<Planetscript_SINGLE_>("Planet1").IsBoss1 = false;
        Game.Get<GlobalManager>("GlobalManager").UpdateGalaxymapUI();
        game.Run("run 1");
        Assert.True(Game.Get<UnityEngine.UI.Button>("ResummonButton").interactable);
        Assert.False(Game.Find("CannotResummonText").activeSelf);

        // 19999 is one short of the 20000 price, so no boss appears and no gold is taken.
        Game.Player.AddXPAndGold(0, 19999);
        game.Run("ui ResummonButton");
        Assert.Null(Game.Find("Boss0"));
        Assert.Equal(19999, Game.Player.GetGold());

        Game.Player.AddXPAndGold(0, 1);
        game.Run("ui ResummonButton");
        Assert.NotNull(Game.Find("Boss0"));
        Assert.Equal(0, Game.Player.GetGold());
        // The resummoned boss comes out on Planet0, not on Planet1.
        Assert.True(Game.Get<Planetscript_SINGLE_>("Planet0").IsBoss1);
    }

    [Fact]
    public void SkinsAreBoughtWithBosscoinsThenChosenFree()
    {
        using Game game = new Game();
        GlobalManager global = Game.Get<GlobalManager>("GlobalManager");
        Assert.Equal("Ship Skin Blue (20 bosscoins)", Game.Text("ShipSkinButton1Text"));
        // 19 is one short of the 20-coin price on the button, so the purchase is refused.
        Game.Player.AddBosscoins(19);
        game.Run("key I", "ui ShipSkinButton1");
        Assert.False(global.PurchasedShipSkins[1]);
        Assert.Equal(0, global.CurrentShipSkin);

        Game.Player.AddBosscoins(6);
        game.Run("ui ShipSkinButton1", "run 1");
        // 19 + 6 = 25 coins, less the 20-coin price, leaves 5.
        Assert.Equal(5, Game.Player.GetBosscoins());
        Assert.True(global.PurchasedShipSkins[1]);
        Assert.Equal("Ship Skin Blue", Game.Text("ShipSkinButton1Text"));
        Assert.True(Game.Find("ShipSkinButton1Selected").activeSelf);
        Assert.False(Game.Find("ShipSkinButton0Selected").activeSelf);
        Assert.True(Game.Find("Ship1").activeSelf);
        Assert.False(Game.Find("Ship0").activeSelf);

        // Owned skins switch for nothing, and the last one picked stays selected.
        game.Run("ui ShipSkinButton0", "ui ShipSkinButton1", "run 1");
        Assert.Equal(5, Game.Player.GetBosscoins());
        Assert.Equal(1, global.CurrentShipSkin);

        // 5 + 15 = 20 pays for player skin 2 exactly, leaving 0.
        Game.Player.AddBosscoins(15);
        game.Run("ui PlayerSkinButton2", "run 1");
        Assert.Equal(0, Game.Player.GetBosscoins());
        Assert.Same(Game.Find("PlayerSkin2"), Game.Player.WalkStickMan);
        Assert.True(Game.Find("PlayerSkin2").activeSelf);
        Assert.False(Game.Find("PlayerSkin0").activeSelf);
    }
}
