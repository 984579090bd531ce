/*
 * Builds a fixed two-fighter scene in the stub engine and drives it with text commands, playing
 * the part of the editor and of the engine's input. The constructor wires every script's
 * references by hand: prefabs sit under an inactive holder, GameScreen gets its popups and effect
 * container, and the buttons, sound and light are set up before the player and the enemy, which
 * share the same bullet prefabs. Run turns one command into frame steps, an activation, a click or
 * a SendMessage. Find resolves the object each command names and prefers live effects over scene
 * objects. Status sums up both fighters, the effect count, the distance, the played sounds and the
 * shown popup in one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.ButtonSoundsEditor;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Does the engine's part: builds the scene that the editor would hold, and hands on button
/// presses, animation events and state callbacks as messages to named objects.
/// </summary>
public class DemoScene
{
    /// <summary>
    /// Every object built by Add, keyed by name. A later object with the same name replaces the
    /// earlier entry, so after the bullet loop "Role" maps only to the third bullet's sprite child.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public readonly GameScreen gameScreen;
    public readonly KungfuPlayer_1007 player;
    public readonly KungfuPlayer_1007 enemy;
    public readonly AudioSource audio;

    public DemoScene()
    {
        // Comes before the first Add, because each GameObject registers itself with the engine as
        // it is constructed.
        Engine.Clear();
        GameObject ground = Add("Ground", null, "Platform");
        // Centred at y -0.5 with height 1, the ground's top lies at y 0, so a fighter two units
        // high rests on it at y 1. The Platform tag and layer are what Controller2D's rays stop
        // on.
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

        // Prefabs stay under an inactive holder, out of the frame loop, until instantiated.
        GameObject prefabs = Add("Prefabs");
        prefabs.SetActive(false);
        GameObject hitEffect = Add("HitEffect", prefabs);
        var bullets = new List<KungfuPlayer_1007_Bullet>();
        // Three bullet prefabs, all tagged AttackPlayer. Each has its own damage script, the
        // shared hit effect prefab and a Role child whose SpriteRenderer the bullet shows or
        // hides.
        for (int i = 0; i < 3; i++)
        {
            GameObject go = Add("Bullet" + i, prefabs, "AttackPlayer");
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.2f);
            go.AddComponent<MMInfoCharacter>().idCharacter = 1007;
            go.AddComponent<MMDamage_1007_Bullet>();
            KungfuPlayer_1007_Bullet bullet = go.AddComponent<KungfuPlayer_1007_Bullet>();
            bullet.hit_Effect_Prefab = hitEffect;
            bullet.obj_role = Add("Role", go).AddComponent<SpriteRenderer>();
            bullets.Add(bullet);
        }
        T_1007_airA7 airA7 = Add("T_1007_airA7", prefabs).AddComponent<T_1007_airA7>();

        // GameScreen gets the camera animator, the effect container that spawned effects go under,
        // the jump and fall effect prefabs, and both popups, which start hidden so Status reports
        // none.
        gameScreen = Add("GameScreen").AddComponent<GameScreen>();
        gameScreen.EffectTransform = Add("Effects").transform;
        gameScreen.cameraAnimator = Add("Camera").AddComponent<Animator>();
        gameScreen.losePopup = Add("LosePopup");
        gameScreen.losePopup.SetActive(false);
        gameScreen.winPopup = Add("WinPopup");
        gameScreen.winPopup.SetActive(false);
        gameScreen.jumpEffectPrefab = Add("JumpEffect", prefabs);
        gameScreen.fallDownEffectPrefab = Add("FallDownEffect", prefabs);

        ButtonController buttons = Add("Buttons").AddComponent<ButtonController>();
        buttons.buttonSkill_E = Add("ButtonE", buttons.gameObject).AddComponent<ButtonSkill>();
        // The SoundManager script plays through this AudioSource, whose played list Status reads.
        audio = Add("SoundManager").AddComponent<AudioSource>();
        audio.gameObject.AddComponent<SoundManager>().audio = audio;
        // The click command reaches this click-sound script through the object name Button.
        Add("Button").AddComponent<ButtonClickSound>().ClickSound = new AudioClip { name = "click" };
        GameObject light = Add("Light");
        light.AddComponent<Animator>();
        light.AddComponent<SuperLight>().speed = 2;

        // The player starts at x -2 and the enemy at x 2. Only the player is handed to GameScreen.
        player = AddFighter("Player", 1007, -2, bullets, airA7);
        gameScreen._kungfuPlayer = player;
        enemy = AddFighter("Enemy", 1022, 2, bullets, airA7);
        // The enemy is flipped after AddFighter returns. Its hit box keeps local x 1, so its world
        // x becomes 2 + (-1 × 1) = 1, in front of it.
        enemy.transform.localScale = new Vector3(-1, 1, 1);

        // An enemy-side projectile that stays inactive until a command turns it on. It carries the
        // same character id, 1022, as the enemy.
        GameObject projectile = Add("Projectile", null, "AttackEnemy");
        projectile.SetActive(false);
        projectile.transform.position = new Vector3(2, 1, 0);
        projectile.AddComponent<BoxCollider2D>();
        projectile.AddComponent<MMInfoCharacter>().idCharacter = 1022;
        projectile.AddComponent<MMDamage_1022_Bullet>();
    }

    /// <summary>
    /// When tagAndLayer is given, it serves as both the tag and the layer name, so a tag and its
    /// layer must share one name.
    /// </summary>
    GameObject Add(string name, GameObject parent = null, string tagAndLayer = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        if (tagAndLayer != null)
        {
            go.tag = tagAndLayer;
            go.layer = LayerMask.NameToLayer(tagAndLayer);
        }
        objects[name] = go;
        return go;
    }

    /// <summary>A fighter with its parts, built inactive so its settings are in place before Awake.</summary>
    KungfuPlayer_1007 AddFighter(string name, int id, float x, List<KungfuPlayer_1007_Bullet> bullets, T_1007_airA7 airA7)
    {
        // Tag and layer take the fighter's name, Player or Enemy, and the hit box below gets
        // AttackPlayer or AttackEnemy.
        GameObject go = Add(name, null, name);
        go.SetActive(false);
        go.transform.position = new Vector3(x, 1, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        go.AddComponent<Controller2D>();
        go.AddComponent<Animator>();
        MMInfoCharacter info = go.AddComponent<MMInfoCharacter>();
        info.idCharacter = id;
        // Only the object named Player counts as the player, and that choice also picks
        // MMDamage_1007 over MMDamage_1022 below.
        info.isPlayer = name == "Player";
        go.AddComponent<MMInfoTalent>();
        go.AddComponent<MMHpPlayer>();
        go.AddComponent<MMSoundPlayer>().listClip = new[] { new AudioClip { name = "fallDown" } };
        if (info.isPlayer)
        {
            go.AddComponent<MMDamage_1007>();
        }
        else
        {
            go.AddComponent<MMDamage_1022>();
        }
        KungfuPlayer_1007 fighter = go.AddComponent<KungfuPlayer_1007>();
        fighter.hpGroup = Add(name + "HP", go);
        fighter.list_Bullet_1007_Prefabs = bullets;
        fighter.t_1007_airA7Prefab = airA7;
        // The hit box starts inactive, one unit ahead of the body, with a 1.5 by 1 box. The on and
        // off commands toggle it by names such as EnemyHitBox.
        GameObject hitBox = Add(name + "HitBox", go, "Attack" + name);
        hitBox.SetActive(false);
        hitBox.transform.localPosition = new Vector3(1, 0, 0);
        hitBox.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1);
        go.SetActive(true);
        return fighter;
    }

    /// <summary>An effect under the effect container whose name starts so, or else a scene object, by its name.</summary>
    public GameObject Find(string name)
    {
        // Spawned clones carry a (Clone) suffix, so the prefix match lets a command naming
        // T_1007_airA7 reach the live clone instead of the prefab held in objects. The first
        // matching child wins.
        foreach (Transform child in gameScreen.EffectTransform)
        {
            if (child.gameObject.name.StartsWith(name))
            {
                return child.gameObject;
            }
        }
        // An unknown name throws ArgumentException and stops the command.
        return objects.TryGetValue(name, out GameObject go) ? go : throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// One command: frames N, on/off OBJECT, click OBJECT, or OBJECT METHOD [ARG] with ARG a
    /// SkillType name, a whole number or a word.
    /// </summary>
    public void Run(string command)
    {
        // Runs of spaces collapse, and any words after the third are ignored.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "frames")
        {
            // A count of zero or less steps no frames, and a non-number makes int.Parse throw.
            for (int i = int.Parse(words[1]); i > 0; i--)
            {
                Engine.Tick();
            }
        }
        else if (words[0] == "on" || words[0] == "off")
        {
            Find(words[1]).SetActive(words[0] == "on");
        }
        else if (words[0] == "click")
        {
            // The object must carry a script implementing IPointerClickHandler. An empty
            // PointerEventData is passed to it.
            Find(words[1]).GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        }
        else
        {
            // Without a third word arg stays null, so SendMessage looks for a method with no
            // parameters.
            object arg = null;
            if (words.Length > 2)
            {
                // A SkillType name is tried first, then a whole number, and any other word, such
                // as strong, is passed as a string. Methods are matched by name and parameter
                // count only, so the value's type must suit the receiver.
                arg = Enum.TryParse(words[2], out SkillType skill) ? skill : int.TryParse(words[2], out int number) ? number : words[2];
            }
            Find(words[0]).SendMessage(words[1], arg);
        }
    }

    public string Status()
    {
        // Lose is checked first, so with both popups shown Status reports lose.
        string popup = gameScreen.losePopup.activeSelf ? "lose" : gameScreen.winPopup.activeSelf ? "win" : "none";
        // The effect count covers direct children of the effect container only.
        return $"{Fighter(player)} | {Fighter(enemy)} | effects {gameScreen.EffectTransform.Cast<Transform>().Count()}"
            + $" | distance {gameScreen.quangDuongDiChuyen:0.00} | sounds [{string.Join(",", audio.played.Select(c => c.name))}] | popup {popup}";
    }

    static string Fighter(KungfuPlayer_1007 f)
    {
        // hp is left blank when the fighter has no mmHpPlayer.
        return $"{f.gameObject.name} {f.transform.position} {f.animtorState} hp {f.mmHpPlayer?.GetHP()}";
    }
}
