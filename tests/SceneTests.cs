/*
 * Checks the state a new game starts in: the galaxy built, planet 0 current and visited, the
 * player in the ship beyond 1700 from the centre, the planet scene shown and no exception printed.
 */
using Xunit;

public class SceneTests
{
    [Fact]
    public void TheGameSetsItselfUpInOrbitOverPlanetZero()
    {
        using Game game = new Game();
        Assert.True(Game.Get<GalaxySpawner_SINGLE_>("GalaxySpawner").isgalaxycreated);
        Assert.Equal(0, Game.World.CurrentPlanetID);
        Assert.Equal("Planet0", Game.World.CurrPlanetController.name);
        Assert.True(Game.World.PlanetsVisited[0]);
        Assert.True(Game.World.PlayerInsideShip);
        Assert.True(Game.Find("Player").transform.position.magnitude > 1700);
        Assert.True(Game.Find("PlanetSceneStuff").activeSelf);
        Assert.False(Game.Find("GalaxySceneStuff").activeSelf);
        // Setup output is captured by the Game's redirected console.
        Assert.False(game.Printed("Exception"));

        // A quoted name with a space, given no value, is looked up whole.
        Assert.Equal("no object named Slot Three", Assert.Throws<System.ArgumentException>(() => game.Run("ui \"Slot Three\"")).Message);
    }
}
