/*
 * Plays command sequences through Program.Command and checks the statuses it returns, the console
 * output and a few component fields. Before each test the constructor sends the console into a
 * fresh buffer and Program.Start builds the main menu, so a test counts only its own sound lines.
 * Run returns only the status after its last command, so each assertion sees the state after a
 * whole sequence. Durations follow Program.FrameLength: a wait of n seconds runs n / 0.25 frames
 * of game time, rounded.
 */
using System;
using System.IO;
using System.Linq;
using Unity.Entities;
using UnityEngine;
using Xunit;

public class GameTests
{
    private readonly StringWriter heard = new StringWriter();

    public GameTests()
    {
        Console.SetOut(heard);
        Program.Start();
    }

    /// <summary>
    /// ToList makes every command run: Last on a Select over an array may call the selector for the
    /// final element only.
    /// </summary>
    private static string Run(params string[] commands) => commands.Select(Program.Command).ToList().Last();

    private int Heard(string sound) => heard.ToString().Split('\n').Count(line => line.Trim() == "sound: " + sound);

    /// <summary>
    /// One entity must carry both player components and the world must have FixedTickSystem; the
    /// GameScene world has both, so its status ends with updates.
    /// </summary>
    [Fact]
    public void ControlSystemNeedsTheTickAndOneEntityWithBothPlayerComponents()
    {
        World world = new World();
        world.CreateSystem<FixedTickSystem>();
        SystemState control = world.CreateSystem<ThirdPersonPlayerFixedStepControlSystem>();
        world.EntityManager.CreateEntity(typeof(ThirdPersonPlayer));
        world.EntityManager.CreateEntity(typeof(ThirdPersonPlayerInputs));
        Assert.False(control.ShouldRunSystem());
        world.EntityManager.CreateEntity(typeof(ThirdPersonPlayer), typeof(ThirdPersonPlayerInputs));
        Assert.True(control.ShouldRunSystem());

        World untimed = new World();
        control = untimed.CreateSystem<ThirdPersonPlayerFixedStepControlSystem>();
        untimed.EntityManager.CreateEntity(typeof(ThirdPersonPlayer), typeof(ThirdPersonPlayerInputs));
        Assert.False(control.ShouldRunSystem());
        Assert.EndsWith("control system updates", Run("click Play"));
    }

    [Fact]
    public void MainMenuTogglesCreditsQuitsAndPlays()
    {
        Assert.Contains("menus: CreditsPanel", Run("click Credits"));
        Assert.Contains("menus: none", Run("click Credits"));
        // Retry exists only in GameScene, so Find fails and no frame runs.
        Assert.Equal("no button Retry is shown", Run("click Retry"));
        // Quit only sets the flag, so the game goes on and Play still loads.
        Run("click Quit");
        Assert.True(Application.quitRequested);
        Assert.StartsWith("GameScene", Run("click Play"));
    }

    [Fact]
    public void CollectingCountsOnTheHudAndRemovesTheItem()
    {
        string status = Run("click Play", "enter Crystal1", "enter Apple1", "enter Apple2", "enter Pear1");
        Assert.Contains("appleCount x 2 | pearCount x 1 | crystalCount x 1 |", status);
        Assert.Contains("Crystal1 gone | Apple1 gone | Apple2 gone | Pear1 gone", status);
        Assert.Equal(1, Heard("crystal"));
        // A touch from the wall's collider instead of the player's leaves Crystal2 alone, so it is
        // neither hidden nor gone.
        GameObject.Find("Crystal2").SendMessage("OnTriggerEnter", GameObject.Find("Wall").GetComponent<Collider>());
        Assert.DoesNotContain("Crystal2", Run("wait 0.25"));
    }

    [Fact]
    public void TreasureShowsTheWinMenuWhoseButtonsWork()
    {
        string win = Run("click Play", "enter Crystal1", "enter Apple1", "enter Treasure");
        // The win menu adds " / 25" to the crystal count and leaves time running with a free
        // cursor.
        Assert.Contains("winAppleCount x 1 | winPearCount x 0 | winCrystalCount x 1 / 25 | menus: WinMenu | time 1 | cursor None", win);
        Assert.Equal(1, Heard("treasure"));
        Assert.Contains("crystalCount x 0 | menus: none", Run("click Retry"));
        Assert.StartsWith("MainMenu", Run("enter Treasure", "click Menu"));
    }

    [Fact]
    public void EscapePausesAndResumesButNotOverTheWinMenu()
    {
        // Escape pauses with time 0 and a free cursor; Escape again resumes with the cursor
        // locked, while Close resumes and leaves it free.
        Assert.Contains("menus: PauseMenu | time 0 | cursor None", Run("click Play", "press Escape"));
        Assert.Contains("menus: none | time 1 | cursor Locked", Run("press Escape"));
        Assert.Contains("menus: none | time 1 | cursor None", Run("press Escape", "click Close"));
        Assert.StartsWith("MainMenu | menus: none | time 1", Run("press Escape", "click Menu"));
        Assert.Contains("menus: WinMenu | time 1 | cursor None", Run("click Play", "enter Treasure", "press Escape"));
    }

