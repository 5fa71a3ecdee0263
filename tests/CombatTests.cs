using UnityEngine;
using Xunit;

public class CombatTests
{
    static void Equip(Game game, string slot, string box)
    {
        // The inventory is closed again at the end so time runs for the fight that follows.
        game.Run("key I", "ui " + slot, "ui " + box, "key I");
    }

    static InventoryItemScript ItemIn(string slot)
    {
        return Game.Get<InventorySlotScript>(slot).Item.GetComponent<InventoryItemScript>();
    }

    static HealthbarScript Bar(GameObject bar)
    {
        return bar.GetComponent<HealthbarScript>();
    }

    [Fact]
    public void SpawnedEnemiesTakeHitsDieAndPayXPAndGold()
    {
        using Game game = new Game();
        game.Land();
        // Walker0 exists by this frame, and touching the player must not print an exception.
        game.Run("run 287", "touch Walker0 Player", "run 15");
        Assert.False(game.Printed("Exception"));
        Enemy2dScript walker = Game.Get<Enemy2dScript>("Walker0");
        Assert.InRange(walker.EnemyLevel, 1, 7);
        Assert.Equal("LVL " + walker.EnemyLevel, Game.Text("Walker0/WalkerLevel"));
        HealthbarScript health = Bar(walker.Healthbar);
        // Max health is 20 per level, so levels 1 to 7 give 20 to 140.
        Assert.Equal(walker.EnemyLevel * 20, health.MaxHealth);

        game.Run("click 0");
        Assert.True(Game.Find("SwordHitbox").activeSelf);
        float before = health.Health;
        game.Run("enter Walker0 SwordHitbox");
        // A swing with no sword equipped takes 2 health per hit.
        Assert.Equal(before - 2, health.Health);

        health.Health = 0;
        game.Run("run 1");
        Assert.Null(Game.Find("Walker0"));
        Assert.NotNull(Game.Find("Explosion0"));
        Assert.Equal(walker.XPWorth, Game.Player.PlayerXP);
        Assert.Equal(walker.GoldWorth, Game.Player.GetGold());
    }

    [Fact]
    public void SpawnersStopAtTheirMaximumCount()
    {
        using Game game = new Game();
        game.Land();
        game.Run("run 1300");
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy2d").Length);
    }

    [Fact]
    public void ASwordHitDealsItsDamagesLessTheEnemysDefenceAndWearsTheSword()
    {
        using Game game = new Game();
        game.Land();
        Equip(game, "Slot1", "SlotSword");
        game.Run("run 302", "click 0");
        Enemy2dScript walker = Game.Get<Enemy2dScript>("Walker0");
        // Defence acts per thousand, so 500 halves the hit: a sword of 40 damage takes 20.
        walker.TotalDefencePoints = 500;
        InventoryItemScript sword = ItemIn("SlotSword");
        HealthbarScript durability = Bar(sword.DurabilityHealthbar);
        HealthbarScript health = Bar(walker.Healthbar);
        HealthbarScript poison = Bar(walker.PoisonBuildupBar);
        // Health is raised to 1000 so the hit cannot kill and the loss can be measured.
        health.MaxHealth = health.Health = 1000;
        poison.MaxHealth = 1000;
        float before = poison.Health;
        float wear = durability.Health;

        game.Run("enter Walker0 SwordHitbox");
        Assert.Equal(1000 - sword.Damage * 0.5f, health.Health, 2);
        // Poison gains the sword's poison damage but drains by 1000 / 25 / 60 ≈ 0.67 in the same
        // frame, never below 0.
        Assert.Equal(System.Math.Max(0, before + sword.DamagePoison - poison.MaxHealth / 25 / 60), poison.Health, 1);
        // Each hit wears the sword by 10 × 0.2 = 2.
        Assert.Equal(wear - 10 * 0.2f, durability.Health, 2);
    }

    [Fact]
    public void TheGunFiresABulletThatHurtsAnEnemyOrGoesAfterItsTime()
    {
        using Game game = new Game();
        game.Land();
        Equip(game, "Slot2", "SlotGun");
        // Alpha2 selects the gun, and the shot leaves at speed 300 toward the mouse.
        game.Run("run 302", "key Alpha2", "mouse 1500 540", "click 0");
        Assert.Equal(300, Game.Get<Rigidbody2D>("Bullet0").velocity.magnitude, 0);
        HealthbarScript health = Bar(Game.Get<Enemy2dScript>("Walker0").Healthbar);
        health.MaxHealth = health.Health = 1000;
        game.Run("touch Walker0 Bullet0");
        Assert.Equal(1000 - ItemIn("SlotGun").Damage, health.Health, 2);
        Assert.Null(Game.Find("Bullet0"));

        game.Run("click 0");
        Assert.NotNull(Game.Find("Bullet1"));
        // 1200 frames outlast the bullet's lifetime when it hits nothing.
        game.Run("run 1200");
        Assert.Null(Game.Find("Bullet1"));
    }

