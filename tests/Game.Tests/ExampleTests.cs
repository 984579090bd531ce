/*
 * Runs the demo the way a user would type it. One test feeds a list of commands through
 * DemoScene.Run and checks the Status line. The other runs the program's entry point with
 * redirected console input and output. Both rely on the scene's first frame being stepped before
 * the first press.
 */
using System;
using System.IO;
using Xunit;

/// <summary>A typed session through the example's commands.</summary>
public class ExampleTests
{
    [Fact]
    public void ASessionPrintsWhatTheScriptsComputed()
    {
        var s = new DemoScene();
        // Thirty frames at 0.1 units a frame carry the player from x -2 to x 1, where the flipped
        // enemy's hit box sits. Turning that hit box on after the enemy's A1 starts costs the
        // player 70 HP.
        foreach (string command in new[] { "frames 1", "Buttons SetPressRunRight", "frames 30", "Buttons SetReleaseRun", "click Button",
            "Buttons SetPressJump", "frames 100", "Enemy MM_SetStartSkill SKILL_A_1", "on EnemyHitBox", "frames 1" })
        {
            s.Run(command);
        }
        string status = s.Status();
        Assert.Contains("Player (1.00, 1.00, 0.00) ANIMATOR_JUMP hp 930", status);
        Assert.Contains("distance 3.00", status);
        Assert.Contains("sounds [click,fallDown]", status);
        Assert.Contains("popup none", status);
    }

    [Fact]
    public void TheStartStepsTheFirstFrameSoTheFirstTypedPressWorks()
    {
        var output = new StringWriter();
        // Console input and output are process-wide, which is why FighterTests turns off parallel
        // runs for the whole assembly.
        Console.SetIn(new StringReader("Buttons SetPressRunRight\nframes 20\n"));
        Console.SetOut(output);
        typeof(DemoScene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // One status line per command: the first comes right after the press, before any frame,
        // still at x -2; the second after 20 frames at 0.1 each, at x 0.
        Assert.Equal(2, lines.Length);
        Assert.StartsWith("Player (-2.00, 1.00, 0.00) ANIMATOR_RUN hp 1000", lines[0]);
        Assert.StartsWith("Player (0.00, 1.00, 0.00) ANIMATOR_RUN", lines[1]);
    }
}
