/*
 * Drives the gameplay scripts by building small scenes with the World helpers, sending Do command
 * strings such as key presses, clicks and waits, and checking scene names, object activity,
 * velocities and the script the Parser is running. StartedGame is the shared entry for tests that
 * need the opening script out of the way: it builds the scene, waits for games0 to start and
 * finishes it. State carries through Data.Instance() flags such as getandesen, the Signal pause
 * flags and the Parser, so tests set the flags they rely on before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The gameplay scripts, with the few objects a scene would hold for each job.
public class GameplayTests : World
{
    /// <summary>
    /// Gives the active scene's name as a plain string so scene switches can be compared directly
    /// in asserts.
    /// </summary>
    static string SceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    static string RunningScript()
    {
        // Returns null once the Parser reports it is finished, otherwise element 2 of
        // Parser.script, which the asserts search for the name of the script just started.
        // Assert.Contains fails on a null result, so checks made after a script has ended use
        // Parser.IsFinish instead.
        return Parser.IsFinish ? null : Parser.script[2];
    }

    Game StartedGame(out SwordManScript player)
    {
        Game game = Scene(out player);
        Do("wait 0.02");
        // Checking here, before Finish, makes a scene that never starts games0 fail at this point
        // rather than in a later, less obvious assert.
        Assert.Contains("games0", RunningScript());
        Finish();
        return game;
    }

    [Fact]
    public void ClockFollowsTheSceneExitQuitsAndTSwapsTimesWithTheScissors()
    {
        Game game = StartedGame(out _);
        // The clock shows 30 years ahead of the real year: for a real year Y the Year text is
        // Y+30, and after the T swap it is Y+20, which year - 10 checks below. The Month text is
        // the two-digit month wrapped in slashes.
        int year = DateTime.Now.Year + 30;
        Assert.Equal((year.ToString(), "/" + DateTime.Now.ToString("MM") + "/"), (game.Year.text, game.Month.text));
        // With getandesen false the T key is expected to do nothing, so the scene stays Game;
        // setting it true is what lets the next T reach Game0.
        Data.Instance().getandesen = false;
        Do("key T");
        Assert.Equal("Game", SceneName());
        Data.Instance().getandesen = true;
        Do("key T", "wait 0.02");
        Assert.Equal(("Game0", (year - 10).ToString()), (SceneName(), game.Year.text));
        // The same Game object is read after loading city and then Start, where the clock is
        // expected to show fixed placeholder texts instead of the time.
        SceneManager.LoadScene("city");
        Do("wait 0.02");
        Assert.Equal(("????", "??"), (game.Year.text, game.Minute.text));
        SceneManager.LoadScene("Start");
        Do("wait 0.02");
        Assert.Equal(("0000", "00:"), (game.Year.text, game.Hour.text));
        Do("click Exit");
        Assert.True(Engine.QuitCalled);
        // QuitCalled is cleared so a later test that checks quitting does not see the value left
        // by this one.
        Engine.QuitCalled = false;
    }

    [Fact]
    public void TSwapsIceAndSeaWorldsAndRunsTheIceScriptOnTheFirstVisitOnly()
    {
        Game game = StartedGame(out _);
        Data.Instance().getandesen = true;
        // Starting in iceworld, each T press alternates with seaworld and switches the sea and ice
        // objects to match the scene.
        SceneManager.LoadScene("iceworld");
        Do("key T");
        Assert.Equal(("seaworld", true, false), (SceneName(), game.sea.activeInHierarchy, game.ice.activeInHierarchy));
        Do("key T");
        Assert.Equal(("iceworld", false, true), (SceneName(), game.sea.activeInHierarchy, game.ice.activeInHierarchy));
        // The first return to iceworld starts starticeworld; after it is finished, a further round
        // trip leaves the Parser finished, which shows the script runs only on that first visit.
        Assert.Contains("starticeworld", RunningScript());
        Finish();
        Do("key T", "key T");
        Assert.Equal("iceworld", SceneName());
        Assert.True(Parser.IsFinish);
    }

    [Fact]
    public void DoorRunsItsScriptOnceAndHThereLoadsTheNextScene()
    {
        StartedGame(out SwordManScript player);
        player.transform.position = new Vector3(3, 0, 0);
        // The door is placed 0.2 to the right of the player at x 3, close enough that the door
        // script is expected to start within 0.04 seconds.
        Solid("door", 3.2f, 0, Door, true, 0.1f);
        Do("wait 0.04");
        Assert.Contains("door", RunningScript());
        Finish();
        // Staying beside the door for another half second must not start its script again.
        Do("wait 0.5");
        Assert.True(Parser.IsFinish);
        // One second after H the scene is still Game and it becomes Game2 by five seconds in, so
        // the load is delayed; the player then stands at the origin with Light1 off and startdown
        // running.
        Do("key H", "wait 1");
        Assert.Equal("Game", SceneName());
        Do("wait 4");
        Assert.Equal("Game2", SceneName());
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.False(player.Light1.activeInHierarchy);
        Assert.Contains("startdown", RunningScript());
    }

    [Fact]
    public void PlayerMovesFlipsJumpsFromTheGroundAndFreezesWhilePaused()
    {
        SwordManScript player = Player();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // The ground at y -0.92 lies under the player, so the first Space is a jump from the
        // ground.
        Solid("ground", 0, -0.92f, Ground, width: 10);
        Do("key D 0.1");
        // Holding D for 0.1 seconds gives a horizontal speed of exactly 5, moves the player right
        // and flips localScale.x to -1; A flips it back to 1.
        Assert.Equal(5, body.velocity.x);
        Assert.True(player.transform.position.x > 0);
        Assert.Equal(-1, player.transform.localScale.x);
        Do("key A");
        Assert.Equal(1, player.transform.localScale.x);
        player.transform.position = Vector3.zero;
        body.velocity = Vector2.zero;
        Do("key Space", "wait 0.02");
        Assert.Equal(12, body.velocity.y);
        Do("key Space", "wait 0.02");
        Assert.Equal(12, body.velocity.y);
        // With ACTIONPAUSE set, a D press must neither move the player nor leave any velocity. The
        // flag is cleared before the assert so a failure does not leave it set for later tests.
        Signal.SetSingal("ACTIONPAUSE", true);
        Vector3 at = player.transform.position;
        Do("key D 0.1");
        Signal.SetSingal("ACTIONPAUSE", false);
        Assert.Equal((at, 0f), (player.transform.position, body.velocity.magnitude));
    }

    [Fact]
    public void PlayerJumpsOnceInTheAirAfterLeavingTheGround()
    {
        // Starting at height 50 with no ground below, both jumps are made in the air.
        Rigidbody2D body = Player(0, 50).GetComponent<Rigidbody2D>();
        Do("key Space", "wait 0.02");
        Assert.Equal(12, body.velocity.y);
        Do("key Space", "wait 0.02");
        Assert.Equal(12, body.velocity.y);
    }

    [Fact]
    public void PlayerAttacksTogglesWeaponAndTakesTheGearNextToAndersen()
    {
        SwordManScript player = Player();
        Animator animator = player.GetComponent<Animator>();
        // The Mouse0 attack is expected to clear CanAttack and, with setcanattack attached to the
        // Attack state, to set it again 0.02 seconds later.
        animator.AddBehaviour("Attack", new setcanattack());
        GameObject light = Get<GameObject>(player, "light");
        Data.Instance().getandesen = false;
        Do("key Mouse0");
        Assert.False(animator.GetBool("CanAttack"));
        Do("wait 0.02");
        Assert.True(animator.GetBool("CanAttack"));
        // Q hides the weapon and a second Q shows it again; E while getandesen is false leaves the
        // light off.
        Do("key Q");
        Assert.False(player.weapon.activeInHierarchy);
        Do("key Q", "key E");
        Assert.True(player.weapon.activeInHierarchy);
        Assert.False(light.activeInHierarchy);
        // Andersen placed 1.5 to the right starts the andesen script. After it is finished, R
        // takes the gear, setting getandesen and showing the hat, weapon and tishiui objects, and
        // two more E presses leave both lights on.
        Solid("andersen", 1.5f, 0, Andersen);
        Do("wait 0.02");
        Assert.Contains("andesen", RunningScript());
        Finish();
        Do("key R", "wait 0.02");
        Assert.True(Data.Instance().getandesen);
        Assert.True(player.HatHelmet.activeInHierarchy && player.Weapon.activeInHierarchy && player.tishiui.activeInHierarchy);
        Do("key E", "key E");
        Assert.True(light.activeInHierarchy && player.Light1.activeInHierarchy);
    }

    [Fact]
    public void TrapCostsOneHealthAndDeathRespawnsAtTheCheckpoint()
    {
        SwordManScript player = Player();
        // With maxhealth 2 the first trap hit takes health from 2 to 1 without the die sound, and
        // the second hit is fatal, playing Audio/die; health reads 2 again right after the death.
        player.maxhealth = 2;
        player.LoadingEffect = Effect(player);
        Solid("checkpoint", 5, 0, trigger: true).AddComponent<respawncheckpoint>();
        GameObject trap = Solid("trap", 0, 10, trigger: true);
        trap.AddComponent<trapscript>();
        player.transform.position = new Vector3(5, 0, 0);
        // Touching the checkpoint at x 5 records that position in Data.Instance().respawnpos, the
        // spot the respawn returns to.
        Do("wait 0.02");
        Assert.Equal(new Vector3(5, 0, 0), Data.Instance().respawnpos);
        player.transform.position = trap.transform.position;
        Do("wait 0.02");
        Assert.Equal(1, Get<int>(player, "health"));
        Assert.False(AudioManager.Audio.ContainsKey("Audio/die"));
        // Moving to the origin and back gives a fresh entry into the trap for the second hit.
        player.transform.position = Vector3.zero;
        Do("wait 0.02");
        player.transform.position = trap.transform.position;
        Do("wait 0.02");
        Assert.True(AudioManager.Audio.ContainsKey("Audio/die"));
        Assert.Equal(2, Get<int>(player, "health"));
        Assert.True(player.GetComponent<Animator>().GetBool("Isdead"));
        // Six seconds after the death the player is back at the checkpoint with Isdead cleared.
        Do("wait 6");
        Assert.Equal(new Vector3(5, 0, 0), player.transform.position);
        Assert.False(player.GetComponent<Animator>().GetBool("Isdead"));
    }

    [Fact]
    public void WallTrapRespawnsThroughTheSecondEffect()
    {
        SwordManScript player = Player();
        LoadingEffectScript effect = player.LoadingEffect = Effect(player);
        // respawnpos is set directly instead of through a checkpoint. Inside the wall trap from
        // the start, the effect reports loadingDone with andesenword alpha above 1 after 3
        // seconds, and by 7 seconds the player stands at x -4 with loadingDone cleared again.
        Data.Instance().respawnpos = new Vector3(-4, 0, 0);
        Solid("wall", 0, 0, trigger: true).AddComponent<trapscript>().traptype = TrapType.Wall;
        Do("wait 3");
        Assert.True(effect.loadingDone && effect.andesenword.color.a > 1);
        Do("wait 4");
        Assert.Equal(new Vector3(-4, 0, 0), player.transform.position);
        Assert.False(effect.loadingDone);
    }

    [Fact]
    public void DragonFiresThroughEventsAtThePlayerStopsWhilePausedAndDiesToTheSword()
    {
        // The fireball prefab sits far away at y 1000 so it touches nothing itself; the dragon's
        // shots are its clones, found by the FireBall(Clone) name.
        GameObject fireball = Solid("FireBall", 0, 1000, trigger: true);
        fireball.AddComponent<Rigidbody2D>();
        fireball.AddComponent<FireBall>();
        GameObject dragon = Solid("Dragon", 10, 0);
        dragon.AddComponent<Animator>().AddBehaviour("die", new setisendtrue());
        DragonScript script = dragon.AddComponent<DragonScript>();
        script.projectilePrefab = fireball;
        script.shootpos = Make("shootpos", 9, 0, dragon);
        script._lookDirection = new Vector2(-1, 0);
        // With shoottimer 0.5 the first shot is expected to exist 0.52 seconds in, fired from
        // shootpos at x 9 along _lookDirection.
        script.shoottimer = 0.5f;
        Solid("event", 7.5f, 0, trigger: true);
        SwordManScript player = Player(5, 0);
        player.maxhealth = 10;
        // Fired from x 9 at speed 3 toward the player at x 5, the ball needs about 1.3 seconds to
        // cover 4 units, so it still exists 0.8 seconds later and is gone after 0.4 more, with
        // health down from 10 to 9.
        Do("wait 0.52");
        GameObject ball = GameObject.Find("FireBall(Clone)");
        Assert.Equal((-3f, -1f), (ball.GetComponent<Rigidbody2D>().velocity.x, ball.transform.localScale.x));
        Do("wait 0.8");
        Assert.True(ball);
        Do("wait 0.4");
        Assert.False(ball);
        Assert.Equal(9, Get<int>(player, "health"));
        // While ACTIONPAUSE is set, the dragon's private timer must not move over a full second.
        Signal.SetSingal("ACTIONPAUSE", true);
        float timer = Get<float>(script, "timer");
        Do("wait 1");
        Signal.SetSingal("ACTIONPAUSE", false);
        Assert.Equal(timer, Get<float>(script, "timer"));
        // The sword starts at y 50 as a child of the player so it touches nothing until it is
        // moved onto the dragon after the attack; with the dragon's health set to 1, one hit
        // destroys it within 0.1 seconds.
        GameObject sword = Solid("sword", 5, 50, trigger: true);
        sword.transform.SetParent(player.transform);
        sword.AddComponent<swordtrigger>();
        Set(script, "health", 1);
        Do("key Mouse0");
        sword.transform.position = dragon.transform.position;
        Do("wait 0.1");
        Assert.False(dragon);
    }

    [Fact]
    public void EventTriggerRunsItsDialogOnceAndTheFinalDialogEndsTheGame()
    {
        Game game = StartedGame(out SwordManScript player);
        // The trigger starts at y 10 and is moved onto the player so the dialog starts on entry;
        // moving it away and back after finishing must not start it again.
        GameObject trigger = Solid("event", 0, 10, trigger: true);
        trigger.AddComponent<eventscript>().dialogname = "door";
        trigger.transform.position = Vector3.zero;
        Do("wait 0.02");
        Assert.Contains("door", RunningScript());
        Finish();
        trigger.transform.position = new Vector3(0, 10, 0);
        Do("wait 0.02");
        trigger.transform.position = Vector3.zero;
        Do("wait 0.04");
        Assert.True(Parser.IsFinish);
        Data.Instance().endgame = false;
        // The final object sits at x 20 and detects the player through playerLayer, a bit mask
        // built from PlayerLayer; the player is moved to x 16.8, 3.2 away, where the final script
        // is expected to start.
        objmakedialog final = Make("final", 20, 0).AddComponent<objmakedialog>();
        final.dialogname = "final";
        final.playerLayer = 1 << PlayerLayer;
        player.transform.position = new Vector3(16.8f, -1, 0);
        Do("wait 0.02");
        Assert.Contains("final", RunningScript());
        Finish();
        // Finishing final shows final1, switches to final2 after 6 seconds and sets endgame only
        // after another 6; endgame was cleared beforehand so the last assert proves this run set
        // it.
        Assert.True(game.LoadingEffect.final1.activeInHierarchy);
        Do("wait 6");
        Assert.True(game.LoadingEffect.final2.activeInHierarchy && !game.LoadingEffect.final1.activeInHierarchy);
        Assert.False(Data.Instance().endgame);
        Do("wait 6");
        Assert.True(Data.Instance().endgame);
    }

    [Fact]
    public void EnemyDialogChangesTheSceneAfterItEnds()
    {
        StartedGame(out SwordManScript player);
        // The enemy dialog object 3 to the right of the player starts the enemy script, and the
        // scene becomes Game2 within 5 seconds of finishing it.
        objmakedialog enemy = Make("enemy", 3, 0).AddComponent<objmakedialog>();
        enemy.dialogname = "enemy";
        enemy.playerLayer = 1 << PlayerLayer;
        Do("wait 0.02");
        Assert.Contains("enemy", RunningScript());
        Finish();
        Do("wait 5");
        Assert.Equal("Game2", SceneName());
    }

    [Fact]
    public void SmallPartsHideGearMoveTheCameraLoadStartAndKeepObjects()
    {
        GameObject npc = Make("andersen");
        andesen gear = npc.AddComponent<andesen>();
        gear.Weapon = Make("w", parent: npc);
        gear.Shield = Make("s", parent: npc);
        gear.HatHelmet = Make("h", parent: npc);
        // andesen keeps its three gear children shown while getandesen is false and hides all of
        // them once it is true.
        Data.Instance().getandesen = false;
        Do("wait 0.02");
        Assert.True(gear.Weapon.activeInHierarchy);
        Data.Instance().getandesen = true;
        Do("wait 0.02");
        Assert.False(gear.Weapon.activeInHierarchy || gear.Shield.activeInHierarchy || gear.HatHelmet.activeInHierarchy);
        CamerController camera = Make("camera").AddComponent<CamerController>();
        // With speed 5, one second of RightArrow would carry the camera 5 units, but the clamps at
        // -1 and 1 stop it; the ranges leave a little slack past each clamp.
        camera.speed = 5;
        camera.clampLeft = -1;
        camera.clampRight = 1;
        Do("key RightArrow 1");
        Assert.InRange(camera.transform.position.x, 0.99f, 1.11f);
        Do("key LeftArrow 1");
        Assert.InRange(camera.transform.position.x, -1.11f, -0.99f);
        GameObject start = Make("startcanvas");
        start.AddComponent<startcanvasscript>().startbtn = Make("startbtn", parent: start).AddComponent<Button>();
        // Clicking startbtn after a 0.02 wait loads the Start scene.
        Do("wait 0.02", "click startbtn");
        Assert.Equal("Start", SceneName());
        // Save's objects field is filled through Set, and one frame later npc is expected among
        // the objects Engine keeps.
        Set(Make("saver").AddComponent<Save>(), "objects", new List<UnityEngine.Object> { npc });
        Do("wait 0.02");
        Assert.Contains(npc, Engine.Kept);
        // Of two loading effects created together, the first becomes
        // LoadingEffectScript.loadingEffect and the second is destroyed, so only one instance
        // remains.
        LoadingEffectScript first = Effect(null), second = Effect(null);
        Do("wait 0.02");
        Assert.Same(first, LoadingEffectScript.loadingEffect);
        Assert.True(first && !second);
    }
}
