// The example's run, as a user starts it, prints a line for each job with what the
// scripts computed on the scene that example/ builds; then the rules that the run does not reach.
using System;
using System.IO;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Static and filled by the first Job case, so the example runs a single time for all cases.
    /// </summary>
    static string[] output;

    static string[] RunExample()
    {
        // The console is swapped to capture the example's lines and put back afterwards.
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        // The assembly holding Level is the example; its entry point is the top-level program,
        // called with no arguments.
        typeof(Level).Assembly.EntryPoint.Invoke(null, new object[] { Array.Empty<string>() });
        Console.SetOut(console);
        // After the split, each printed line is one element. Assert.Contains compares whole
        // elements, so each case must match its line exactly.
        return printed.ToString().Split(Environment.NewLine);
    }

    /// <summary>
    /// Each case names a line that must appear somewhere in the output. Chiudi il gioco is not one
    /// of Program's job lines, so it comes from the scripts themselves.
    /// </summary>
    [Theory]
    [InlineData("1 run and turn: move 1: velocity.x 10, scale.x 1; move -0.5: velocity.x -5, scale.x -1")]
    [InlineData("2 jump: velocity.y 8 on the ground, 8 after one in the air at y 2.6")]
    [InlineData("3 crouch under a ceiling: OnCrouchEvent True, velocity.x 0; left: OnCrouchEvent True False, velocity.x 9.97")]
    [InlineData("4 ground and landing: IsJumping True in the air, False on the ground")]
    [InlineData("5 stairs: Kinematic, x -20, Move(0.5) velocity.y 1.5; off them, in the air Dynamic")]
    [InlineData("6 move from the keyboard: direction -1, velocity.x -8; on the stairs velocity.y 3, y 1.24")]
    [InlineData("7 camera follow: target (4, 5, 0), camera (7, 7, -10)")]
    [InlineData("8 player health: past the cap, scene GameOver on hit 5; after restoreAll, on hit 5")]
    [InlineData("9 game-over buttons: RiprovaBoss: GOImage Close, GameOver active False, game over on hit 5; menu: player False, scene Menu")]
    [InlineData("Chiudi il gioco")]
    [InlineData("10 pause-menu buttons: Resume: menu active False, timeScale 1, GiocoPausa False; QuitMenu: quit True; LoadMenu: scene Menu, timeScale 1, GiocoPausa False")]
    [InlineData("11 collectables: 0, then 2 after 2 pickups; in the scene False, False")]
    [InlineData("12 checkpoints: (0, 0, 0) before the start; 3 registered, none active (0, 0, 0), the second (30, 1, 0), both (10, 1, 0)")]
    [InlineData("13 boss hit: checkpoint Inattivo Attivo Inattivo Attivo; at 0.62 s child 0 active False, respawn (45, 1, 0), eye BocheBossAnimation, eye active False, its child 3 active False; platform True at 1.70 s, False at 1.72 s")]
    [InlineData("14 heart icons: active False after setActivation(false), True after setActivation(true)")]
    [InlineData("15 start-of-scene transition: timeScale 0, scaled time +0: active True at 1.48 s, False at 1.5 s")]
    [InlineData("16 bullet end: particles emitting False")]
    [InlineData("17 plant collider swap: box collider enabled False, capsule True")]
    public void Job(string line) => Assert.Contains(line, output ??= RunExample());

    [Fact]
    public void PlatformsStayWhileTheEyeCannotClose()
    {
        var l = new Level();
        l.boss.StartCoroutine(l.eye.GetComponent<BoosBehaviour>().closeEye());
        l.boss.StartCoroutine(l.boss.Damage());
        // 100 steps are 2 s of the boss's hit, longer than the 1.72 s at which job 13 sees the
        // platform gone.
        l.Step(100);
        // The boss fought again: the scene is loaded anew and the eye waits for a new hit.
        l = new Level();
        l.boss.StartCoroutine(l.eye.GetComponent<BoosBehaviour>().closeEye());
        // 200 steps, 4 s, with closeEye started but no Damage: the eye and the platform must both
        // remain.
        l.Step(200);
        Assert.True(l.eye.activeSelf);
        Assert.True(l.boss.transform.GetChild(1).Find("Piattaforma"));
    }
}
