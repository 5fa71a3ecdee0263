/*
 * Ship tests cover boarding and flying between planets, oxygen, and rebuilding the galaxy from a
 * seed. OxygenBar reads the player's oxygen HealthbarScript. Galaxy writes each planet of each
 * star system as one string of ID, habitability square, random attribute, boss flag and position,
 * so two lists compare equal only when all of these match in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShipTests
{
    static HealthbarScript OxygenBar
    {
        get { return Game.Player.OxygenBar.GetComponent<HealthbarScript>(); }
    }

    static List<string> Galaxy()
    {
        List<string> planets = new List<string>();
        foreach (GameObject star in Game.Get<GalaxySpawner_SINGLE_>("GalaxySpawner").stars)
        {
            foreach (GameObject canvas in star.GetComponent<Starsystemscript_SINGLE_>().PlanetCanvases)
            {
                Planetscript_SINGLE_ planet = canvas.transform.parent.GetComponent<Planetscript_SINGLE_>();
                planets.Add(planet.ThisPlanetID + ":" + planet.CurrentHabitabilitySquare + ":" + planet.PlanetRandAttribute + ":" + planet.IsBoss1 + ":" + planet.transform.position);
            }
        }
        return planets;
    }

    [Fact]
    public void ThePlayerBoardsFliesToTheMapAndLandsOnAnotherPlanet()
    {
        using Game game = new Game();
        game.Land();
        // Entering ShipRegion shows PressE; E boards the ship, setting the player at OrbitDistance
        // from the centre and the camera size to 5000.
        game.Run("enter ShipRegion Player", "run 1");
        Assert.True(Game.Find("PressE").activeSelf);
        game.Run("key E", "exit ShipRegion Player");
        Assert.False(Game.Find("PressE").activeSelf);
        Assert.True(Game.World.PlayerInsideShip);
        Assert.Equal(Game.World.OrbitDistance, Game.Find("Player").transform.position.magnitude, 0);
        Assert.True(Game.Find("Ship0").activeSelf);
        Assert.Equal(5000, Game.Get<Camera>("MainCamera").orthographicSize);

        // Flying up for run 60 reaches the galaxy map and starts its music; Checkmark0 shows
        // because planet 0 is visited.
        game.Run("axis Vertical 1", "run 60", "axis Vertical 0");
        Assert.True(Game.Find("GalaxySceneStuff").activeSelf);
        Assert.False(Game.Find("PlanetSceneStuff").activeSelf);
        Assert.True(Game.Get<AudioSource>("PlanetSelectMusic").isPlaying);
        Assert.True(Game.Find("Checkmark0").activeSelf);
        Assert.False(Game.Find("Checkmark3").activeSelf);

        // Clicking the hovered Planet3 flies there, marks it visited and puts the player back in
        // orbit.
        game.Run("hover Planet3", "click 0", "hover");
        Assert.Equal(3, Game.World.CurrentPlanetID);
        Assert.True(Game.World.PlanetsVisited[3]);
        Assert.True(Game.Find("PlanetSceneStuff").activeSelf);
        Assert.False(Game.Find("GalaxySceneStuff").activeSelf);
        Assert.False(Game.Get<AudioSource>("PlanetSelectMusic").isPlaying);
        Assert.Equal(Game.World.OrbitDistance, Game.Find("Player").transform.position.magnitude, 0);

        // In debug mode, V opens the galaxy map, where Checkmark3 now shows, and V again returns
        // to the planet.
        Game.Get<GlobalManager>("GlobalManager").IsDebugMode = true;
        game.Run("key V", "run 1");
        Assert.True(Game.Find("Checkmark3").activeSelf);
        game.Run("key V");
        Assert.True(Game.Find("PlanetSceneStuff").activeSelf);
    }

    [Fact]
    public void AnEquippedTankRefillsTheBarAndRunsDown()
    {
        using Game game = new Game();
        game.Land();
        game.Run("key I", "ui Slot4", "ui SlotOxygen", "key I");
        InventoryItemScript tank = Game.Get<InventorySlotScript>("SlotOxygen").Item.GetComponent<InventoryItemScript>();
        float full = tank.Oxygen;
        // With the tank equipped, run 60 leaves the bar full and costs the tank 1; the text shows
        // whole minutes as Oxygen / 60, so 599 gives 9.
        game.Run("run 60");
        Assert.Equal(OxygenBar.MaxHealth, OxygenBar.Health, 1);
        Assert.Equal(full - 1, tank.Oxygen, 1);
        Assert.EndsWith(" / " + tank.StartOxygen, Game.Text("OxygenText"));
        Assert.StartsWith("Oxygen Mins: " + (int)(tank.Oxygen / 60) + " Seconds: ", Game.Text("OxygenText"));
    }

    [Fact]
    public void WithNoTankTheBarDrainsThenHurtsAndTheShipRegionRefillsIt()
    {
        using Game game = new Game();
        game.Land();
        // Without a tank the bar itself loses 1 over run 60; from 0.5 it empties, and by run 92
        // the player's health has fallen to 95.
        Assert.Equal("No Oxygen Tank", Game.Text("OxygenText"));
        float before = OxygenBar.Health;
        game.Run("run 60");
        Assert.Equal(before - 1, OxygenBar.Health, 1);
        OxygenBar.Health = 0.5f;
        game.Run("run 92");
        Assert.True(OxygenBar.OxygenDepleted);
        Assert.Equal(95, Game.Player.Healthbar.GetComponent<HealthbarScript>().Health, 1);

        // Staying in ShipRegion refills the bar to its max.
        game.Run("stay ShipRegion Player");
        Assert.Equal(OxygenBar.MaxHealth, OxygenBar.Health, 1);
    }

    [Fact]
    public void TheSameSeedBuildsTheSameGalaxyAndANewSeedRebuildsIt()
    {
        List<string> first;
        // The first Game is disposed before the second is built, so both start from the same
        // default seed and must produce equal lists.
        using (new Game())
        {
            first = Galaxy();
            Assert.Equal(Scene.PlanetCount, first.Count);
        }
        using Game game = new Game();
        Assert.Equal(first, Galaxy());

        // Entering 42 in SeedField rebuilds the galaxy with GalaxyID 42, an empty entry keeps both
        // the galaxy and the ID, and 1 brings the first galaxy back.
        game.Run("axis Vertical 1", "run 60", "axis Vertical 0", "ui SeedField 42", "run 1");
        List<string> rebuilt = Galaxy();
        Assert.NotEqual(first, rebuilt);
        Assert.Equal(Scene.PlanetCount, rebuilt.Count);
        Assert.Equal(42, Game.Get<multiscenescript>("MultiSceneObject").GalaxyID);
        game.Run("ui SeedField", "run 1");
        Assert.Equal(rebuilt, Galaxy());
        Assert.Equal(42, Game.Get<multiscenescript>("MultiSceneObject").GalaxyID);

        game.Run("ui SeedField 1", "run 1");
        Assert.Equal(first, Galaxy());
    }
}
