// The host's part: builds the scenes from the game's scripts, runs the frame loop, plays typed input.
using System;
using System.Linq;
using DG.Tweening;
using ProBuilder2.Common;
using ProBuilder2.Examples;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

// Reads one command per console line, turns it into input, advances the simulation and prints a
// one-line state report. Scenes.Build is registered before the first load, so every load, starting
// with "Game", constructs its objects through it. Run steps the engine in fixed 0.02 s frames, and
// Show then reads the live objects back, using the item field that Build stored.
SceneManager.buildScene = Scenes.Build;
SceneManager.LoadScene("Game");
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ');
    // Axes are cleared for every line, so stick input lasts only for its own run, and "take" or
    // "scene" lines run with none.
    Input.axes.Clear();
    // Anything other than "take" or "scene Name" is read as horizontal and vertical axis values;
    // for example, "1 0" walks along +x.
    if (words[0] == "take")
        Input.buttonsDown.Add("TakeItem");
    else if (words[0] == "scene")
        FindObjectOfType<MenuManager>().ChangeScene(words[1]);
    else
        (Input.axes["Horizontal"], Input.axes["Vertical"]) = (float.Parse(words[0]), float.Parse(words[1]));
    // An optional third word gives the seconds to run, so "0 1 0.5" holds up-input for 25 frames;
    // without it, one frame runs.
    Scenes.Run(words.Length == 3 ? float.Parse(words[2]) : 0.02f);
    Console.WriteLine(Scenes.Show());
}

public static class Scenes
{
    /// <summary>
    /// Set only when Game is built, which is the one scene with a MovementCharacter, the condition
    /// under which Show reads it, including while the bone is carried.
    /// </summary>
    static Transform item;

    /// <summary>
    /// The 0.001 threshold absorbs float leftovers. 0.02 gives one frame, 0.05 gives three (at
    /// 0.05, 0.03 and 0.01), and zero gives none, so time is rounded up to whole frames.
    /// </summary>
    public static void Run(float seconds)
    {
        for (; seconds > 0.001f; seconds -= 0.02f) Engine.Frame(0.02f);
    }

    /// <summary>
    /// The position is set after parenting, so x and z are local to the parent, or world
    /// coordinates when parent is null; y is always 0.
    /// </summary>
    static GameObject Make(string name, float x, float z, Transform parent = null)
    {
        GameObject obj = new(name);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new(x, 0, z);
        return obj;
    }

    /// <summary>
    /// Owners and pets get a child "Model" that holds both the tween, handed out through floating,
    /// and the sprite.
    /// </summary>
    static Transform Model(Transform parent, out DOTweenAnimation floating)
    {
        floating = Make("Model", 0, 0, parent).AddComponent<DOTweenAnimation>();
        return floating.gameObject.AddComponent<SpriteRenderer>().transform;
    }

    /// <summary>
    /// New enter and exit events replace any earlier ones, each with a single listener; the
    /// collider radius sets how far the trigger reaches.
    /// </summary>
    static void Zone(string name, float x, float z, float radius, Action enter, Action exit)
    {
        Hazard zone = Make(name, x, z).AddComponent<Hazard>();
        zone.gameObject.AddComponent<Collider>().radius = radius;
        (zone.onEnter = new()).AddListener(enter);
        (zone.onExit = new()).AddListener(exit);
    }

