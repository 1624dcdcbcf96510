/*
 * A shared base for game tests. It builds the game world once per run and resets to a fixed
 * starting state before each test. It also builds scene objects by hand and tracks them so they
 * are removed afterwards. Make registers every object. Solid, Player, Effect and Scene build on
 * it, and Scene wires the Game to the player, the loading effect and the camera. Do sends console
 * commands, and Set and Get reach non-public fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The one world of the game, as the host creates it; each test starts at the title menu, and the
// objects a test makes, as a scene would hold them, are destroyed after it.
public abstract class World : IDisposable
{
    /// <summary>
    /// Layer numbers that Player turns into masks with 1 &lt;&lt; n; Ground 8 becomes the mask 256.
    /// </summary>
    public const int Ground = 8, Door = 9, Andersen = 10, PlayerLayer = 11;
    /// <summary>
    /// Every object from Make lands here and is destroyed in Dispose.
    /// </summary>
    readonly List<GameObject> made = new List<GameObject>();

    /// <summary>
    /// Runs once, before the first test's constructor, so the world is created a single time.
    /// </summary>
    static World()
    {
        Program.CreateWorld();
        Engine.Frame();
    }

    protected World()
    {
        // Both panels are closed and volumes reset, so a test never inherits them from the last
        // one.
        BagPanel.Close();
        SettingPanel.Close();
        AudioManager.MusicVolume = AudioManager.SoundVolume = 0.5f;
        ((PausePanel)PanelManager.GetPanel("PausePanel")).MainButtonOnClick();
        Engine.Point(null);
        Engine.Run(1.1f);
    }

    public void Dispose()
    {
        // Unity's Destroy takes effect at frame end, so the following Frame lets the objects
        // vanish before the next test begins.
        made.ForEach(UnityEngine.Object.Destroy);
        Engine.Frame();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    // Answers the running dialog script to its end and waits for the world to resume.
    protected static void Finish()
    {
        // At most 50 rounds of Space plus 0.1 seconds, about 5 seconds in all, stopping early once
        // Parser.IsFinish is true.
        for (int i = 0; i < 50 && !Parser.IsFinish; i++)
        {
            Do("key Space", "wait 0.1");
        }
        Engine.Run(1.1f);
    }

    protected static void Set(object target, string field, object value)
    {
        // Finds public or non-public instance fields on the runtime type; an unknown name makes
        // GetField return null, so SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static T Get<T>(object target, string field)
    {
        // Unlike Set, this looks only at non-public fields.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    protected GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        // Unity's bool conversion is false for null and for destroyed objects.
        if (parent)
        {
            // SetParent keeps world position by default, so x and y stay world coordinates.
            go.transform.SetParent(parent.transform);
        }
        made.Add(go);
        return go;
    }

    protected GameObject Solid(string name, float x, float y, int layer = 0, bool trigger = false, float width = 1)
    {
        GameObject go = Make(name, x, y);
        go.layer = layer;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        // Width sets only the x size; the height is always 1.
        box.size = new Vector2(width, 1);
        return go;
    }

    // sword_man as the scene holds it: gear hidden until taken, the animator able to attack.
    protected SwordManScript Player(float x = 0, float y = 0)
    {
        GameObject go = Solid("sword_man", x, y, PlayerLayer);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>().SetBool("CanAttack", true);
        SwordManScript player = go.AddComponent<SwordManScript>();
        player.groundLayer = 1 << Ground;
        player.doorLayer = 1 << Door;
        player.andesenLayer = 1 << Andersen;
        player.weapon = Make("weapon", parent: go);
        Set(player, "light", Make("light", parent: go, active: false));
        // Each name must match a field on SwordManScript, or Set throws.
        foreach (string gear in new[] { "Weapon", "Shield", "HatHelmet", "Light1", "Light2", "tishiui" })
        {
            Set(player, gear, Make(gear, parent: go, active: false));
        }
        return player;
    }

    protected LoadingEffectScript Effect(SwordManScript player)
    {
        GameObject go = Make("LoadingEffect");
        LoadingEffectScript effect = go.AddComponent<LoadingEffectScript>();
        effect.blackImage = Make("black", parent: go).AddComponent<Image>();
        effect.Die = Make("die", parent: go).AddComponent<Text>();
        effect.andesenword = Make("andesenword", parent: go).AddComponent<Text>();
        // All three start fully transparent.
        effect.blackImage.color = effect.Die.color = effect.andesenword.color = Color.clear;
        effect.final1 = Make("final1", parent: go, active: false);
        effect.final2 = Make("final2", parent: go, active: false);
        effect.player = player;
        effect.cv = go.AddComponent<CinemachineVirtualCamera>();
        go.AddComponent<CinemachineTransposer>();
        return effect;
    }

    // The Game object with its clock, exit button, player and loading effect.
    protected Game Scene(out SwordManScript player)
    {
        player = Player();
        // The player and the game share one loading effect and one virtual camera.
        player.LoadingEffect = Effect(player);
        GameObject go = Make("Game");
        Game game = go.AddComponent<Game>();
        game.player = player;
        game.LoadingEffect = player.LoadingEffect;
        game.cv = player.LoadingEffect.cv;
        game.exit = Make("Exit", parent: go).AddComponent<Button>();
        foreach (string clock in new[] { "Year", "Month", "Day", "Hour", "Minute" })
        {
            Set(game, clock, Make(clock, parent: go).AddComponent<Text>());
        }
        foreach (string part in new[] { "sea", "ice", "bg1", "bg2" })
        {
            // Only "ice" starts active; the other three start inactive.
            Set(game, part, Make(part, parent: go, active: part == "ice"));
        }
        return game;
    }
}
