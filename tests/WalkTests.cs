/*
 * Walk tests cover the player on a planet surface: landing, walking, jumping, wind, camera zoom,
 * teleporters, clouds, the background star and the cursor. Along takes the dot product of a 2D
 * vector with the x and y of a direction; with the player's unit up it measures how far a
 * velocity, or a normalized position, points along that up.
 */
using UnityEngine;
using Xunit;

public class WalkTests
{
    static float Along(Vector2 velocity, Vector3 up)
    {
        return velocity.x * up.x + velocity.y * up.y;
    }

    [Fact]
    public void ThePlayerLandsAndWalksAlongTheSurface()
    {
        using Game game = new Game();
        Transform player = Game.Find("Player").transform;
        // Moving sideways in orbit first puts the ship over a new point, so the check shows that
        // landing keeps the player on the ship's bearing.
        game.Run("axis Horizontal 1", "run 20", "axis Horizontal 0");
        Vector3 orbit = player.position.normalized;
        game.Land();
        Assert.False(Game.World.PlayerInsideShip);
        // Set down below the ship, lifted 100 along its up.
        Assert.Equal(orbit.x, player.position.normalized.x, 3);
        // The player stands 1150 from the centre, inside the 1700 orbit, the ship is hidden and
        // the camera size drops to 180.
        Assert.Equal(1150, player.position.magnitude, 0);
        Assert.True(player.position.magnitude < 1700);
        Assert.False(Game.Find("Ship0").activeSelf);
        Assert.Equal(180, Game.Get<Camera>("MainCamera").orthographicSize);

        Vector3 start = player.position;
        game.Run("axis Horizontal 1", "run 30");
        Assert.True((player.position - start).magnitude > 100);
        // A dot product above 0.999 between the position's direction and up shows the player still
        // stands upright on the curve after walking.
        Assert.True(Along(player.position.normalized, player.up) > 0.999f);
        Assert.True(Game.Player.IsFaceRight);
        Assert.True(Game.Get<SpriteAnimator>("PlayerSkin0").IsPlay);
        // Planet 0 is on square 7: the footsteps of squares 1, 4 and 7.
        Assert.True(Game.Get<AudioSource>("Step3a").isPlaying || Game.Get<AudioSource>("Step3b").isPlaying);

        // Walking left flips the player with a negative x scale.
        game.Run("axis Horizontal -1", "run 1");
        Assert.False(Game.Player.IsFaceRight);
        Assert.True(player.localScale.x < 0);

        game.Run("axis Horizontal 0", "run 1");
        Assert.False(Game.Get<SpriteAnimator>("PlayerSkin0").IsPlay);
        Assert.False(Game.Get<AudioSource>("Step3a").isPlaying || Game.Get<AudioSource>("Step3b").isPlaying);
    }

    [Fact]
    public void AJumpPushesAlongUpOnceUntilThePlayerLands()
    {
        using Game game = new Game();
        game.Land();
        Rigidbody2D body = Game.Get<Rigidbody2D>("Player");
        Vector3 up = Game.Find("Player").transform.up;

        float before = Along(body.velocity, up);
        // A jump adds more than 50 along up; a second press in the air adds nothing, since the
        // speed along up has fallen, and touching Floor allows another jump.
        game.Run("key Space");
        Assert.True(Along(body.velocity, up) - before > 50);

        before = Along(body.velocity, up);
        game.Run("key Space");
        Assert.True(Along(body.velocity, up) < before);

        game.Run("touch Player Floor");
        before = Along(body.velocity, up);
        game.Run("key Space");
        Assert.True(Along(body.velocity, up) - before > 50);
    }

