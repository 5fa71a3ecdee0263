using UnityEngine;
using Xunit;

public class AutomationTests
{
    static void Scroll(Game game, int notches)
    {
        game.Run("axis \"Mouse ScrollWheel\" 1", "run " + notches, "axis \"Mouse ScrollWheel\" 0");
    }

    static void Connect(Game game, string from, string to)
    {
        game.Run("hover " + from, "click 0", "hover " + to, "click 0", "hover");
    }

    static AutomationNodeScript Node(string path)
    {
        return Game.Get<AutomationNodeScript>(path);
    }

    [Fact]
    public void ThePlayerBuildsConnectsAndRunsAMetalMineAndATurret()
    {
        using Game game = new Game();
        game.Land();
        game.Run("key Z", "run 1");
        Assert.True(Game.Find("BuildMenu").activeSelf);
        Assert.Equal(0, Time.timeScale);

        game.Run("ui IceMineButton");
        Assert.True(Game.Player.IsBuildMode);
        Assert.False(Game.Find("BuildMenu").activeSelf);
        Scroll(game, 1);
        Assert.Equal(1, Game.Player.CurrentlySelectedMachine);
        game.Run("mouse 1000 540", "run 1");
        Assert.Equal(40 * 180 / 540f, Game.Find("MachineVisual1").transform.position.x, 2);
        Assert.Equal(1000000, Game.Find("MachineVisual0").transform.position.y);
        game.Run("click 0");
        AutomationModuleScript mine = Game.Get<AutomationModuleScript>("MetalMine0");
        Assert.Same(Game.Find("AutomationModulesParent").transform, mine.transform.parent);
        Assert.Equal(0, mine.ThisPlanetID);

        Scroll(game, 2);
        game.Run("mouse 900 540", "click 0", "key X");
        Assert.False(Game.Player.IsBuildMode);
        AutomationModuleScript turret = Game.Get<AutomationModuleScript>("Turret0");

        Connect(game, "MetalMine0/OutNode", "Turret0/InNode");
        Assert.True(Node("MetalMine0/OutNode").HasConnection);
        Assert.True(Node("Turret0/InNode").HasConnection);
        Assert.Equal(Game.Find("Turret0/InNode").transform.position, Node("MetalMine0/OutNode").TheLineRenderer.Positions[1]);

        game.Run("run 60");
        Assert.Equal(0, mine.ThisMachineResources.MetalStorage.GetValue());
        Assert.True(turret.ThisMachineResources.MetalStorage.GetValue() > 0.9f);

        game.Run("run 300");
        Assert.NotNull(Game.Find("Bullet0"));
    }

    [Fact]
    public void TheBuildMenuOffersTheMinesThePlanetsSquareAllows()
    {
        using Game game = new Game();
        game.Land();
        Planetscript_SINGLE_ planet = Game.Get<Planetscript_SINGLE_>("Planet0");
        string[] mines = { "EnergyMine", "MetalMine", "IceMine" };
        bool[][] allowed =
        {
            new[] { true, false, true },
            new[] { true, true, false },
            new[] { false, false, true },
            new[] { false, true, false },
        };
        int[] squares = { 1, 2, 4, 5 };
        for (int i = 0; i < squares.Length; i++)
        {
            planet.CurrentHabitabilitySquare = squares[i];
            game.Run("run 1");
            for (int m = 0; m < 3; m++)
            {
                Assert.Equal(allowed[i][m], Game.Find(mines[m] + "Button").activeSelf);
                Assert.Equal(!allowed[i][m], Game.Find("Cant" + mines[m]).activeSelf);
            }
        }

        planet.CurrentHabitabilitySquare = 6;
        game.Run("key Z", "run 1");
        Assert.False(Game.Find("BuildMenu").activeSelf);
        Assert.False(Game.Player.ShowBuildUI);
    }

    [Fact]
    public void NodesConnectOnlyAnOutToAnInOfAnotherMachine()
    {
        using Game game = new Game();
        game.Land();
        game.Run("key Z", "ui IceMineButton", "mouse 1000 540", "click 0", "mouse 900 540", "click 0", "mouse 800 540", "click 0", "key X");
        Connect(game, "EnergyMine0/OutNode", "EnergyMine0/OutNode");
        Assert.True(game.Printed("Cannot Connect to self"));
        Connect(game, "EnergyMine0/OutNode", "EnergyMine0/InNode");
        Assert.True(game.Printed("Cannot connect to the same machine"));
        Connect(game, "EnergyMine0/InNode", "EnergyMine1/InNode");
        Assert.True(game.Printed("Cannot connect In Node to In Node"));
        Connect(game, "EnergyMine0/OutNode", "EnergyMine1/OutNode");
        Assert.True(game.Printed("Cannot connect Out Node to Out Node"));
        Assert.False(Node("EnergyMine0/OutNode").HasConnection);

        Connect(game, "EnergyMine1/OutNode", "EnergyMine0/InNode");
        Assert.True(Node("EnergyMine0/InNode").HasConnection);
        game.Run("hover EnergyMine0/InNode", "click 1", "hover", "run 1");
        Assert.False(Node("EnergyMine0/InNode").HasConnection);
        Assert.False(Node("EnergyMine1/OutNode").HasConnection);
        Assert.False(game.Printed("Exception"));
        Assert.True(Game.Get<AutomationModuleScript>("EnergyMine1").ThisMachineResources.EnergyStorage.GetValue() > 0);

        // A connected node clicked second leaves its old partner; breaking that partner keeps the new link.
        Connect(game, "EnergyMine0/OutNode", "EnergyMine1/InNode");
        Connect(game, "EnergyMine2/OutNode", "EnergyMine1/InNode");
        Assert.Null(Node("EnergyMine0/OutNode").ConnectionNode);
        game.Run("hover EnergyMine0/OutNode", "click 1", "hover", "run 1");
        Assert.True(Node("EnergyMine1/InNode").HasConnection);
        Assert.True(Node("EnergyMine2/OutNode").HasConnection);
    }

    [Fact]
    public void ATurretPaysMetalForEachShotAndDoesNotShootWithout()
    {
        using Game game = new Game();
        game.Land();
        game.Run("run 302", "key Z", "ui IceMineButton");
        Scroll(game, 3);
        game.Run("mouse 960 900", "click 0", "key X");
        AutomationModuleScript turret = Game.Get<AutomationModuleScript>("Turret0");
        game.Run("run 30");
        Assert.Null(Game.Find("Bullet0"));

        turret.ThisMachineResources.MetalStorage.AddValue(0.25f);
        game.Run("run 30");
        Assert.NotNull(Game.Find("Bullet1"));
        Assert.Null(Game.Find("Bullet2"));
        Assert.Equal(0.05f, turret.ThisMachineResources.MetalStorage.GetValue(), 3);
    }

    [Fact]
    public void TheGalaxyMapMarksThePlanetWithMachines()
    {
        using Game game = new Game();
        game.Land();
        game.Run("key Z", "ui IceMineButton", "click 0", "key X");
        GlobalManager global = Game.Get<GlobalManager>("GlobalManager");
        global.UpdateGalaxymapUI();
        Assert.Equal(1, global.GetPlanetsWithAutomation());
        Assert.True(Game.Find("Planet0/PlanetCanvas/MiningIcon").activeSelf);
        Assert.False(Game.Find("Planet1/PlanetCanvas/MiningIcon").activeSelf);
        Assert.True(Game.Find("Planet0").transform.parent.GetComponent<Starsystemscript_SINGLE_>().HasAutomation);
    }
}