    [Fact]
    public void AnEnemysTouchDealsItsDamageLessThePlayersDefenceAndWearsTheArmour()
    {
        using Game game = new Game();
        game.Land();
        Equip(game, "Slot3", "SlotHelmet");
        game.Run("run 302");
        Game.Get<Enemy2dScript>("Walker0").Damage = 50;
        HealthbarScript durability = Bar(ItemIn("SlotHelmet").DurabilityHealthbar);
        float wear = durability.Health;
        float defence = Game.Player.TotalDefencePoints;
        float before = Bar(Game.Player.Healthbar).Health;

        game.Run("touch Walker0 Player");
        // Damage is scaled by (1000 - defence) / 1000, so 50 against 100 defence takes 45.
        Assert.Equal(before - 50 * (1000 - defence) / 1000, Bar(Game.Player.Healthbar).Health, 2);
        // Armour wears 0.2 per point of damage before defence: 50 gives 10.
        Assert.Equal(wear - 50 * 0.2f, durability.Health, 2);
    }

    [Fact]
    public void FullBuildupsBurnSlowAndStrike()
    {
        using Game game = new Game();
        game.Land();
        HealthbarScript health = Bar(Game.Player.Healthbar);
        HealthbarScript poison = Bar(Game.Player.PoisonBuildupBar);
        // Pushing the bar over its maximum completes the buildup on the next frame.
        poison.Health = poison.MaxHealth + 10;
        game.Run("run 1");
        Assert.True(poison.BuildupComplete);
        game.Run("run 60");
        // One second of full poison takes 5% of 100 health, and the buildup then starts to drain.
        Assert.Equal(95, health.Health, 1);
        Assert.True(poison.Health < poison.MaxHealth);

        Transform player = Game.Find("Player").transform;
        Bar(Game.Player.IceBuildupBar).Health = 110;
        game.Run("run 1");
        Vector3 start = player.position;
        game.Run("axis Horizontal 1", "run 1");
        // With full ice, a frame of full input moves the player only 0.5.
        Assert.Equal(0.5f, (player.position - start).magnitude, 2);
        // The axis is released so drift cannot affect the lightning part.
        game.Run("axis Horizontal 0");

        // Health is reset to 100 because the poison took 5; a lightning strike then halves it.
        health.Health = 100;
        HealthbarScript lightning = Bar(Game.Player.LightningBuildupBar);
        lightning.Health = 110;
        Assert.False(Game.Find("PlayerLightning").activeSelf);
        game.Run("run 1");
        Assert.True(Game.Find("PlayerLightning").activeSelf);
        Assert.Equal(50, health.Health, 1);
        Assert.Equal(0, lightning.Health);
        // The strike also empties the lightning bar and raises fire buildup above 30.
        Assert.True(Bar(Game.Player.FireBuildupBar).Health > 30);
    }

    [Fact]
    public void AnEnemysFullPoisonTakesFivePercentOfItsHealthEachSecond()
    {
        using Game game = new Game();
        game.Land();
        game.Run("run 302");
        Enemy2dScript walker = Game.Get<Enemy2dScript>("Walker0");
        HealthbarScript health = Bar(walker.Healthbar);
        health.MaxHealth = health.Health = 1000;
        Bar(walker.PoisonBuildupBar).Health = Bar(walker.PoisonBuildupBar).MaxHealth + 10;
        // 61 frames cover the frame that completes the buildup plus one second: 1000 loses 50.
        game.Run("run 61");
        Assert.Equal(950, health.Health, 1);
    }

    [Fact]
    public void EveryThousandXPIsALevelThatRaisesMaxHealth()
    {
        using Game game = new Game();
        // 2500 XP gives level 2, with 500 left to reach 3000.
        Game.Player.AddXPAndGold(2500, 0);
        game.Run("run 2");
        Assert.Equal(2, Game.Player.PlayerLevel);
        Assert.Equal(140, Bar(Game.Player.Healthbar).MaxHealth);
        Assert.Equal("Level 2 | XP Until Next Level Up: 500", Game.Text("LevelText"));
    }

    [Fact]
    public void DeathHalvesXPAndGoldAndLeavesWhatWasLostToPickUp()
    {
        using Game game = new Game();
        game.Land();
        Game.Player.AddXPAndGold(3000, 400);
        // The player walks away from the start so the death spot differs from StartPosition.
        game.Run("axis Horizontal 1", "run 20", "axis Horizontal 0", "key F");
        // Fire buildup is set to show that death clears it.
        Bar(Game.Player.FireBuildupBar).Health = 50;
        Bar(Game.Player.Healthbar).Health = 0;
        Vector3 died = Game.Find("Player").transform.position;
        game.Run("run 1");
        // Half of 3000 XP and 400 gold is kept, and the other half lies where the player died.
        Assert.Equal(1500, Game.Player.PlayerXP);
        Assert.Equal(200, Game.Player.GetGold());
        Assert.Equal(Game.Find("StartPosition").transform.position, Game.Find("Player").transform.position);
        Assert.Equal(0, Bar(Game.Player.FireBuildupBar).Health);
        game.Run("run 1");
        Assert.Equal("X 20", Game.Text("ConsumableQuantity0"));

        SimpleCollectableScript lost = Game.Get<SimpleCollectableScript>("XPCollectable0");
        Assert.Equal(died, lost.transform.position);
        Assert.Equal(1500, lost.XPAmount);
        Assert.Equal(200, lost.GoldAmount);
        game.Run("touch XPCollectable0 Player");
        Assert.Equal(3000, Game.Player.PlayerXP);
        Assert.Equal(400, Game.Player.GetGold());
        Assert.Null(Game.Find("XPCollectable0"));
    }

