/*
 * Menu tests cover the pause menu and its settings, the achievements, the dialogue box and the
 * how-to-play slides. Green reports whether the RawImage named Achievement plus a number is tinted
 * exactly Color.green. Pause presses Escape and runs 3 frames; the tests use it both to open the
 * pause menu and to close it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Unity's Color.Equals compares all four channels exactly, so a tint that is only close to
    /// green counts as not met.
    /// </summary>
    static bool Green(int achievement)
    {
        return Game.Get<RawImage>("Achievement" + achievement).color.Equals(Color.green);
    }

    static void Pause(Game game)
    {
        game.Run("key Escape", "run 3");
    }

    [Fact]
    public void ThePauseMenuStopsTheGameAndItsSettingsApply()
    {
        using Game game = new Game();
        game.Land();
        // Escape opens the pause menu and sets timeScale to 0.
        game.Run("key Escape", "run 1");
        Assert.True(Game.Find("PauseMenu").activeSelf);
        Assert.Equal(0, Time.timeScale);

        GlobalManager global = Game.Get<GlobalManager>("GlobalManager");
        Vector3 tip = Game.Find("HelpTip").transform.position;
        // HelpToggle off parks HelpTip at x = 100000, and switching it back on returns the tip to
        // where it was before.
        game.Run("ui DurabilityToggle 0", "ui HelpToggle 0", "run 1");
        Assert.False(global.DurabilityDamagesItemStats);
        Assert.Equal(100000, Game.Find("HelpTip").transform.position.x);
        game.Run("ui HelpToggle 1", "run 1");
        Assert.Equal(tip, Game.Find("HelpTip").transform.position);
        // AddGoldButton sits in DebugTools, which are hidden until debug mode is switched on.
        game.Run("ui AddGoldButton");
        Assert.True(game.Printed("AddGoldButton is not on screen"));

        // The music slider sets PlanetSelectMusic, and the sound slider sets each of the effect
        // sources checked here: a footstep, the wind, the player's hit sound and the sword.
        game.Run("ui MusicSlider 0.5", "ui SoundSlider 0.7", "run 1");
        Assert.Equal(0.5f, Game.Get<AudioSource>("PlanetSelectMusic").volume);
        Assert.Equal(0.7f, Game.Get<AudioSource>("Step2a").volume);
        Assert.Equal(0.7f, Game.Get<AudioSource>("WindSound").volume);
        Assert.Equal(0.7f, Game.Get<AudioSource>("PlayerHitSound").volume);
        Assert.Equal(0.7f, Game.Get<AudioSource>("SwordSound").volume);

        game.Run("ui DebugToggle 1", "run 1");
        Assert.True(Game.Get<GlobalManager>("GlobalManager").IsDebugMode);
        Assert.True(Game.Find("DebugTools").activeSelf);
        // The four sliders map, in order, to the enemy-worth, item-worth, item-damage and
        // weapon-damage multipliers.
        game.Run("ui EnemyWorthSlider 2", "ui ItemWorthSlider 3", "ui ItemDamageSlider 4", "ui WeaponDamageSlider 5", "run 1");
        Assert.Equal(new[] { 2f, 3f, 4f, 5f }, new[] { global.EnemyWorthMultiplier, global.ItemWorthMultiplier, global.ItemDamageMultiplier, global.WeaponDamageMultiplier });
        // Starting from zero, one press of each button gives 10000 gold, 10000 XP and 20 boss
        // coins.
        game.Run("ui AddGoldButton", "ui AddXPButton", "ui AddBosscoinsButton");
        Assert.Equal(10000, Game.Player.GetGold());
        Assert.Equal(10000, Game.Player.PlayerXP);
        Assert.Equal(20, Game.Player.GetBosscoins());

        game.Run("ui DebugToggle 0", "run 1");
        Assert.False(Game.Find("DebugTools").activeSelf);
        // While the menu is open, Pause closes it again and sets timeScale back to 1.
        Pause(game);
        Assert.False(Game.Find("PauseMenu").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NoCheatsIsLostForGoodOnceDebugModeIsOn()
    {
        using Game game = new Game();
        Pause(game);
        // Achievement 1 starts green and 0 grey; debug mode swaps them, and turning debug mode off
        // leaves both grey, so achievement 1 does not come back.
        Assert.True(Green(1));
        Assert.False(Green(0));
        game.Run("ui DebugToggle 1", "run 1");
        Assert.True(Green(0));
        Assert.False(Green(1));
        game.Run("ui DebugToggle 0", "run 1");
        Assert.False(Green(0));
        Assert.False(Green(1));
    }

    [Fact]
    public void AchievementsTurnGreenWhenMetAndAllOfThemWhenEveryOneIs()
    {
        using Game game = new Game();
        Pause(game);
        // Achievements 2 to 8 all start unmet.
        for (int i = 2; i <= 8; i++)
        {
            Assert.False(Green(i));
        }
        // Every planet is marked visited, XP and gold are raised by 100000, every skin is bought
        // and Planet1's boss flag is cleared before UpdateGalaxymapUI runs.
        for (int i = 0; i < Scene.PlanetCount; i++)
        {
            Game.World.PlanetsVisited[i] = true;
        }
        Game.Player.AddXPAndGold(100000, 100000);
        GlobalManager global = Game.Get<GlobalManager>("GlobalManager");
        for (int i = 0; i < global.PurchasedShipSkins.Length; i++)
        {
            global.PurchasedShipSkins[i] = true;
        }
        for (int i = 0; i < global.PurchasedPlayerSkins.Length; i++)
        {
            global.PurchasedPlayerSkins[i] = true;
        }
        Game.Get<Planetscript_SINGLE_>("Planet1").IsBoss1 = false;
        global.UpdateGalaxymapUI();
        game.Run("run 2");
        // These changes meet 2 to 5 and 7, while 6 and 8 stay grey until the drones below exist.
        for (int i = 2; i <= 5; i++)
        {
            Assert.True(Green(i));
        }
        Assert.True(Green(7));
        Assert.False(Green(6));
        Assert.False(Green(8));

        Pause(game);
        // Key Z, IceMineButton, one scroll step down and ten clicks leave ten objects tagged
        // PlanetTransportDrone once X is pressed.
        game.Run("key Z", "ui IceMineButton");
        game.Run("axis \"Mouse ScrollWheel\" -1", "run 1", "axis \"Mouse ScrollWheel\" 0");
        for (int i = 0; i < 10; i++)
        {
            game.Run("click 0");
        }
        game.Run("key X");
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("PlanetTransportDrone").Length);
        Pause(game);
        game.Run("run 2");
        Assert.True(Green(6));
        Assert.True(Green(8));
    }

    [Fact]
    public void TheDialogueAlternatesSpeakersAdvancesOnEAndRefusesANewOneWhileShowing()
    {
        using Game game = new Game();
        // A new game opens mid-dialogue with the captain speaking; DialogueCover2 shows while the
        // captain speaks and DialogueCover1 while the pilot does.
        Assert.True(Game.Find("DialogueBackground").activeSelf);
        Assert.Equal("Wake up, pilot. The ship is in orbit.", Game.Text("DialogueText"));
        Assert.Equal("Captain: ", Game.Text("DialogueSpeaker"));
        Assert.True(Game.Find("DialogueCover2").activeSelf);
        Assert.False(Game.Find("DialogueCover1").activeSelf);

        // Alpha4 asks for a new dialogue, and while one is showing it is refused with a printed
        // notice.
        game.Run("key Alpha4");
        Assert.True(game.Printed("Tried to set dialouge object, dialouge already displaying"));
        game.Run("key E", "run 1");
        Assert.Equal("Where are we?", Game.Text("DialogueText"));
        Assert.Equal("Pilot: ", Game.Text("DialogueSpeaker"));
        Assert.True(Game.Find("DialogueCover1").activeSelf);
        Assert.False(Game.Find("DialogueCover2").activeSelf);

        // Two more E presses reach the last line, one more closes the box, and only then does
        // Alpha4 open StrTest1.
        game.Run("key E", "key E", "run 1");
        Assert.Equal("Understood.", Game.Text("DialogueText"));
        Assert.Equal("Pilot: ", Game.Text("DialogueSpeaker"));
        game.Run("key E");
        Assert.False(Game.Find("DialogueBackground").activeSelf);

        game.Run("key Alpha4", "run 1");
        Assert.True(Game.Find("DialogueBackground").activeSelf);
        Assert.Equal("StrTest1", Game.Text("DialogueText"));
    }

    [Fact]
    public void HowToPlayShowsAtTheStartAndItsSlidesWrapRound()
    {
        using Game game = new Game();
        Assert.True(Game.Find("HowToPlayImage").activeSelf);
        // D and RightArrow step forward and A and LeftArrow step back, wrapping at the ends: three
        // steps back from 3 go 2, 1, then 5, and one step on from 5 gives 1.
        Assert.Equal("(1 OF 5)", Game.Text("HowToPlaySlide"));
        game.Run("key D", "key RightArrow");
        Assert.Equal("(3 OF 5)", Game.Text("HowToPlaySlide"));
        game.Run("key A", "key LeftArrow", "key A", "run 1");
        Assert.Equal("(5 OF 5)", Game.Text("HowToPlaySlide"));
        game.Run("key D", "run 1");
        Assert.Equal("(1 OF 5)", Game.Text("HowToPlaySlide"));
        game.Run("key Escape");
        Assert.False(Game.Find("HowToPlayImage").activeSelf);
        Assert.False(Game.Find("HowToPlaySlide").activeInHierarchy);
    }
}
