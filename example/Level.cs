// The host's part: builds the objects of the game's scene as the engine would load them, sets the
// scripts' serialized fields and wires the scene's buttons and events.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each new Level replaces the one before it, because the constructor's LoadScene destroys every
/// object still registered. The public fields are the handles that Program.cs and the tests read
/// and press.
/// </summary>
public class Level
{
    /// <summary>
    /// These become the masks 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512 given to the controller
    /// below. The ceiling shares the ground layer, so the same mask finds both.
    /// </summary>
    public const int GroundLayer = 8, StairsLayer = 9;
    public GameObject player, pauseMenuUI, gameOver, eye, bullet, plant;
    public Rigidbody2D body;
    public CharacterController2D controller;
    public Player_Moment moment;
    public PlayeMovimento movimento;
    public PlayerHealth health;
    public CameraFollow cameraFollow;
    public Hearth heart, transition;
    public Button resume, loadMenu, quitMenu, menu, retry;
    public Animator goImage;
    /// <summary>
    /// Fixed at two each and filled by the loop near the end of the constructor.
    /// </summary>
    public CollezionabileManager[] collectables = new CollezionabileManager[2];
    public CheckPoint[] checkPoints = new CheckPoint[2];
    public CheckPoint bossCheckPoint;
    public BossHealth boss;
    /// <summary>
    /// Their names are what job 13 prints as the boss checkpoint's look changes. Every checkpoint
    /// starts with inactive as both its renderer's material and its InactiveMaterial.
    /// </summary>
    public Material active = new() { name = "Attivo" }, inactive = new() { name = "Inattivo" };