    [Fact]
    public void StandsSwapMasksOnceUntilLeftAndTurn()
    {
        Run("click Play");
        Pickup stand = GameObject.Find("FireStand").GetComponent<Pickup>();
        Assert.Contains("mask 0", Run("enter FireStand"));
        Assert.Equal(-1, stand.currentMask);
        // A second enter without a leave changes nothing; after leaving, the masks swap back.
        Assert.Contains("mask 0", Run("enter FireStand"));
        Assert.Contains("mask -1", Run("leave FireStand", "enter FireStand"));
        Assert.Equal("FireMask", stand.masks.Single(mask => mask.activeInHierarchy).name);
        Assert.Equal(2, Heard("pickup"));

        Vector3 facing = stand.transform.TransformDirection(Vector3.forward);
        Run("wait 1");
        // The wait of one second is four frames, in which the stand turns 50 degrees about y.
        Assert.Equal((Quaternion.Euler(new Vector3(0, 50, 0)) * facing).x, stand.transform.TransformDirection(Vector3.forward).x, 3);
    }

    [Fact]
    public void WornMaskShowsItsModelAndSetsTheLayer()
    {
        Assert.Contains("mask 0, layer 8, model FireMask", Run("click Play", "enter FireStand"));
        Transform player = GameObject.Find("Player").transform;
        Assert.All(player.Cast<Transform>(), child => Assert.Equal(8, child.gameObject.layer));
        Assert.Contains("mask 1, layer 6, model IceMask", Run("enter IceStand"));
        Assert.All(player.Cast<Transform>(), child => Assert.Equal(6, child.gameObject.layer));
    }

    [Fact]
    public void LeftClickFiresTheWornMasksProjectile()
    {
        Assert.DoesNotContain("Shot", Run("click Play", "press Mouse0"));
        // The water shot flies forward at 10, and the earlier click without a mask made no shoot
        // sound.
        Assert.Contains("WaterShot (0, 0, 10)", Run("enter WaterStand", "press Mouse0"));
        Assert.Equal(1, Heard("shoot"));
        string air = Run("leave WaterStand", "enter AirStand", "press Mouse0");
        Assert.Contains("mask 3", air);
        // Air has no shot, so only the water shot is listed.
        Assert.Single(air.Split(" | "), part => part.Contains("Shot"));
    }

    [Fact]
    public void ProjectilesExpireAndBreakOnAnythingButObstacles()
    {
        // Thirty-nine frames after firing, the shot remains; the fortieth, at 10 seconds, removes
        // it.
        Assert.Contains("FireShot", Run("click Play", "enter FireStand", "press Mouse0", "wait 9.75"));
        Assert.DoesNotContain("FireShot", Run("wait 0.25"));
        Assert.DoesNotContain("FireShot", Run("press Mouse0", "hit Wall"));
    }

    [Fact]
    public void HazardsKillUnlessTheMaskMatchesAndReloadTheScene()
    {
        Assert.DoesNotContain("Player hidden", Run("click Play", "enter Crystal1", "enter FireStand", "bump Fire"));
        Assert.Contains("Player hidden", Run("bump Pit"));
        // Paused frames add no game time, so the reload after the death waits for running frames.
        Assert.Contains("Player hidden", Run("press Escape", "wait 3", "press Escape", "wait 0.75"));
        // The reload resets the count, the mask to -1 and the pond.
        Assert.Contains("crystalCount x 0 | menus: none | time 1 | cursor Locked | mask -1, layer 6, model none | PondIce", Run("wait 0.25"));
        // Without a mask Ice kills; within 1.5 seconds the scene has reloaded, and Water kills
        // again.
        Assert.Contains("Player hidden", Run("enter Ice", "wait 1.5", "enter Water"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Heard("falling"), Heard("burning"), Heard("drowning") });
    }

    [Fact]
    public void ShotsPutOutFireMeltIceAndFreezeThePond()
    {
        Assert.Contains("Fire hidden", Run("click Play", "enter WaterStand", "press Mouse0", "hit Fire"));
        string water = Run("leave WaterStand", "enter IceStand", "press Mouse0", "hit Water");
        Assert.DoesNotContain("Shot", water);
        Assert.DoesNotContain("Water hidden", water);
        Assert.Contains("Pond hidden | control", Run("press Mouse0", "hit Pond"));
        // Fire shots melt Ice and PondIce, and Pond is no longer hidden.
        Assert.Contains("Ice hidden | PondIce hidden", Run("leave IceStand", "enter FireStand", "press Mouse0", "hit Ice", "press Mouse0", "hit PondIce"));
    }
}
