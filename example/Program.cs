// Starts the scene as the engine would, makes the calls of the scene's buttons and events and of the
// game's other scripts, and prints for each job what the scripts computed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Every job after this first one starts from a fresh Level through New.
var l = new Level();
var player = l.player.transform;
// Fifty steps of 0.02 s are one second running right; the next 50 steps of Move(-0.5) turn the
// player round, shown by scale.x becoming -1.
l.Step(50, () => l.controller.Move(1, false, false));
var text = $"move 1: velocity.x {l.body.velocity.x:0.##}, scale.x {player.localScale.x}";
l.Step(50, () => l.controller.Move(-0.5f, false, false));
Console.WriteLine($"1 run and turn: {text}; move -0.5: velocity.x {l.body.velocity.x:0.##}, scale.x {player.localScale.x}");

New();
// One step first, so Start and a first FixedUpdate have run before the jump.
l.Step();
l.controller.Move(0, false, true);
text = $"{l.body.velocity.y:0.##} on the ground";
// No gravity acts here, so 10 steps at velocity.y 8 lift the player 8 × 0.2 = 1.6, from y 1 to
// 2.6. The second jump there leaves velocity.y at 8.
l.Step(10);
l.controller.Move(0, false, true);
Console.WriteLine($"2 jump: velocity.y {text}, {l.body.velocity.y:0.##} after one in the air at y {player.position.y:0.##}");

New();
string events = "";
// Appends each value the controller raises, so the text lists them in order.
l.controller.OnCrouchEvent.AddListener(crouch => events += " " + crouch);
// At x 20 the CeilingCheck is at y 1.5, right on the ceiling box's bottom edge.
player.position = new Vector3(20, 1, 0);
l.Step(10, () => l.controller.Move(1, false, false));
text = $"OnCrouchEvent{events}, velocity.x {l.body.velocity.x:0.##}";
// At x 25 the ceiling box, which ends at x 20.5, is out of reach.
player.position = new Vector3(25, 1, 0);
l.Step(10, () => l.controller.Move(1, false, false));
Console.WriteLine($"3 crouch under a ceiling: {text}; left: OnCrouchEvent{events}, velocity.x {l.body.velocity.x:0.##}");

New();
l.moment.anim.SetBool("IsJumping", true);
// At y 3 the GroundCheck is at y 2.5, far above the ground's top at 0.5.
player.position = new Vector3(0, 3, 0);
l.Step();
text = $"{l.moment.anim.GetBool("IsJumping")} in the air";
// At y 1.1 the GroundCheck is at y 0.6, 0.1 above the ground's top.
player.position = new Vector3(0, 1.1f, 0);
l.Step();
Console.WriteLine($"4 ground and landing: IsJumping {text}, {l.moment.anim.GetBool("IsJumping")} on the ground");

New();
// x -20.3 lies inside the stairs box, which spans x -20.5 to -19.5, and the player is moving left.
player.position = new Vector3(-20.3f, 1, 0);
l.body.velocity = new Vector2(-1, 0);
l.Step();
l.controller.Move(0.5f, false, false);
l.Step();
text = $"{l.body.bodyType}, x {player.position.x:0.##}, Move(0.5) velocity.y {l.body.velocity.y:0.##}";
// At y 5 nothing is under the player.
player.position = new Vector3(0, 5, 0);
l.Step();
Console.WriteLine($"5 stairs: {text}; off them, in the air {l.body.bodyType}");

New();
// The axes are static, so they are put back to 0 after this job; otherwise they would reach every
// later Muoviti call.
Input.SetAxis("Horizontal", -1);
l.Step(50, l.movimento.Muoviti);
text = $"direction {l.moment.direction}, velocity.x {l.body.velocity.x:0.##}";
Input.SetAxis("Vertical", 1);
player.position = new Vector3(-20.3f, 1, 0);
l.Step(5, l.movimento.Muoviti);
Console.WriteLine($"6 move from the keyboard: {text}; on the stairs velocity.y {l.body.velocity.y:0.##}, y {player.position.y:0.##}");
Input.SetAxis("Horizontal", 0);
Input.SetAxis("Vertical", 0);

New();
player.position = new Vector3(4, 5, 0);
l.cameraFollow.follow(player);
Console.WriteLine($"7 camera follow: target {player.position}, camera {l.cameraFollow.transform.position}");

New();
l.health.increaseHealth();
int hits = HitsToGameOver();
text = $"past the cap, scene {Scene()} on hit {hits}";
New();
l.health.decreaseHealth();
l.health.restoreAll();
Console.WriteLine($"8 player health: {text}; after restoreAll, on hit {HitsToGameOver()}");

New();
l.health.decreaseHealth();
l.retry.onClick.Invoke();
text = $"GOImage {l.goImage.playing}, GameOver active {l.gameOver.activeSelf}, game over on hit {HitsToGameOver()}";
New();
l.menu.onClick.Invoke();
Console.WriteLine($"9 game-over buttons: RiprovaBoss: {text}; menu: player {(bool)l.player}, scene {Scene()}");