    public Level()
    {
        // A fresh scene, and the scripts' static state as a new run of the game has it; the boss's
        // flag is left as a reload of the scene leaves it.
        SceneManager.LoadScene("Livello");
        // Clears the stored ints, so values an earlier Level stored read as 0 again.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        PauseMenu.GiocoPausa = false;
        // Nulled so that no list left by an earlier Level, whose checkpoints LoadScene has just
        // destroyed, remains; job 12 shows three entries after the first Step.
        CheckPoint.CheckPointsList = null;

        // The ground spans x -100 to 100 with its top at y 0.5, the stairs box covers x -20.5 to
        // -19.5 and y 0 to 1, and the ceiling box covers x 19.5 to 20.5 and y 1.5 to 2.5.
        Make("Terreno", null, 0, 0, GroundLayer).AddComponent<BoxCollider2D>().size = new Vector2(200, 1);
        Make("Scala", null, -20, 0.5f, StairsLayer).AddComponent<BoxCollider2D>();
        Make("Soffitto", null, 20, 2, GroundLayer).AddComponent<BoxCollider2D>();

        player = Make("Player", null, 0, 1);
        body = player.AddComponent<Rigidbody2D>();
        controller = player.AddComponent<CharacterController2D>();
        Set(controller, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        Set(controller, "stairs", (LayerMask)(1 << StairsLayer));
        // Make takes world coordinates, so with the player at y 1 these points sit 0.5 below and
        // 0.5 above it. As children they then move with the player.
        Set(controller, "m_GroundCheck", Make("GroundCheck", player.transform, 0, 0.5f).transform);
        Set(controller, "m_CeilingCheck", Make("CeilingCheck", player.transform, 0, 1.5f).transform);
        moment = player.AddComponent<Player_Moment>();
        moment.controller = controller;
        moment.anim = player.AddComponent<Animator>();
        // Landing reported by the controller reaches Player_Moment only through this listener,
        // which job 4 exercises.
        controller.OnLandEvent.AddListener(moment.onLanding);
        movimento = player.AddComponent<PlayeMovimento>();
        movimento.controller = controller;
        health = player.AddComponent<PlayerHealth>();

        var camera = Make("Main Camera", null, 0, 0);
        // z -10 puts the camera behind the plane z 0 where every object is made.
        camera.transform.position = new Vector3(0, 0, -10);
        cameraFollow = camera.AddComponent<CameraFollow>();
        heart = Make("Cuore", null, 0, 0).AddComponent<Hearth>();

        var pause = Make("PauseMenu", null, 0, 0).AddComponent<PauseMenu>();
        // The script and the Level hold the same panel, so Program can read its activeSelf after
        // pressing Resume.
        pause.pausemenuUI = pauseMenuUI = Make("PauseMenuUI", pause.transform, 0, 0);
        resume = Wire("Riprendi", pauseMenuUI, pause.Resume);
        loadMenu = Wire("Menu", pauseMenuUI, pause.LoadMenu);
        quitMenu = Wire("Esci", pauseMenuUI, pause.QuitMenu);

        var buttons = Make("GameOverCanvas", null, 0, 0).AddComponent<toCallFromButton>();
        buttons.Player = player;
        buttons.PH = health;
        buttons.GameOver = gameOver = Make("GameOver", buttons.transform, 0, 0);
        buttons.GOImage = goImage = Make("GOImage", gameOver.transform, 0, 0).AddComponent<Animator>();
        menu = Wire("Menu", gameOver, buttons.menu);
        retry = Wire("RiprovaBoss", gameOver, buttons.RiprovaBoss);

        // With i = 0 and 1, the collectables sit at x 5 and 6 and the checkpoints at x 10 and 30,
        // all at y 1.
        for (int i = 0; i < 2; i++)
        {
            collectables[i] = Make("Collezionabile", null, 5 + i, 1).AddComponent<CollezionabileManager>();
            checkPoints[i] = MakeCheckPoint("CheckPoint", null, 10 + 20 * i, 1);
        }

        // The boss's children are made in this order, so GetChild(0) is Scudo, GetChild(1) is
        // Piattaforme and GetChild(3) is Occhio, as Program and the tests index them.
        boss = Make("Boss", null, 50, 3).AddComponent<BossHealth>();
        Make("Scudo", boss.transform, 50, 3);
        Make("Piattaforma", Make("Piattaforme", boss.transform, 50, 0).transform, 50, 0);
        bossCheckPoint = MakeCheckPoint("CheckPointBoss", boss.transform, 45, 1);
        eye = Make("Occhio", boss.transform, 50, 4);
        eye.AddComponent<Animator>();
        eye.AddComponent<BoosBehaviour>();
        // Luce is made last, so it is the eye's child 3.
        foreach (var part in new[] { "Pupilla", "Iride", "Palpebra", "Luce" }) Make(part, eye.transform, 50, 4);

        bullet = Make("Proiettile", null, 0, 0);
        bullet.AddComponent<bulletPhysics>();
        // The trail is the bullet's child 0, read in job 16.
        Make("Scia", bullet.transform, 0, 0).AddComponent<ParticleSystem>();

        plant = Make("Pianta", null, 70, 1);
        plant.AddComponent<Changeable>();
        // GFX_Certe_Piante0 and GFX_Certe_Piante1 come first, so GFX is the plant's child 2, as
        // job 17 looks it up.
        for (int i = 0; i < 2; i++) Make("GFX_Certe_Piante" + i, plant.transform, 70, 1);
        var gfx = Make("GFX_Certe_Piante2", Make("GFX", plant.transform, 70, 1).transform, 70, 1);
        gfx.AddComponent<BoxCollider2D>();
        // The box starts on and the capsule off, the state that job 17 expects to be swapped.
        gfx.AddComponent<CapsuleCollider2D>().enabled = false;

        var begin = Make("Inizio", null, 0, 0).AddComponent<manageBegin>();
        // The same Hearth is kept as transition so that job 15 can read whether it is still
        // active.
        begin.transition = transition = Make("Transizione", null, 0, 0).AddComponent<Hearth>();
    }

    // Physics steps; before each, the call that the game's other scripts make in that step.
    public void Step(int steps = 1, System.Action eachStep = null)
    {
        for (int i = 0; i < steps; i++)
        {
            // eachStep runs before Engine.Step, so a Move call's velocity is applied to the
            // position in that same step.
            eachStep?.Invoke();
            Engine.Step();
        }
    }

    /// <summary>
    /// x and y are world positions: the position setter turns them into an offset from the parent.
    /// For example, Scudo made at 50, 3 under the boss at 50, 3 gets a local offset of 0.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, int layer = 0)
    {
        var o = new GameObject(name) { layer = layer };
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    CheckPoint MakeCheckPoint(string name, Transform parent, float x, float y)
    {
        var o = Make(name, parent, x, y);
        // The tag is what FindGameObjectsWithTag matches.
        o.tag = "CheckPoint";
        o.AddComponent<Renderer>().material = inactive;
        var checkPoint = o.AddComponent<CheckPoint>();
        checkPoint.ActiveMaterial = active;
        checkPoint.InactiveMaterial = inactive;
        return checkPoint;
    }

    static Button Wire(string name, GameObject panel, System.Action call)
    {
        var button = Make(name, panel.transform, 0, 0).AddComponent<Button>();
        // The listener is the script's own method, so onClick.Invoke in Program runs that method
        // directly.
        button.onClick.AddListener(call);
        return button;
    }

    // The engine writes a script's serialized private fields when it loads the scene.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