    [Fact]
    public void WindDriftsThePlayerOnlyOnAWindyPlanet()
    {
        using Game game = new Game();
        game.Land();
        Transform player = Game.Find("Player").transform;
        Vector3 start = player.position;
        game.Run("run 10");
        // On planet 0 there is no high wind, and the player moves less than 0.01.
        Assert.Equal(0, Game.World.IsHighWindInt);
        Assert.True((player.position - start).magnitude < 0.01f);

        Planetscript_SINGLE_ planet = Game.Get<Planetscript_SINGLE_>("Planet0");
        // After planet 0 is given attribute 1 and square 3 and rebuilt by CreateWorldFromMap, high
        // wind is on, the player drifts more than 5, and the wind and lava sounds play.
        planet.PlanetRandAttribute = 1;
        planet.CurrentHabitabilitySquare = 3;
        Game.World.CreateWorldFromMap(planet.gameObject);
        game.Run("run 10");
        Assert.Equal(1, Game.World.IsHighWindInt);
        Assert.True((player.position - start).magnitude > 5);
        Assert.True(Game.Get<AudioSource>("WindSound").isPlaying);
        Assert.True(Game.Get<AudioSource>("LavaSound").isPlaying);
    }

    [Fact]
    public void TheCameraZoomsWithinItsLimitsButNotInBuildMode()
    {
        using Game game = new Game();
        game.Land();
        Camera camera = Game.Get<Camera>("MainCamera");
        // Scrolling in takes 20 off the size per run step, 180 to 160 after one, and stops at 60;
        // scrolling out stops at 500; build mode ignores the scroll.
        game.Run("axis \"Mouse ScrollWheel\" 1", "run 1");
        Assert.Equal(160, camera.orthographicSize);
        game.Run("run 20");
        Assert.Equal(60, camera.orthographicSize);
        game.Run("axis \"Mouse ScrollWheel\" -1", "run 40");
        Assert.Equal(500, camera.orthographicSize);

        Game.Player.SetBuildModeOnButton();
        game.Run("axis \"Mouse ScrollWheel\" 1", "run 5");
        Assert.Equal(500, camera.orthographicSize);
    }

    [Fact]
    public void ATeleporterPadTakesThePlayerToTheOtherPad()
    {
        using Game game = new Game();
        game.Land();
        // Touching either pad sends the player to the other, whichever name comes first in touch.
        game.Run("touch TeleportPad1 Player");
        Assert.Equal(Game.Find("TeleportPad2").transform.position, Game.Find("Player").transform.position);
        game.Run("touch Player TeleportPad2");
        Assert.Equal(Game.Find("TeleportPad1").transform.position, Game.Find("Player").transform.position);
    }

    [Fact]
    public void CloudsComeBackOnAPlanetOffSquaresSevenToNineAndDriftRoundIt()
    {
        using Game game = new Game();
        // Clouds stay hidden on planet 0; on Planet2, on square 3, they show and circle at a fixed
        // distance from the centre.
        GameObject cloud = Game.Find("Cloud0");
        Assert.False(cloud.activeSelf);

        game.TravelTo("Planet2");
        Assert.Equal(3, Game.Get<Planetscript_SINGLE_>("Planet2").CurrentHabitabilitySquare);
        game.Land();
        Vector3 start = cloud.transform.position;
        game.Run("run 30");
        Assert.True(cloud.activeInHierarchy);
        Assert.NotEqual(start, cloud.transform.position);
        Assert.Equal(start.magnitude, cloud.transform.position.magnitude, 1);

        // The player boards before TravelTo because the map is reached by flying up in the ship.
        game.Run("enter ShipRegion Player", "key E", "exit ShipRegion Player");
        game.TravelTo("Planet0");
        Assert.False(cloud.activeSelf);
    }

    [Fact]
    public void TheBackgroundStarFollowsTheCameraAndTheCursorTheMouse()
    {
        using Game game = new Game();
        game.Land();
        // With the mouse at (100, 200), Cursor sits at (120, 180, 9.5), offset by +20 in x and −20
        // in y, and BackgroundStar keeps the camera's x and y at depth 20000.
        game.Run("mouse 100 200", "run 5");
        Vector3 camera = Game.Find("MainCamera").transform.position;
        Assert.Equal(new Vector3(camera.x, camera.y, 20000), Game.Find("BackgroundStar").transform.position);
        Assert.Equal(new Vector3(120, 180, 9.5f), Game.Find("Cursor").transform.position);

        // Escape shows the system cursor and Escape again hides it.
        game.Run("key Escape", "run 1");
        Assert.True(Cursor.visible);
        game.Run("key Escape", "run 1");
        Assert.False(Cursor.visible);
    }
}
