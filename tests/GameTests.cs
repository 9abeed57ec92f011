/*
 * Drives the built scene one typed line per frame and checks the cursor, camera, HUD, moves,
 * attacks and turn order through the units' public fields and the captured console. Each test
 * instance sends Console output to its own writer and rebuilds the scene in its constructor. Play
 * passes each line to PlayerLoop.Frame and returns the last printed line. Field depends on Build
 * creating the sixteen fields before any other Hex, in row order.
 */
using System;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

// One class: the engine stand-in is static.
public class GameTests
{
    private readonly System.IO.StringWriter screen = new();

    public GameTests()
    {
        // Output is redirected before Build, so every label and log line of this test lands in its
        // own writer.
        Console.SetOut(screen);
        Game.Build();
    }

    static UnitController Unit(string name) => GameObject.Find(name).GetComponent<UnitController>();

    /// <summary>
    /// FindObjectsOfType keeps scene order, so index y * 4 + x finds the field: Field(1, 1) reads
    /// index 5, the field made with i = 5.
    /// </summary>
    static Hex Field(int x, int y) => FindObjectsOfType<Hex>()[y * 4 + x];

    string Play(params string[] lines) //gives the HUD
    {
        Array.ForEach(lines, PlayerLoop.Frame);
        // Trim removes the final newline, so the last element is the last line written rather than
        // an empty string.
        return screen.ToString().Trim().Split('\n')[^1];
    }

    [Fact]
    public void Cursor_locks_at_start_escape_frees_it_then_quits_a_click_locks_it()
    {
        // The first frame calls Start on every behaviour before Update and OnGUI.
        Play("");
        Assert.Equal((false, CursorLockMode.Locked), (Cursor.visible, Cursor.lockState));
        Play("esc");
        Assert.Equal((true, CursorLockMode.None, true), (Cursor.visible, Cursor.lockState, Application.isPlaying));
        Play("esc", "click");
        Assert.Equal((false, CursorLockMode.Locked, false), (Cursor.visible, Cursor.lockState, Application.isPlaying));
    }

    [Fact]
    public void Mouse_pitches_and_turns_the_camera()
    {
        Play("", "mouse 1 -2");
        Assert.Equal(new Vector3(8, 4, 0), Unit("Bear")._myCamera.transform.localEulerAngles);
    }

    [Fact]
    public void Hud_shows_the_active_unit()
    {
        Assert.Equal("Player1 Bear HP 10/10 damage 2-4 AP 10/10 move possible", Play("", "mouse 10 0", ""));
    }

    [Fact]
    public void Click_moves_to_a_free_neighbour_and_frees_the_old_field()
    {
        UnitController bear = Unit("Bear");
        Play("", "mouse 10 0", "click", "mouse -17 0", "click");
        Assert.Equal((0, 1, 8, false, true), (bear.myPosX, bear.myPosY, bear.actionPointsCurrent, Field(1, 1).isOccupied, Field(0, 1).isOccupied));
    }

    [Fact]
    public void Click_attacks_a_unit_in_range_that_dies_without_hp()
    {
        UnitController bear = Unit("Bear"), lin = Unit("Lin");
        Play("", "mouse 10 0", "click", "mouse -10 0", "", "", "click");
        Assert.InRange(lin.hpCurrent, 6, 8);
        Assert.Equal(lin.transform.position, Assert.Single(FindObjectsOfType<ParticleSystem>(), p => p.isPlaying).transform.position);
        lin.hurtMe(lin.hpCurrent);
        Play("click", "mouse 31 0", "click"); //dead Lin, own Wolf
        Assert.Equal((5, true), (bear.actionPointsCurrent, bear.GetComponent<AudioSource>().isPlaying));
    }

    [Theory]
    [InlineData("", false, 10)] //two rows ahead
    [InlineData(",mouse 10 0", true, 10)]
    [InlineData(",mouse 10 0", false, 1)]
    [InlineData(",mouse 3 0", false, 10)] //Lin out of range
    [InlineData(",mouse 10 0,click,mouse -10 0,,", false, 5)]
    public void Move_too_far_occupied_or_too_dear_and_attack_out_of_range_or_too_dear_are_refused(string lines, bool occupied, int actionPoints)
    {
        UnitController bear = Unit("Bear");
        bear.actionPointsCurrent = actionPoints;
        Field(1, 1).isOccupied = occupied;
        Play(lines.Split(','));
        // Points are read after the setup lines, so the assertion measures only what the final
        // click changes.
        int before = bear.actionPointsCurrent;
        Assert.DoesNotContain("possible", Play("click"));
        Assert.Equal((before, 10), (bear.actionPointsCurrent, Unit("Lin").hpCurrent));
    }

    [Fact]
    public void Next_unit_skips_the_dead_and_end_turn_hands_over_to_the_other_player()
    {
        UnitController bear = Unit("Bear"), fish = Unit("Fish"), lin = Unit("Lin");
        // With Wolf dead and Fish moved to Player1, nextUnit from the Bear has to pass over Wolf
        // to reach Fish.
        Unit("Wolf")._IamDead = true;
        fish.player = UnitController.Player.Player1;
        bear.nextUnit();
        Assert.True(fish._IamActive && !bear._IamActive);
        fish.endTurn();
        Assert.Equal((true, false, "MainCamera", 10), (lin._IamActive, fish._IamActive, lin._myCamera.tag, lin.actionPointsCurrent));
    }
}