    [Fact]
    public void AGeyserSettlesOnTheFloorAndHurtsOnlyWhileVenting()
    {
        using Game game = new Game();
        game.Land();
        GeyserScript geyser = Game.Get<GeyserScript>("Geyser");
        game.Run("enter Geyser Floor");
        // The geyser loses its Rigidbody2D once it settles on the floor.
        Assert.Null(Game.Get<Rigidbody2D>("Geyser"));
        HealthbarScript health = Bar(Game.Player.Healthbar);
        geyser.IsVentOn = false;
        game.Run("enter Geyser Player");
        Assert.Equal(100, health.Health);
        geyser.IsVentOn = true;
        game.Run("enter Geyser Player");
        Assert.Equal(90, health.Health, 1);
    }

    [Fact]
    public void AnExplosionHurtsThePlayerOnlyWithinItsRadius()
    {
        using Game game = new Game();
        game.Land();
        Vector3 player = Game.Find("Player").transform.position;
        // 200 units away is out of the explosion's reach and 100 is within it; the second
        // explosion costs 30.
        Game.World.SpawnExplosion(Color.red, 500, player + new Vector3(200, 0, 0), 30, 0, 0, 0, 0, 150);
        Assert.Equal(100, Bar(Game.Player.Healthbar).Health);
        Game.World.SpawnExplosion(Color.red, 500, player + new Vector3(100, 0, 0), 30, 0, 0, 0, 0, 150);
        Assert.Equal(70, Bar(Game.Player.Healthbar).Health, 1);
        Assert.NotNull(Game.Find("Explosion1"));
    }

    [Fact]
    public void ASnakeHeadCountsItsTimeInTheFloorAndABurrowerOutOfItBlowsSnakesUp()
    {
        using Game game = new Game();
        game.Land();
        // The spawn frame is not fixed, so frames run one at a time until the burrower appears.
        while (Game.Find("Burrower0") == null)
        {
            game.Run("run 1");
        }
        game.Run("enter Burrower0/BurrowerHead Floor");
        Enemy2dScript snake = Game.Get<Enemy2dScript>("Snake0");
        game.Run("enter Snake0/SnakeHead Floor", "run 120");
        snakehead2d head = snake.SnakeHead.GetComponent<snakehead2d>();
        Assert.True(head.IsInFloor);
        // 120 frames in the floor bring the timer to at least 2.
        Assert.True(head.InFloorTimer >= 2);
        game.Run("exit Snake0/SnakeHead Floor");
        Assert.False(head.IsInFloor);

        // A burrower leaving the floor blows the snakes up.
        game.Run("exit Burrower0/BurrowerHead Floor");
        Assert.Null(Game.Find("Snake0"));
    }

    [Fact]
    public void MageProjectilesHurtThePlayerAndBreakOnTheSword()
    {
        using Game game = new Game();
        game.Land();
        // Two projectiles are needed: one for the player, one for the sword.
        while (Game.Find("SkyProjectile1") == null)
        {
            game.Run("run 1");
        }
        Enemy2dScript mage = Game.Get<MageProjectileScript>("SkyProjectile0").ParentMageEnemy.GetComponent<Enemy2dScript>();
        // Projectile damage comes from the mage that fired it, so 30 leaves 70.
        mage.Damage = 30;
        game.Run("enter SkyProjectile0 Player");
        Assert.Equal(70, Bar(Game.Player.Healthbar).Health, 1);
        Assert.Null(Game.Find("SkyProjectile0"));

        game.Run("click 0", "enter SkyProjectile1 SwordHitbox");
        Assert.Null(Game.Find("SkyProjectile1"));
        Assert.Equal(70, Bar(Game.Player.Healthbar).Health, 1);
    }

    [Fact]
    public void TheTeleporterAppearsByAFarPlayer()
    {
        using Game game = new Game();
        game.Land();
        game.Run("run 302");
        Vector3 player = Game.Find("Player").transform.position;
        Assert.True((Game.Find("Teleporter0").transform.position - player).magnitude < 150);
    }

    [Fact]
    public void CrawlersStickToTheFloorTheyTouch()
    {
        using Game game = new Game();
        game.Land();
        game.Run("run 302", "touch Crawler0 Floor");
        // The crawler loses its Rigidbody2D on touching the floor and must keep running for 30
        // frames without an exception.
        Assert.Null(Game.Get<Rigidbody2D>("Crawler0"));
        game.Run("run 30");
        Assert.False(game.Printed("Exception"));
    }
}