New();
// The paused state is set by hand, so Resume has something to undo.
Time.timeScale = 0;
PauseMenu.GiocoPausa = true;
bool quit = false;
// Application.Quit here only raises quitting, so this flag shows whether QuitMenu called it.
Application.quitting += () => quit = true;
l.resume.onClick.Invoke();
text = $"menu active {l.pauseMenuUI.activeSelf}, timeScale {Time.timeScale}, GiocoPausa {PauseMenu.GiocoPausa}";
l.quitMenu.onClick.Invoke();
// Paused again before LoadMenu, so that its resets of timeScale and GiocoPausa show in the output.
Time.timeScale = 0;
PauseMenu.GiocoPausa = true;
l.loadMenu.onClick.Invoke();
Console.WriteLine($"10 pause-menu buttons: Resume: {text}; QuitMenu: quit {quit}; LoadMenu: scene {Scene()}, timeScale {Time.timeScale}, GiocoPausa {PauseMenu.GiocoPausa}");

New();
hits = l.collectables[0].GetCollectable();
foreach (var collectable in l.collectables) collectable.SetCollectable();
Console.WriteLine($"11 collectables: {hits}, then {l.collectables[0].GetCollectable()} after 2 pickups; in the scene {(bool)l.collectables[0].gameObject}, {(bool)l.collectables[1].gameObject}");

New();
// Read before the first Step, so no script's Start has run yet.
text = $"{CheckPoint.GetActiveCheckPointPosition()} before the start";
l.Step();
text += $"; {CheckPoint.CheckPointsList.Length} registered, none active {CheckPoint.GetActiveCheckPointPosition()}";
// Activated is set directly, without the player reaching the checkpoint.
l.checkPoints[1].Activated = true;
text += $", the second {CheckPoint.GetActiveCheckPointPosition()}";
l.checkPoints[0].Activated = true;
Console.WriteLine($"12 checkpoints: {text}, both {CheckPoint.GetActiveCheckPointPosition()}");

New();
l.Step();
// Both coroutines run on the boss's script, so each ends when the boss is destroyed or no longer
// active.
l.boss.StartCoroutine(l.eye.GetComponent<BoosBehaviour>().closeEye());
l.boss.StartCoroutine(l.boss.Damage());
var look = l.bossCheckPoint.GetComponent<Renderer>();
string flashes = look.material.name;
// Appends the material's name only when it differs from the last one appended, which gives
// Inattivo Attivo Inattivo Attivo.
Action flash = () => flashes += flashes.EndsWith(look.material.name) ? "" : " " + look.material.name;
// 31 steps × 0.02 s = 0.62 s; 54 more reach 85 steps = 1.70 s, and one more reaches 1.72 s, the
// times that are printed.
l.Step(31, flash);
text = $"at 0.62 s child 0 active {l.boss.transform.GetChild(0).gameObject.activeSelf}, respawn {CheckPoint.GetActiveCheckPointPosition()}, eye {l.eye.GetComponent<Animator>().playing}, eye active {l.eye.activeSelf}, its child 3 active {l.eye.transform.GetChild(3).gameObject.activeSelf}";
l.Step(54, flash);
var platforms = l.boss.transform.GetChild(1);
text += $"; platform {(bool)platforms.Find("Piattaforma")} at 1.70 s";
l.Step();
Console.WriteLine($"13 boss hit: checkpoint {flashes}; {text}, {(bool)platforms.Find("Piattaforma")} at 1.72 s");

New();
l.heart.setActivation(false);
text = $"{l.heart.gameObject.activeSelf} after setActivation(false)";
l.heart.setActivation(true);
Console.WriteLine($"14 heart icons: active {text}, {l.heart.gameObject.activeSelf} after setActivation(true)");

New();
// With timeScale 0, scaled time stays put, as the +0 printed shows, while real time still gains
// 0.02 per step: 74 steps are 1.48 s and the 75th reaches 1.50 s.
Time.timeScale = 0;
float time = Time.time;
l.Step(74);
text = $"{l.transition.gameObject.activeSelf} at 1.48 s";
l.Step();
Console.WriteLine($"15 start-of-scene transition: timeScale 0, scaled time +{Time.time - time}: active {text}, {l.transition.gameObject.activeSelf} at 1.5 s");
Time.timeScale = 1;

New();
l.bullet.GetComponent<bulletPhysics>().onPositionReached();
Console.WriteLine($"16 bullet end: particles emitting {l.bullet.transform.GetChild(0).GetComponent<ParticleSystem>().isEmitting}");

New();
l.plant.GetComponent<Changeable>().changeCollider();
// Child 2 of the plant is GFX, which holds GFX_Certe_Piante2.
var gfx = l.plant.transform.GetChild(2).Find("GFX_Certe_Piante2");
Console.WriteLine($"17 plant collider swap: box collider enabled {gfx.GetComponent<BoxCollider2D>().enabled}, capsule {gfx.GetComponent<CapsuleCollider2D>().enabled}");

// l and player are the top-level variables, so reassigning them here changes what every later
// statement reads.
void New()
{
    // The new Level's LoadScene destroys the previous Level's objects. Coroutines left on them are
    // dropped at the next Engine.Step, since their runner then reads as false.
    l = new Level();
    player = l.player.transform;
}

string Scene() => SceneManager.GetActiveScene().name;

// Hits taken until the scene turns to "GameOver".
int HitsToGameOver()
{
    int hits = 0;
    for (; Scene() != "GameOver" && hits < 10; hits++) l.health.decreaseHealth();
    return hits;
}