    /// <summary>
    /// Every scene gets the menu. HueCube and Gallery add one object and return, and only Game goes
    /// on to build the play area.
    /// </summary>
    public static void Build(string scene)
    {
        Make("Menu", 0, 0).AddComponent<MenuManager>();
        if (scene == "HueCube")
            Make("HueCube", 0, 0).AddComponent<HueCube>();
        if (scene == "Gallery")
        {
            IlustracionManager gallery = Make("Gallery", 0, 0).AddComponent<IlustracionManager>();
            gallery.ilustrations = [gallery.gameObject.AddComponent<Image>(), gallery.gameObject.AddComponent<Image>()];
            gallery.ilustracionesSprite = [new Sprite { name = "owner0" }, new Sprite { name = "owner1" }];
        }
        if (scene != "Game")
            return;

        GameObject player = Make("Player", 0, 0);
        player.tag = "Player";
        player.AddComponent<AudioSource>();
        player.AddComponent<Collider>().radius = 1.5f;
        MovementCharacter walk = player.AddComponent<MovementCharacter>();
        walk.rb = player.AddComponent<Rigidbody>();
        walk.anim = player.AddComponent<Animator>();
        walk.audioCement = player.AddComponent<AudioSource>();
        walk.audioParque = player.AddComponent<AudioSource>();
        walk.model = Make("Model", 0, 0, player.transform).AddComponent<SpriteRenderer>().transform;
        walk.model.gameObject.AddComponent<SortingByZ>();
        TakeItem take = player.AddComponent<TakeItem>();
        take.posItem = Make("PosItem", 0, 0, player.transform).transform;
        take.info = player.AddComponent<CanvasGroup>();
        take.info.alpha = 0;
        (take.pick, take.drop) = (new(), new());
        item = Make("Bone", 3, 0).transform;
        item.gameObject.tag = "Item";
        item.gameObject.AddComponent<Collider>();

        MusicManager music = Make("Music", 0, 0).AddComponent<MusicManager>();
        music.musicHumam = music.gameObject.AddComponent<AudioSource>();
        music.musicAnimal = music.gameObject.AddComponent<AudioSource>();
        music.musicParque = music.gameObject.AddComponent<AudioSource>();
        // Human music starts at full volume and the other tracks start silent, since the player
        // starts outside every zone.
        music.musicAnimal.volume = music.musicParque.volume = 0;
        music.musicHumam.volume = music.maxVolumen;
        // Mud drops top speed to 2 and restores 5 on exit; the square around (14, 0) overlaps the
        // first owner's spot.
        Zone("Park", 0, 8, 3, () => { walk.ChangeZone(true); music.ChangeParque(); }, () => { walk.ChangeZone(false); music.ChangeHuman(); });
        Zone("Mud", 9, 0, 0.5f, () => walk.ChangeMaxSpeed(2), () => walk.ChangeMaxSpeed(5));
        Zone("Square", 14, 0, 5, music.ChangeAnimal, music.ChangeHuman);

        GameManager game = Make("GameManager", 0, 0).AddComponent<GameManager>();
        game.pairs = [];
        // Pair id sits at z = id * 6, with its owner at local x 14 and its pet at x -3. Only pair
        // 0 starts active, and each pet starts out following the player.
        for (int id = 0; id < 2; id++)
        {
            GameObject pair = Make("Pair", 0, id * 6);
            pair.SetActive(id == 0);
            game.pairs.Add(pair);
            Owner owner = Make("Owner", 14, 0, pair.transform).AddComponent<Owner>();
            owner.idOwner = id;
            owner.gameObject.AddComponent<Collider>().radius = 3;
            owner.gameObject.AddComponent<AudioSource>();
            owner.anim = owner.gameObject.AddComponent<Animator>();
            owner.parejaEncontrada = new();
            owner.model = Model(owner.transform, out owner.floating);
            IAPet pet = Make("Pet", -3, 0, pair.transform).AddComponent<IAPet>();
            pet.gameObject.tag = "Pet";
            pet.idPet = id;
            pet.pet = pet.gameObject.AddComponent<NavMeshAgent>();
            pet.gameObject.AddComponent<Collider>();
            pet.anim = pet.gameObject.AddComponent<Animator>();
            pet.model = Model(pet.transform, out pet.floating);
            pet.target = player.transform;
        }
    }

    public static string Show()
    {
        string text = $"t={Time.time:0.00}";
        // Sections are added only when their objects exist, so one report format serves all three
        // scenes.
        if (FindObjectOfType<MovementCharacter>() is { } walk)
        {
            TakeItem take = walk.GetComponent<TakeItem>();
            MusicManager music = FindObjectOfType<MusicManager>();
            text += $" player {walk.transform.position} facing {walk.model.eulerAngles.y:0} Run {walk.anim.GetBool("Run")} Obj {walk.anim.GetBool("Obj")}"
                + $" steps park {walk.audioParque.volume} cement {walk.audioCement.volume} speedMax {walk.speedMax}"
                + $" | item {item.position} held {take.withItem} hint {take.info.alpha:0.##}"
                + $" | music human {music.musicHumam.volume:0.##} animal {music.musicAnimal.volume:0.##} park {music.musicParque.volume:0.##}";
            if ((FindObjectOfType<Owner>(), FindObjectOfType<IAPet>()) is ({ } owner, { } pet))
                text += $" | owner {owner.idOwner} {owner.model.position} Found {owner.anim.GetBool("Found")}"
                    + $" pet {pet.idPet} {pet.model.position} Found {pet.anim.GetBool("Found")}";
            text += $" | ownerHappy [{string.Join(", ", GameManager.sGameManager.ownerHappy)}]";
        }
        if (FindObjectOfType<IlustracionManager>() is { } gallery)
            text += " gallery" + string.Concat(gallery.ilustrations.Select(i => $" {i.sprite?.name ?? "none"} {i.color}"));
        if (FindObjectOfType<pb_Object>() is { } cube)
            text += " cube" + string.Concat(cube.sharedIndices.Select(s => $" {cube.meshColors[s.array[0]]}"));
        return text;
    }
}
