/*
 * Constructs, in code, one of four scenes chosen by name: the arena map, a minigame picker, a
 * winner screen or a game breaker screen. Build rebuilds the four heroes and then dispatches to
 * one builder. The helpers create named and tagged objects, blank named assets and colliders, and
 * every builder uses them. The map builder makes its prefabs first, then the HUD, arena, set
 * pieces and spawn AI, and wires them into the object named Globals last, whose playerAssignment
 * comes from the pad and keyboard arguments. The minigame and winner builders instead feed
 * all-digit arguments into a score manager as points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using TMPro;

/// <summary>Builds in code the scenes that the editor would load: their objects, prefabs and inspector values.
/// Art and sound are blank placeholders named after what they show.</summary>
public class Scenes
{
    /// <summary>
    /// Command-line words: round reads the pad and keyboard ones, points reads the all-digit ones,
    /// and both ignore every other word.
    /// </summary>
    readonly List<string> args;
    /// <summary>
    /// Copied into the RoundGlobalType that round builds.
    /// </summary>
    readonly bool gameLoaded;
    /// <summary>
    /// Rebuilt by each Build; slot p of a round or a score manager gets heroes[p], so there are
    /// heroes for at most four players.
    /// </summary>
    HeroType[] heroes;

    public Scenes(List<string> args, bool gameLoaded)
    {
        this.args = args;
        this.gameLoaded = gameLoaded;
    }

    /// <summary>
    /// Returns false for an unknown name and builds nothing but the heroes; the heroes come first
    /// because map, minigame and winner index them.
    /// </summary>
    public bool Build(string name)
    {
        // Fixed order: the first player is Red, then Blue, Green and Yellow.
        heroes = new[] { hero("Red", new Color(1, 0, 0)), hero("Blue", new Color(0, 0, 1)), hero("Green", new Color(0, 1, 0)), hero("Yellow", new Color(1, 1, 0)) };
        switch (name)
        {
            case "map": map(); return true;
            case "minigame": minigame(); return true;
            case "winner": winner(); return true;
            case "map_fileDeleted": fileDeleted(); return true;
            default: return false;
        }
    }

    #region Helpers
    /// <summary>
    /// Creates a named object and parents it when a parent is given, then sets the position as
    /// local, so it is relative to the parent, or to the world when there is none; the tag is
    /// applied only when one is given.
    /// </summary>
    static GameObject make(string name, Vector3 position, GameObject parent = null, string tag = null)
    {
        GameObject g = new GameObject(name);
        // Passing false keeps the new object's local rotation and scale as they are, rather than
        // adjusting them to keep its world pose.
        if (parent != null) { g.transform.SetParent(parent.transform, false); }
        g.transform.localPosition = position;
        if (tag != null) { g.tag = tag; }
        return g;
    }
    /// <summary>
    /// Adds a child at the parent's origin holding one new component and returns that component;
    /// every HUD element is made this way.
    /// </summary>
    static T ui<T>(string name, GameObject parent) where T : Component, new()
    {
        return make(name, Vector3.zero, parent).AddComponent<T>();
    }
    /// <summary>
    /// Returns an empty asset that carries only its name, built with its constructor rather than
    /// loaded.
    /// </summary>
    static T asset<T>(string name) where T : UnityEngine.Object, new()
    {
        T a = new T();
        a.name = name;
        return a;
    }
    /// <summary>
    /// One blank asset per name, in the order given.
    /// </summary>
    static T[] assets<T>(params string[] names) where T : UnityEngine.Object, new()
    {
        return names.Select(asset<T>).ToArray();
    }
    /// <summary>
    /// Gives the object a collider of the given size and returns the same object, so the call can
    /// wrap make.
    /// </summary>
    static GameObject box(GameObject g, float x, float y, float z)
    {
        g.AddComponent<Collider>().size = new Vector3(x, y, z);
        return g;
    }
    static void set(object target, string field, object value)
    {
        Host.Set(target, field, value);
    }
    /// <summary>
    /// Builds a hero asset whose sprite and materials are blanks named after the hero, for example
    /// Red Front, Red Back, Red Hit and Red Dance 1 to 3.
    /// </summary>
    static HeroType hero(string name, Color color)
    {
        HeroType h = ScriptableObject.CreateInstance<HeroType>();
        h.name = name;
        h.color = color;
        h.headshot = asset<Sprite>(name + " Headshot");
        h.facingFront = asset<Material>(name + " Front");
        h.facingBack = asset<Material>(name + " Back");
        h.hit = asset<Material>(name + " Hit");
        h.danceFrames = assets<Material>(name + " Dance 1", name + " Dance 2", name + " Dance 3");
        return h;
    }
    #endregion

    #region Map
    /// <summary>
    /// Turns the pad and keyboard words into player slots, in the order they are given. For
    /// example, the words keyboard pad give two players: slot 0 has controller ID 1, is not using a
    /// controller and plays Red; slot 1 has ID 2, uses a controller and plays Blue.
    /// </summary>
    RoundGlobalType round()
    {
        // Takes at most four, the size of RoundGlobalType's slot arrays and of heroes.
        List<string> players = args.Where(a => a == "pad" || a == "keyboard").Take(4).ToList();
        // With no such word, the round still has one pad player.
        if (players.Count == 0) { players.Add("pad"); }
        RoundGlobalType r = ScriptableObject.CreateInstance<RoundGlobalType>();
        r.gameLoaded = gameLoaded;
        r.playerCount = players.Count;
        for (int p = 0; p < players.Count; p++)
        {
            // Controller IDs start at 1, while slots start at 0.
            r.playerControllerID[p] = p + 1;
            r.playerUsingController[p] = players[p] == "pad";
            r.playerHero[p] = heroes[p];
        }
        return r;
    }

    static EnemyType enemyType(string name, float spawnWeight, float health, float speed, float damage)
    {
        EnemyType t = ScriptableObject.CreateInstance<EnemyType>();
        t.name = name;
        t.spawnWeight = spawnWeight;
        t.health = health;
        t.speed = speed;
        t.damage = damage;
        return t;
    }
    /// <summary>
    /// Makes an enemy tagged Enemy with a 0.6 by 1 by 0.6 collider and its type, and returns what
    /// Engine.Prefab gives for it.
    /// </summary>
    static GameObject enemy(string name, EnemyType type)
    {
        // Enemy is the tag that script_bullet checks before it damages what it hits.
        GameObject e = box(make(name, Vector3.zero, null, "Enemy"), 0.6f, 1, 0.6f);
        e.AddComponent<script_enemy>().enemyType = type;
        return Engine.Prefab(e);
    }

    /// <summary>
    /// Assembles the player. Weapon and Bullet Spawn Point are children of Aim, so turning Aim
    /// turns both; the marker, reloading and ready objects sit above the body at heights 3, 1 and
    /// 1.5.
    /// </summary>
    GameObject playerPrefab(GameObject blood, GameObject weaponPickup)
    {
        GameObject p = box(make("Player", Vector3.zero, null, "Player"), 0.6f, 1, 0.6f);
        for (int i = 0; i < 13; i++) { p.AddComponent<AudioSource>(); }
        Animator animator = p.AddComponent<Animator>();
        GameObject aim = make("Aim", Vector3.zero, p);
        GameObject weapon = make("Weapon", new Vector3(0.3f, 0, 0.3f), aim);
        SpriteRenderer weaponRenderer = weapon.AddComponent<SpriteRenderer>();
        GameObject sprite = make("Sprite", Vector3.zero, p);
        sprite.AddComponent<SpriteRenderer>();
        GameObject marker = make("Marker", new Vector3(0, 3, 0), p);
        marker.AddComponent<MeshRenderer>().material = asset<Material>("Marker");

        script_playerController c = p.AddComponent<script_playerController>();
        c.playerObject = aim;
        c.playerWeapon = weapon;
        c.playerWeaponRenderer = weaponRenderer;
        c.playerSprite = sprite;
        c.playerAnimator = animator;
        c.playerReloadingSprite = make("Reloading", new Vector3(0, 1, 0), p).AddComponent<SpriteRenderer>();
        c.playerReadyObject = make("Ready", new Vector3(0, 1.5f, 0), p);
        c.playerMarkerObject = marker;
        // Sits 0.6 ahead of Aim's pivot, beyond the player collider's 0.3 half-depth.
        c.bulletSpawnPoint = make("Bullet Spawn Point", new Vector3(0, 0, 0.6f), aim);
        c.bloodSplatter = blood;
        c.weaponDropPrefab = weaponPickup;
        c.dash_knockback = 12;
        c.dash_timeBetweenDash = 1;
        set(c, "laserSightObject", make("Laser Sight", new Vector3(0, 0, 3), aim));
        set(c, "breakSound", asset<AudioClip>("Break"));
        return Engine.Prefab(p);
    }

    /// <summary>
    /// Builds the arena scene. Prefabs are made before the objects that refer to them: blood and
    /// the pickup before the player, and enemies before the spawners and the spawn AI. Globals is
    /// filled last, from all of them.
    /// </summary>
    void map()
    {
        // The bullet is registered under Prefabs/Bullet only when loading that path finds nothing,
        // so building the map again does not make a second one.
        if (Resources.Load<GameObject>("Prefabs/Bullet") == null)
        {
            GameObject bullet = box(make("Bullet", Vector3.zero), 0.2f, 0.2f, 0.2f);
            bullet.AddComponent<script_bullet>();
            Resources.Register("Prefabs/Bullet", Engine.Prefab(bullet));
        }

        // The camera stands 20 above the centre of the arena.
        make("Camera", new Vector3(0, 20, 0)).AddComponent<Camera>();

        // Prefabs
        EnemyType gruntType = enemyType("Grunt", 1, 30, 1.5f, 10);
        // The grunt and runner types are kept in variables because the archive spawner also takes
        // them; the brute and miniboss types exist only inside their prefabs.
        EnemyType runnerType = enemyType("Runner", 2, 20, 2.6f, 5);
        GameObject grunt = enemy("Grunt", gruntType);
        GameObject runner = enemy("Runner", runnerType);
        GameObject brute = enemy("Brute", enemyType("Brute", 3, 80, 1, 25));
        GameObject miniboss = enemy("Miniboss", enemyType("Miniboss", 10, 300, 1.2f, 30));
        GameObject ramrod = make("Ramrod", Vector3.zero, null, "Ramrod");
        ramrod.AddComponent<script_ramrod>();
        Engine.Prefab(ramrod);
        GameObject train = Engine.Prefab(make("Train", Vector3.zero));
        GameObject cash = box(make("Cash", Vector3.zero), 0.4f, 0.4f, 0.4f);
        cash.AddComponent<script_cash>();
        Engine.Prefab(cash);
        GameObject bomb = make("Bomb", Vector3.zero);
        bomb.AddComponent<script_bomb>();
        Engine.Prefab(bomb);
        GameObject blood = Engine.Prefab(make("Blood Splatter", Vector3.zero));
        // Tagged Weapon and carrying the weapon loaded from Weapons/Boomstick; the player prefab
        // takes it as its weapon drop.
        GameObject weaponPickup = box(make("Boomstick Pickup", Vector3.zero, null, "Weapon"), 0.6f, 0.6f, 0.6f);
        weaponPickup.AddComponent<script_weaponObject>().weapon = Resources.Load<WeaponType>("Weapons/Boomstick");
        Engine.Prefab(weaponPickup);
        // This prefab crack destroys itself after 2 seconds, unlike the arena's Crack below, which
        // leaves selfDestruct unset.
        GameObject crack = make("Ground Crack", Vector3.zero);
        script_groundCrack crackScript = crack.AddComponent<script_groundCrack>();
        crackScript.minScale = 0.5f;
        crackScript.maxScale = 1.5f;
        crackScript.selfDestruct = true;
        crackScript.timeBeforeDestroy = 2;
        Engine.Prefab(crack);
        GameObject player = playerPrefab(blood, weaponPickup);

        // HUD
        GameObject hud = make("HUD", Vector3.zero);
        // The wave, enemy and intermission Text components made here are also handed to Globals at
        // the end.
        GameObject gameRunning = make("Game Running", Vector3.zero, hud);
        ui<TextMeshProUGUI>("Wave Counter", gameRunning);
        ui<TextMeshProUGUI>("Tracked Stats", gameRunning);
        Text waveText = ui<Text>("Wave Text", gameRunning);
        Text enemyCounter = ui<Text>("Enemy Counter", gameRunning);
        Text intermissionCounter = ui<Text>("Intermission Counter", gameRunning);
        make("Store Button Mapping", Vector3.zero, gameRunning);
        // Names use player numbers 1 to 4, and four sets of store HUD objects are made whatever
        // the player count.
        for (int p = 1; p <= 4; p++)
        {
            storeHud(p, gameRunning);
            make("Store Controls Player " + p, Vector3.zero, gameRunning);
            make("Weapon Upgrade HUD " + p, Vector3.zero, gameRunning);
        }
        // The button images go to the menu in the order Resume, then Exit.
        GameObject pause = make("Pause Menu", Vector3.zero, hud);
        script_pauseMenu menu = pause.AddComponent<script_pauseMenu>();
        set(menu, "buttons", new[] { ui<Image>("Resume Button", pause), ui<Image>("Exit Button", pause) });
        set(menu, "buttonUnselected", asset<Sprite>("Button"));
        set(menu, "buttonSelected", asset<Sprite>("Button Selected"));
        make("Game Over", Vector3.zero, hud);
        make("Flawless Victory", Vector3.zero, hud);

        // Arena
        make("Player Spawn", Vector3.zero);
        make("Bomb Drop Location", new Vector3(-4, 0, -4));
        make("HealthyU", new Vector3(4, 0, -4), null, "HealthyU");
        // Each wall is 1 thick and centred at 10.5, so its inner face is at 10. At 22 long, it
        // spans −11 to 11 and closes the corners. Wall is the tag that script_bullet ricochets
        // from.
        box(make("Wall North", new Vector3(0, 0.5f, 10.5f), null, "Wall"), 22, 1, 1);
        box(make("Wall South", new Vector3(0, 0.5f, -10.5f), null, "Wall"), 22, 1, 1);
        box(make("Wall East", new Vector3(10.5f, 0.5f, 0), null, "Wall"), 1, 1, 22);
        box(make("Wall West", new Vector3(-10.5f, 0.5f, 0), null, "Wall"), 1, 1, 22);

        // The counter and the indicator are children, so they sit at the store's position, with
        // the indicator 2 above it.
        GameObject storeObject = make("Store", new Vector3(4, 0, 4), null, "Store");
        script_store store = storeObject.AddComponent<script_store>();
        store.storeObject = make("Store Counter", Vector3.zero, storeObject);
        store.indicator = make("Store Indicator", new Vector3(0, 2, 0), storeObject);

        GameObject ammoObject = make("Last Minute Ammo", new Vector3(-4, 0, 4), null, "Last Minute Ammo");
        script_lastMinuteAmmo ammo = ammoObject.AddComponent<script_lastMinuteAmmo>();
        // The mesh renderer goes on the Ammo Machine child, not on ammoObject.
        ammo.storeObject = make("Ammo Machine", Vector3.zero, ammoObject);
        ammo.storeObject.AddComponent<MeshRenderer>();
        ammo.indicator = make("Ammo Indicator", new Vector3(0, 2, 0), ammoObject);
        ammo.lit = asset<Material>("Lit");
        ammo.unlit = asset<Material>("Unlit");

        GameObject musicObject = make("Music Controller", Vector3.zero, null, "Music Controller");
        script_musicControl music = musicObject.AddComponent<script_musicControl>();
        set(music, "roundMusic", ui<AudioSource>("Round Music", musicObject));
        set(music, "storeMusic", ui<AudioSource>("Store Music", musicObject));
        set(music, "roundEndMusic", ui<AudioSource>("Round End Music", musicObject));

        GameObject soundObject = make("Sound Control", Vector3.zero);
        script_soundControl_explosion sound = soundObject.AddComponent<script_soundControl_explosion>();
        sound.explosionMid = ui<AudioSource>("Explosion Mid", soundObject);
        sound.explosionTiny = ui<AudioSource>("Explosion Tiny", soundObject);

        // The profile holds one DepthOfField, so TryGet<DepthOfField> on it succeeds.
        VolumeProfile profile = ScriptableObject.CreateInstance<VolumeProfile>();
        profile.components.Add(ScriptableObject.CreateInstance<DepthOfField>());
        set(make("Pause Blur", Vector3.zero).AddComponent<script_pauseBlur>(), "volumeProfile", profile);

        script_globalAnimatedTextures neon = make("Neon Sign", new Vector3(0, 0, 9)).AddComponent<script_globalAnimatedTextures>();
        // materialToAnimate is a non-public nested type, so it is found by reflection, created
        // with Activator and filled by field name. GetNestedType gives null if no such type
        // exists, and CreateInstance then throws.
        Type entryType = typeof(script_globalAnimatedTextures).GetNestedType("materialToAnimate", BindingFlags.NonPublic);
        object entry = Activator.CreateInstance(entryType);
        set(entry, "material", asset<Material>("Neon"));
        set(entry, "emmisionFrames", assets<Texture>("Neon 1", "Neon 2", "Neon 3"));
        set(entry, "animationSpeed", 4f);
        // Builds a one-element array typed as the nested type, since the field needs that element
        // type and an object array would not fit it.
        Array entries = Array.CreateInstance(entryType, 1);
        entries.SetValue(entry, 0);
        set(neon, "materialList", entries);

        // Set pieces
        script_spawner spawner = make("Archive Spawner", new Vector3(0, 0, -8)).AddComponent<script_spawner>();
        // The archive spawner spawns the grunt prefab and holds both the grunt and the runner
        // types.
        spawner.enemy = grunt;
        spawner.type = gruntType;
        spawner.type2 = runnerType;
        make("Spawn Point", new Vector3(8, 0, 0)).AddComponent<script_spawnPoint>().enemyObject = grunt;
        script_groundCrack groundCrack = make("Crack", new Vector3(-6, 0, 0)).AddComponent<script_groundCrack>();
        groundCrack.minScale = 1;
        groundCrack.maxScale = 2;
        // Only the crate's Y rotation is randomised.
        make("Crate", new Vector3(-7, 0, -2)).AddComponent<script_startWithRandomRotation>().y = true;
        // Forces the Y position and the Y rotation, the rotation to 45.
        script_startWithSetTransform lamp = make("Lamp", new Vector3(7, 3, -2)).AddComponent<script_startWithSetTransform>();
        lamp.force_pY = true;
        lamp.force_rY = true;
        lamp.rY = 45;
        GameObject sign = make("Store Sign", new Vector3(0, 2, 0), storeObject);
        // The sign object itself is what the rotation lock gets as its sprite renderer.
        sign.AddComponent<script_lockRotation>().spriteRenderer = sign;

        // Spawn AI
        script_spawnAI ai = make("Spawn AI", Vector3.zero).AddComponent<script_spawnAI>();
        set(ai, "cashObject", cash);
        ai.enemyHealthBoostPerWave = 5;
        // Bounds of ±9 lie inside the walls' inner faces at ±10.
        ai.leftBound = -9; ai.rightBound = 9; ai.topBound = 9; ai.bottomBound = -9;
        // One transform per arena corner, named Enemy Spawn 1 to 4.
        ai.spawnPositions = new[] { new Vector3(-8, 0, 8), new Vector3(8, 0, 8), new Vector3(-8, 0, -8), new Vector3(8, 0, -8) }
            .Select((v, i) => make("Enemy Spawn " + (i + 1), v).transform).ToArray();
        // enemyTypes and enemyIntroductionWave pair up by index: grunt with 1 and runner with 2.
        ai.enemyTypes = new[] { grunt, runner };
        ai.enemyIntroductionWave = new[] { 1, 2 };
        // Each of the three replacement arrays gets one entry (brute, slot 0, wave 4), so they
        // line up by index.
        ai.replacementEnemyTypes = new[] { brute };
        ai.replacementReplacesSlot = new[] { 0 };
        ai.replacementFirstWave = new[] { 4 };
        ai.ramrodObject = ramrod;
        ai.ramrodFirstWave = 3;
        ai.minibossObject = miniboss;
        ai.minibossFirstWave = 3;
        ai.minibossWaveIncrease = 0.5f;
        ai.trainSpawner = train;
        ai.firstWaveWeight = 3;
        ai.waveWeightIncrease = 2;
        ai.playerWeightMultiplier = 0.5f;
        ai.genericEnemySpawnIncrease = 0;
        ai.firstWaveTimeLimit = 9;
        ai.waveTimeLimitIncrease = 3;
        ai.minChunkCountPerWave = 1;
        ai.maxChunkCountPerWave = 2;
        // 140 and 70 are 20 and 10 times script_cash's default worth of 7.
        ai.firstWaveReward = 140;
        ai.waveRewardIncrease = 70;
        ai.firstIntermissionTime = 10;
        ai.intermissionTimeMax = 10;
        ai.bombObject = bomb;
        ai.bombDropsOnWave = new[] { 1 };

        // Globals
        GameObject globalsObject = make("Globals", Vector3.zero);
        // The object is named Globals because script_bullet, script_cash, script_bomb and
        // script_enemy find it by that name.
        Globals g = globalsObject.AddComponent<Globals>();
        g.audio_gameOver = globalsObject.AddComponent<AudioSource>();
        g.soundController_explosion = sound;
        g.quickMod_pistolDamage = 1;
        g.quickMod_shotgunDamage = 1;
        g.quickMod_machineGunDamage = 1;
        g.quickMod_hitechDamage = 1;
        // The pad and keyboard arguments take effect here, through round.
        g.playerAssignment = round();
        g.playerObject = player;
        g.world_knockbackDecay = 5;
        g.world_gamePauseTransitionSpeed = 2;
        g.world_gamePauseMinGameSpeed = 0.1f;
        g.player_hitTimeMax = 0.5f;
        g.default_player_health = 100;
        g.default_player_speed = 4;
        g.default_playerCash = 0;
        g.default_weapon = Resources.Load<WeaponType>("Weapons/Bare Hands");
        // Quantities and costs pair up by index: 24 for 50, 60 for 80 and 20 for 100.
        g.store_ammoPurchase_quantities = new[] { 24, 60, 20 };
        g.store_ammoPurchase_cost = new[] { 50, 80, 100 };
        g.storeWeaponCashBackMultiplier = 2;
        g.camera_maxShake = 3;
        g.camera_cameraShakeDecay = 5;
        // These are the same hero objects that round gives to the player slots.
        g.lib_heroes = heroes;
        g.animationLib_reloading = assets<Sprite>("Reload 1", "Reload 2", "Reload 3", "Reload 4", "Reload 5");
        g.debugSpawnObject = new[] { cash, weaponPickup, grunt, crack, train };
        g.waveCounter = waveText;
        g.enemyCounter = enemyCounter;
        g.intermissionCounter = intermissionCounter;
    }

    /// <summary>
    /// Builds player p's store panel, naming every element Store p. It also gives the category
    /// sprites in the order pistols, shotguns, machine guns, hi-tech, which is how
    /// WeaponType.catagory numbers them 0 to 3.
    /// </summary>
    static void storeHud(int p, GameObject parent)
    {
        GameObject h = make("Store HUD " + p, Vector3.zero, parent);
        string n = "Store " + p + " ";
        script_storeDisplay d = h.AddComponent<script_storeDisplay>();
        d.catagory = ui<Image>(n + "Category", h);
        d.weaponName = ui<TextMeshProUGUI>(n + "Weapon Name", h);
        d.weaponPrice = ui<TextMeshProUGUI>(n + "Price", h);
        d.sprite = ui<Image>(n + "Weapon Sprite", h);
        d.weaponDescription = ui<TextMeshProUGUI>(n + "Description", h);
        d.readyToLeave = make(n + "Ready To Leave", Vector3.zero, h);
        d.stats = ui<TextMeshProUGUI>(n + "Stats", h);
        d.purchaseBar = ui<Slider>(n + "Purchase Bar", h);
        d.purchaseBar_text = ui<TextMeshProUGUI>(n + "Purchase Bar Text", h);
        d.purchaseBarFill = ui<Image>(n + "Purchase Bar Fill", h);
        d.purchaseBar_colorPurchase = new Color(0, 1, 0);
        d.purchaseBar_colorSell = new Color(1, 0, 0);
        d.playerHeadshot = ui<Image>(n + "Headshot", h);
        d.playerCash = ui<TextMeshProUGUI>(n + "Cash", h);
        set(d, "catagorySprites", assets<Sprite>("Pistols", "Shotguns", "Machine Guns", "Hi-Tech"));
    }
    #endregion

    #region Other scenes
    /// <summary>
    /// Takes up to four all-digit arguments as the players' points, in order, and falls back to the
    /// defaults only when there are none. For example, winner 2 5 gives {2, 5}; a word like -1 is
    /// not all digits and is skipped.
    /// </summary>
    int[] points(params int[] defaults)
    {
        int[] given = args.Where(a => a.All(char.IsDigit)).Select(int.Parse).Take(4).ToArray();
        return given.Length > 0 ? given : defaults;
    }

    // The score manager survives scene loads; the points come as the minigames would give them.
    script_minigame_scoremanager scoreManager(int[] playerPoints)
    {
        // A score limit of 3 is what the winner defaults reach.
        script_minigame_scoremanager manager = make("Score Manager", Vector3.zero).AddComponent<script_minigame_scoremanager>();
        manager.scoreLimit = 3;
        // Five entries, so players are indexed from 1; entry 0 stays false and null.
        bool[] active = new bool[5];
        HeroType[] playerHeroes = new HeroType[5];
        for (int p = 0; p < playerPoints.Length; p++)
        {
            active[p + 1] = true;
            playerHeroes[p + 1] = heroes[p];
        }
        manager.SetPlayersActive(active);
        manager.SetPlayersHeroes(playerHeroes);
        for (int p = 0; p < playerPoints.Length; p++)
        {
            // One GivePlayerPoint call per point: with {3, 1}, player 0 gets three calls and
            // player 1 gets one.
            for (int i = 0; i < playerPoints[p]; i++) { manager.GivePlayerPoint(p); }
        }
        return manager;
    }

    static MinigameType minigameType(string name, string sceneName)
    {
        MinigameType m = ScriptableObject.CreateInstance<MinigameType>();
        m.name = name;
        m.sceneName = sceneName;
        m.picture = asset<Sprite>(name + " Picture");
        return m;
    }

    /// <summary>
    /// Uses score defaults of 1 and 2 and two minigames to pick from, and makes four headshot and
    /// four score slots however many players there are.
    /// </summary>
    void minigame()
    {
        scoreManager(points(1, 2));
        GameObject canvas = make("Canvas", Vector3.zero);
        script_minigame_randomSelect select = make("Random Select", Vector3.zero).AddComponent<script_minigame_randomSelect>();
        set(select, "gameList", new[] { minigameType("Bumper Cars", "minigame_bumperCars"), minigameType("Last One Standing", "minigame_lastOneStanding") });
        select.gameImage = ui<Image>("Minigame Picture", canvas);
        set(select, "headshot", Enumerable.Range(1, 4).Select(i => ui<Image>("Headshot " + i, canvas)).ToArray());
        set(select, "score", Enumerable.Range(1, 4).Select(i => ui<TextMeshProUGUI>("Score " + i, canvas)).ToArray());
    }

    /// <summary>
    /// With the defaults {3, 1} and a limit of 3, the first player has reached the limit before
    /// CheckIfSomeoneHasWon is called.
    /// </summary>
    void winner()
    {
        scoreManager(points(3, 1)).CheckIfSomeoneHasWon();
        GameObject canvas = make("Canvas", Vector3.zero);
        scipt_minigame_displayWinner display = make("Winner Screen", Vector3.zero).AddComponent<scipt_minigame_displayWinner>();
        display.headshot = ui<Image>("Winner Headshot", canvas);
        display.Name = ui<TextMeshProUGUI>("Winner Name", canvas);
    }

    /// <summary>
    /// The song source is a child of the game breaker, and the text sits under a Canvas of its own.
    /// </summary>
    void fileDeleted()
    {
        script_gameBreaker breaker = make("Game Breaker", Vector3.zero).AddComponent<script_gameBreaker>();
        breaker.song = ui<AudioSource>("Song", breaker.gameObject);
        breaker.text = ui<Text>("Copsed Text", make("Canvas", Vector3.zero));
    }
    #endregion
}
