/*
 * Runs one player's character every frame: it reads keyboard-and-mouse or one numbered controller,
 * then moves and aims the body, fires and reloads the selected weapon, and handles the store, the
 * ammo vendor, the healing station, the bomb and weapon pickups. Nearly all per-player state lives
 * in arrays on the shared Globals object, indexed by playerID, so most methods read and write
 * those arrays rather than fields of their own. Update runs a fixed sequence each frame: timers
 * first, then input (which moves, shoots, reloads, buys, switches weapons and dashes), then
 * visuals and the death check, and last the interactions that depend on intermission or the bomb.
 * Awake must find the objects named Camera and Globals, the three tagged interaction objects and
 * at least thirteen AudioSource components before anything else runs.
 */
using UnityEngine;

public class script_playerController : MonoBehaviour
{
    /// <summary>
    /// Shared game state; every per-player array read here is indexed by playerID, and the weapon
    /// at global.lib_weapons[0] is treated as an empty hand (no laser, no shooting, hidden weapon
    /// sprite).
    /// </summary>
    private Globals global;
    float controllerBreakTime = 10f; //how much time needs to pass when using controller before it seeks a new input (easies rustling)
    float gameBreakTime = 15f; //overall game break time, so it doesnt keep changing input spots every like..... 5 or 6 seconds lol arg

    bool breakSoundSwitch;
    [SerializeField] AudioClip breakSound;

    /// <summary>
    /// Found by name in Awake and used only to turn the mouse position into a world ray for aiming.
    /// </summary>
    [HideInInspector] public Camera camera;
    /// <summary>
    /// Index into every per-player array on Globals, so two controllers must not share a playerID.
    /// </summary>
    [HideInInspector] public int playerID;
    /// <summary>
    /// Appended to input axis and button names such as "A " + controllerID, so each controller
    /// reads only its own mapped inputs.
    /// </summary>
    [HideInInspector] public int controllerID;

    public GameObject playerObject;
    public GameObject playerWeapon;
    public GameObject playerSprite;
    public Animator playerAnimator;
    public SpriteRenderer playerReloadingSprite;
    public SpriteRenderer playerWeaponRenderer;
    public GameObject playerReadyObject;
    public GameObject playerMarkerObject;
    SpriteRenderer playerSpriteRenderer;
    Material playerMarkerMaterial;

    public GameObject weaponDropPrefab;

    /// <summary>
    /// Pool of four channels so rapid shots can overlap; PlayShootSound picks an idle one or, if
    /// all are busy, interrupts them in rotation.
    /// </summary>
    private AudioSource[] audioSource_shoot = new AudioSource[4];
    private AudioSource audioSource_reload;
    private AudioSource audioSource_dryShot;
    private AudioSource audioSource_outOfAmmo;
    private AudioSource audioSource_purchaseAmmo;
    private AudioSource audioSource_switchWeapon;
    /// <summary>
    /// Channel that PlayShootSound last interrupted; the next forced play uses the following index,
    /// wrapping from 3 back to 0.
    /// </summary>
    private int audio_lastForcedChannel;

    /// <summary>
    /// Chooses the input path for every method: mouse and WASD when false, the controller named by
    /// controllerID when true.
    /// </summary>
    [HideInInspector] public bool usingController;
    /// <summary>
    /// Y component of the body's look rotation, written by both aim methods and compared against
    /// -0.6 and 0.6 in updatePlayerFacingDirection to choose the back or front sprite.
    /// </summary>
    public float directionLooking;
    //controls
    bool control_a;
    bool control_b;
    bool control_x;
    bool control_y;
    bool control_aHeld;
    bool control_bHeld;
    bool control_xHeld;
    bool control_yHeld;
    bool control_up;
    bool control_down;
    bool control_left;
    bool control_right;
    bool control_dUp;
    bool control_dDown;
    bool control_dLeft;
    bool control_dRight;
    bool control_start;
    bool control_rTriggerPulled;
    bool control_rTriggerHeld;
    bool control_rightStickIn;
    bool control_leftStickIn;
    bool control_dpad_down;
    bool control_dpad_up;
    bool control_dpad_left;
    bool control_dpad_right;

    Vector3 aimingDirection;
    Vector3 walkingDirection;
    //store control stuff
    bool store_upT;
    bool store_downT;
    bool store_rightT;
    bool store_leftT;
    /// <summary>
    /// Block the hold-to-confirm gauge until A or X is released; they are set after a purchase or
    /// sale and also when the store opens, so the press that opened the store does not start
    /// filling the gauge.
    /// </summary>
    bool store_aLock;
    bool store_xLock;
    float store_dpadTimer;
    float store_dpadTimerMax = 0.33f;
    float store_dpadTimeHeld;

    /// <summary>
    /// True from the start of a reload until Reload completes or ReloadCanceled clears it; while
    /// set, shooting and manual reloads are refused.
    /// </summary>
    bool reloading;
    /// <summary>
    /// Rounds that go into the clip when the reload timer ends, chosen when the reload starts.
    /// </summary>
    int reload_bulletCount;

    /// <summary>
    /// Weapon firing animation state advanced by updateWeaponSprite; the frame index steps once
    /// every animation_shooting_speedMax seconds.
    /// </summary>
    bool animation_shooting;
    int animation_shooting_frame;
    float animation_shooting_speedMax = 0.03f;
    float animation_shooting_time;


    public GameObject bulletSpawnPoint;
    public float waitTime;
    /// <summary>
    /// While positive, updatePlayerFacingDirection shows the hit material and stops any dance;
    /// countdowns lowers it to zero.
    /// </summary>
    public float hitTime;

    GameObject store;
    GameObject lastMinuteAmmo;
    GameObject healthyU;
    private AudioSource audioSource_changeSlot;
    private AudioSource audioSource_changeCatagory;
    [HideInInspector] public AudioSource audioSource_purchaseWeapon;
    [HideInInspector] public AudioSource audioSource_sellWeapon;
    /// <summary>
    /// Proximity flags are refreshed by the interaction methods, which Update runs after
    /// updatePlayerInput, so input always acts on the previous frame's values.
    /// </summary>
    bool store_closeEnough;
    bool lastMinuteAmmo_closeEnough;
    bool healthyU_closeEnough;

    public GameObject bloodSplatter;

    //caching laser:
    [SerializeField] GameObject laserSightObject;
    bool aimBlocked;

    [Header("Dashing")]
    public float dash_knockback;
    public float dash_timeBetweenDash;
    /// <summary>
    /// Set to dash_timeBetweenDash in Start, so the first dash is available only after one full
    /// cooldown.
    /// </summary>
    float dash_cooldownTime;

    /// <summary>
    /// Dance animation state; danceFrame is not reset when dancing stops, so a later dance resumes
    /// from the last index.
    /// </summary>
    bool dancing;
    int danceFrame;
    float danceFrameTimeMax = 0.1f;
    float danceFrameTime;

    [Header("Debug")]
    public GameObject debug_spawnObject;

    private void Awake()
    {
        // Both lookups go by object name, so the scene must hold objects named exactly Camera and
        // Globals.
        camera = GameObject.Find("Camera").GetComponent<Camera>();
        global = GameObject.Find("Globals").GetComponent<Globals>();

        // GetComponents returns the AudioSources in their order on the GameObject, so this mapping
        // depends on that component order; with fewer than thirteen sources the indexing below
        // throws IndexOutOfRangeException.
        AudioSource[] sources = GetComponents<AudioSource>();
        audioSource_shoot[0] = sources[0];
        audioSource_shoot[1] = sources[1];
        audioSource_shoot[2] = sources[2];
        audioSource_shoot[3] = sources[3];
        audioSource_reload = sources[4];
        audioSource_dryShot = sources[5];
        audioSource_changeSlot = sources[6];
        audioSource_changeCatagory = sources[7];
        audioSource_purchaseWeapon = sources[8];
        audioSource_purchaseAmmo = sources[9];
        audioSource_outOfAmmo = sources[10];
        audioSource_switchWeapon = sources[11];
        audioSource_sellWeapon = sources[12];

        // The interaction methods read these positions (the ammo vendor's every frame), so a
        // missing tagged object leads to a NullReferenceException there.
        store = GameObject.FindGameObjectWithTag("Store");
        lastMinuteAmmo = GameObject.FindGameObjectWithTag("Last Minute Ammo");
        healthyU = GameObject.FindGameObjectWithTag("HealthyU");
        playerSpriteRenderer = playerSprite.GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Copies the selected inventory slot into player_weaponSelected before Update first reads
        // it, and sets the weapon sprite's material and visibility.
        updatePlayerWeapon();
        dash_cooldownTime = dash_timeBetweenDash;
    }

    // Update is called once per frame
    void Update()
    {
        debug();
        // Timers tick before input, so a reload whose timer ran out finishes before this frame's
        // trigger is checked.
        countdowns();
        updatePlayerInput();
        updatePlayerMarker();
        decayKnockback();

        // Facing sprites freeze while paused; movement and input still run, with shooting itself
        // gated on the pause flag inside updatePlayerInput.
        if (!global.world_gamePaused)
        {
            updatePlayerFacingDirection();
        }

        updateVisualSprites();
        // Destroy is deferred to the end of the frame by Unity, so the rest of this Update still
        // runs once after death.
        deathCheck();

        // The ready indicator is shown only during intermission and is forced off during waves.
        if (global.intermission)
        {
            playerReady();
        }
        else
        {
            playerReadyObject.SetActive(false);
        }

        if (global.intermission)
        {
            skipIntermission();
        }

        if (global.bombExists)
        {
            bombInteraction();
        }

        // Store and healing proximity is refreshed only during intermission; the else branch
        // clears the flags so that stale values cannot open the store or buy health during a wave.
        if (global.intermission)
        {
            storeInteraction();
            healthyUInteraction();
        }
        else
        { //during wave so we disable these as interactions arent allowed
            store_closeEnough = false;
            healthyU_closeEnough = false;
        }

        // Runs every frame, waves included; updatePlayerInput doubles the price outside
        // intermission.
        lastMinuteAmmoInteraction();


        // While a one-shot or looping fire animation runs, updateWeaponSprite picks the frame;
        // otherwise the weapon shows its first animation frame.
        if (global.player_weaponSelected[playerID] != global.lib_weapons[0])
        {
            if (animation_shooting == true)
            {
                updateWeaponSprite();
            }
            else
            {
                playerWeaponRenderer.material = global.player_weaponSelected[playerID].matFrames[0];
            }
        }
    }

    void debug()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            for (int i = 1; i < 5; i++)
            {
                global.player_weaponUpgrades_slotCount[0, 0] = 0;
                global.player_weaponUpgrades_slotCount[0, 1] = 0;
            }
        }
        // Keeps the damage upgrade level for the selected slot at zero or above; Shoot multiplies
        // damage by 1 + level × weaponUpgradePercent_damage.
        if (global.player_weaponUpgrades_damage[playerID, global.player_weaponInventorySelected[playerID]] < 0)
        {
            global.player_weaponUpgrades_damage[playerID, global.player_weaponInventorySelected[playerID]] = 0;
        }
    }

    /// <summary>
    /// Reads this frame's input and acts on it right away: aim, laser, movement, firing, the action
    /// buttons, purchases, opening and closing the store, pause and dash.
    /// </summary>
    void updatePlayerInput()
    {
        //movement and marker opening
        if (!usingController)
        {
            updatePlayerAimMouse();
        }
        else
        {
            updatePlayerAimController();
        }

        // The laser shows only for a real weapon, while the right mouse button is held or the left
        // trigger is past half.
        if (global.player_weaponSelected[playerID] != global.lib_weapons[0])
        {
            //if the player is using a shooting weapon, we decide if they have a laser option
            if (usingController == false)
            {
                if (Input.GetMouseButton(1))
                {
                    laserSightObject.SetActive(true);
                }
                else
                {
                    laserSightObject.SetActive(false);
                }
            }
            else
            {
                if (Input.GetAxisRaw("Left Trigger " + controllerID) > 0.5f)
                {
                    laserSightObject.SetActive(true);
                }
                else
                {
                    laserSightObject.SetActive(false);
                }
            }
        }
        else
        {
            laserSightObject.SetActive(false);
        }

        // Walking is frozen while this player's store is open, so the stick can navigate the menu
        // instead.
        if (!global.store_open[playerID])
        {
            updatePlayerMovement();
        }

        //shooting
        if (global.player_weaponSelected[playerID] != global.lib_weapons[0] && !global.store_open[playerID] && !global.world_gamePaused)
        {
            ShootAttempt();
        }

        //"SECONDARY CONTROLS" (ACTIONS)
        if (!usingController)
        {
            // Keyboard mapping: R or any scroll step acts as Y (swap weapon), E as A, Tab as B,
            // middle mouse as the marker button and LeftShift as the dash button.
            control_y = Input.GetKeyDown(KeyCode.R);
            control_a = Input.GetKeyDown(KeyCode.E);
            control_b = Input.GetKeyDown(KeyCode.Tab);
            control_rightStickIn = Input.GetMouseButton(2);
            control_leftStickIn = Input.GetKey(KeyCode.LeftShift);

            if (Input.mouseScrollDelta.y != 0f)
            {
                control_y = true;
            }
        }
        else
        {
            control_x = Input.GetButtonDown("X " + controllerID);
            control_a = Input.GetButtonDown("A " + controllerID);
            control_b = Input.GetButtonDown("B " + controllerID);
            control_y = Input.GetButtonDown("Y " + controllerID);
            control_aHeld = Input.GetButton("A " + controllerID);
            control_bHeld = Input.GetButton("B " + controllerID);
            control_xHeld = Input.GetButton("X " + controllerID);
            control_yHeld = Input.GetButton("Y " + controllerID);
            control_start = Input.GetButtonDown("Start " + controllerID);
            control_rightStickIn = Input.GetButton("Right Stick " + controllerID);
            control_leftStickIn = Input.GetButton("Left Stick " + controllerID);


            // Dpad axes are compared with exact values of 1 and -1, so only a fully registered
            // direction counts.
            if (Input.GetAxisRaw("Dpad Vertical " + controllerID) == 1f)
            {
                control_dUp = true;
            }
            else
            {
                control_dUp = false;
            }

            if (Input.GetAxisRaw("Dpad Vertical " + controllerID) == -1f)
            {
                control_dDown = true;
            }
            else
            {
                control_dDown = false;
            }

            if (Input.GetAxisRaw("Dpad Horizontal " + controllerID) == -1f)
            {
                control_dLeft = true;
            }
            else
            {
                control_dLeft = false;
            }

            if (Input.GetAxisRaw("Dpad Horizontal " + controllerID) == 1f)
            {
                control_dRight = true;
            }
            else
            {
                control_dRight = false;
            }

            // Thresholds at 0.5 and -0.5 turn the analog stick into digital directions for store
            // navigation.
            if (Input.GetAxis("Vertical " + controllerID) > 0.5f)
            {
                control_up = true;
            }
            else
            {
                control_up = false;
            }

            if (Input.GetAxis("Vertical " + controllerID) < -0.5f)
            {
                control_down = true;
            }
            else
            {
                control_down = false;
            }

            if (Input.GetAxis("Horizontal " + controllerID) < -0.5f)
            {
                control_left = true;
            }
            else
            {
                control_left = false;
            }

            if (Input.GetAxis("Horizontal " + controllerID) > 0.5f)
            {
                control_right = true;
            }
            else
            {
                control_right = false;
            }
        }

        if (control_dDown) //danceeeeeeeeeeee
        {
            dancing = true;
        }

        // Toggles between inventory slots 0 and 1; any other value becomes 1. updatePlayerWeapon
        // then cancels any reload and loads the new slot.
        if (control_y)
        {
            if (global.player_weaponInventorySelected[playerID] == 1)
            {
                global.player_weaponInventorySelected[playerID] = 0;
            }
            else
            {
                global.player_weaponInventorySelected[playerID] = 1;
            }
            audioSource_switchWeapon.Play();
            updatePlayerWeapon();
        }

        // A manual reload needs a closed store, no reload in progress and a clip below clipSize.
        if (control_x && !global.store_open[playerID] && !reloading == true && global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] < global.player_weaponSelected[playerID].clipSize)
        {
            // Category 0 weapons reload without reserve; other categories draw from player_ammo at
            // index category - 1 and need at least one round there.
            if ((global.player_weaponSelected[playerID].catagory == 0) || (global.player_weaponSelected[playerID].catagory != 0 && global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1] > 0))
            { //we got ammo to reload with!
                // Fills the whole clip unless the reserve is smaller, e.g. clipSize 10 with a
                // reserve of 6 loads 6.
                int ammoToPutInClip = global.player_weaponSelected[playerID].clipSize;
                if (global.player_weaponSelected[playerID].catagory != 0 && global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1] < global.player_weaponSelected[playerID].clipSize)
                {
                    ammoToPutInClip = global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1];
                }
                ReloadTriggered(ammoToPutInClip);
            }
        }

        if (lastMinuteAmmo_closeEnough == true && control_a)
        {
            // Category 0 has no reserve slot, so nothing is sold for it.
            if (global.player_weaponSelected[playerID].catagory != 0)
            {
                int x = global.player_weaponSelected[playerID].catagory - 1;// <== this is because the first catagory of weapon is pistol, and its catagory is 0 (the first index of the bankArray!)
                int times = 1;
                if (global.intermission == false)
                {
                    times = 2; //each ammo refill costs ~2x as much during the fight
                }
                // Price doubles outside intermission, e.g. a store_ammoPurchase_cost of 50 charges
                // 100 during a wave; with too little cash nothing happens.
                int cost = global.store_ammoPurchase_cost[x] * times;
                if (global.player_cash[playerID] >= cost)
                {
                    global.player_ammo[playerID, x] += global.store_ammoPurchase_quantities[x];
                    global.player_cash[playerID] -= cost;
                    audioSource_purchaseAmmo.Play();
                }
            }
        }

        if (healthyU_closeEnough == true && control_a)
        {
            // Healing has a fixed price of 100, is refused at full health and always restores
            // default_player_health.
            int cost = 100;
            if (global.player_cash[playerID] >= cost && global.player_health[playerID] < global.default_player_health)
            {
                global.player_health[playerID] = global.default_player_health;
                global.player_cash[playerID] -= cost;
                audioSource_purchaseAmmo.Play();
            }
        }

        // A opens the buy menu (store_selected 0) and X opens the upgrade menu (1); the second
        // check sees store_open already true, so pressing both in one frame opens only the buy
        // menu.
        if (global.store_open[playerID] == false && store_closeEnough == true && control_a == true)
        {
            global.store_selected[playerID] = 0;
            global.store_open[playerID] = true;
            global.store_catagorySelected[playerID] = 0;
            global.store_slotSelected[playerID] = 0;
            global.hud_store_open(playerID, 0);
            // Locks the gauge so the A press that opened the store cannot also start a purchase.
            store_aLock = true;
        }
        if (global.store_open[playerID] == false && store_closeEnough == true && control_x == true)
        {
            global.store_selected[playerID] = 1;
            global.store_open[playerID] = true;
            global.store_catagorySelected[playerID] = 0;
            global.store_slotSelected[playerID] = 0;
            global.hud_store_open(playerID, 1);
            store_xLock = true;
        }
        // B closes either menu.
        if (global.store_open[playerID] == true && control_b == true)
        {
            global.store_open[playerID] = false;
            global.hud_store_close(playerID);
        }

        if (control_start)
        {
            global.pauseGameSwitch();
        }

        // Called last so it uses the dash-button state read above in this frame.
        dashUpdate();
    }
    void updatePlayerMarker()
    {
        // The marker shows only while the right stick (or middle mouse) is held.
        playerMarkerObject.SetActive(control_rightStickIn);

        if (control_rightStickIn)
        {
            // Scaling the hero color by 80 makes the emission far brighter than the base color;
            // Renderer.material returns this renderer's own instance, so only this marker changes.
            Color markerColor = global.player_hero[playerID].color;
            markerColor *= 80f;
            playerMarkerMaterial = playerMarkerObject.GetComponent<Renderer>().material;
            playerMarkerMaterial.SetColor("_EmissionColor", markerColor);
        }
    }

    void dashUpdate()
    {
        // The cooldown drops only while positive; once it reaches zero the dash waits for the dash
        // button without further counting.
        if (dash_cooldownTime <= 0)
        {
            if (control_leftStickIn)
            {
                dash();
            }
        }
        else
        {
            dash_cooldownTime -= Time.deltaTime;
        }
    }

    void dash()
    {
        // Dash reuses the knockback system: it points knockback along walkingDirection, which only
        // the controller movement path writes, adds dash_knockback to any current knockback, and
        // decayKnockback then slows it.
        global.player_knockbackDirection[playerID] = walkingDirection;
        global.player_knockback[playerID] += dash_knockback;
        dash_cooldownTime = dash_timeBetweenDash;
    }

    void deathCheck()
    {
        // Health at or below zero marks the player dead, leaves a blood splatter at the body's
        // position and removes the whole GameObject.
        if (global.player_health[playerID] <= 0)
        {
            global.playerAlive[playerID] = false;
            Instantiate(bloodSplatter, transform.position, transform.rotation);
            Destroy (this.gameObject);
        }
    }

    void playerReady()
    {
        bool x = false;
        // The ready marker appears only in multiplayer games.
        if (global.player_readyForWave[playerID] == true && global.playerCount > 1)
        {
            x = true;
        }
        playerReadyObject.SetActive(x);
    }

    void storeInteraction()
    {
        // Within 0.5 units of the store, the open-controls prompt shows only while the store is
        // closed.
        if (Vector3.Distance(transform.position, store.transform.position) <= 0.5)
        {
            store_closeEnough = true;
            if (global.store_open[playerID] == false)
            {
                global.store_openControls[playerID].SetActive(true);
            }
            else
            {
                global.store_openControls[playerID].SetActive(false);
            }
        }
        else
        {
            store_closeEnough = false;
            global.store_openControls[playerID].SetActive(false);
        }

        // Controller buy menu: edge-latched navigation over four categories and their slots, then
        // hold A to buy or hold X to sell with a gauge in global.store_inputPercent.
        if (global.store_open[playerID] == true && global.store_selected[playerID] == 0 && usingController == true)
        { //controller buying
            
            bool moveStar_up = false;
            bool moveStar_down = false;
            bool moveStar_left = false;
            bool moveStar_right = false;
            // Release pass first: a latch clears only when both stick and d-pad are released, so
            // the edge pass below fires once per press.
            if (control_up == false && control_dUp == false)
            {
                store_upT = false;
            }
            if (control_down == false && control_dDown == false)
            {
                store_downT = false;
            }
            if (control_left == false && control_dLeft == false)
            {
                store_leftT = false;
            }
            if (control_right == false && control_dRight == false)
            {
                store_rightT = false;
            }
            if (control_aHeld == false)
            {
                store_aLock = false;
            }
            if (control_xHeld == false)
            {
                store_xLock = false;
            }

            if (control_up == true || control_dUp == true)
            {
                if (store_upT == false)
                {
                    moveStar_up = true;
                    store_upT = true;
                }
            }
            if (control_down == true || control_dDown == true)
            {
                if (store_downT == false)
                {
                    moveStar_down = true;
                    store_downT = true;
                }
            }
            if (control_left == true || control_dLeft == true)
            {
                if (store_leftT == false)
                {
                    moveStar_left = true;
                    store_leftT = true;
                }
            }
            if (control_right == true || control_dRight == true)
            {
                if (store_rightT == false)
                {
                    moveStar_right = true;
                    store_rightT = true;
                }
            }

            //player moved right
            if (moveStar_right == true && store_rightT == true)
            {
                // Categories run 0 to 3; the change sound plays even when already at the edge.
                if (global.store_catagorySelected[playerID] < 3)
                {
                    global.store_catagorySelected[playerID] += 1;
                    global.store_inputPercent[playerID] = 0;
                }
                audioSource_changeCatagory.Play();
            }

            //player moved left
            if (moveStar_left == true && store_leftT == true)
            {
                if (global.store_catagorySelected[playerID] > 0)
                {
                    global.store_catagorySelected[playerID] -= 1;
                    global.store_inputPercent[playerID] = 0;
                }
                audioSource_changeCatagory.Play();
            }

            //fix slotSelected if they move from a higher catagory to a lower one
            int n = global.store_catagoryLength[global.store_catagorySelected[playerID]] - 1;
            if (global.store_slotSelected[playerID] > n)
            {
                global.store_slotSelected[playerID] = n;
            }

            //player moved up
            if (moveStar_up == true && store_upT == true)
            {
                if (global.store_slotSelected[playerID] > 0)
                {
                    global.store_slotSelected[playerID] -= 1;
                    global.store_inputPercent[playerID] = 0;
                    audioSource_changeSlot.Play();
                }
            }

            //player moved down
            if (moveStar_down == true && store_downT == true)
            {
                if (global.store_slotSelected[playerID] < global.store_catagoryLength[global.store_catagorySelected[playerID]] - 1)
                {
                    global.store_slotSelected[playerID] += 1;
                    global.store_inputPercent[playerID] = 0;
                    audioSource_changeSlot.Play();
                }
            }

            if (control_y == true)
            {
                global.store_inputPercent[playerID] = 0f;
            }

            // At 0.5 per second the gauge takes 2 seconds of holding A to reach 1 (or X to reach
            // -1).
            float speed = 0.5f * Time.deltaTime;

            if (control_aHeld == true && store_aLock == false)
            {
                global.store_inputPercent[playerID] += speed;
                if (global.store_inputPercent[playerID] > 1)
                {
                    global.store_inputPercent[playerID] = 1;
                    store_aLock = true;
                    // Once full the gauge locks until A is released; the weapon is bought only if
                    // cash covers its price, otherwise the hold ends with no purchase.
                    WeaponType weapon = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]];
                    if (global.player_cash[playerID] >= weapon.price)
                    {
                        global.store_buyPlayerWeapon(playerID, weapon);
                    }
                }
            }
            else if (control_xHeld == true && store_xLock == false)
            {
                global.store_inputPercent[playerID] -= speed;
                if (global.store_inputPercent[playerID] < -1)
                {
                    global.store_inputPercent[playerID] = -1;
                    store_xLock = true;
                    if (global.player_weaponSelected[playerID] != global.lib_weapons[0])
                    {
                        global.store_sellPlayerWeapon(playerID, global.player_weaponSelected[playerID]);
                    }
                }
            }
            else if (global.store_inputPercent[playerID] < -0.01f || global.store_inputPercent[playerID] > 0.01f)
            {
                // With neither button driving, the gauge decays toward zero by 3 × deltaTime of
                // its value each frame, e.g. 1.0 becomes 0.95 at 60 frames per second, and snaps
                // to zero within 0.01.
                float backAmount = (global.store_inputPercent[playerID] * -3f * Time.deltaTime);
                global.store_inputPercent[playerID] += backAmount;
            }
            else
            {
                global.store_inputPercent[playerID] = 0;
            }
        }

        // Controller upgrade menu: the same navigation, but slots are the entries of
        // global.weaponUpgrade_orderedString, and only A fills the gauge, which has no sell
        // direction.
        if (global.store_open[playerID] == true && global.store_selected[playerID] == 1 && usingController == true)
        { //controller upgrading
            
            bool moveStar_up = false;
            bool moveStar_down = false;
            bool moveStar_left = false;
            bool moveStar_right = false;
            if (control_up == false && control_dUp == false)
            {
                store_upT = false;
            }
            if (control_down == false && control_dDown == false)
            {
                store_downT = false;
            }
            if (control_left == false && control_dLeft == false)
            {
                store_leftT = false;
            }
            if (control_right == false && control_dRight == false)
            {
                store_rightT = false;
            }
            if (control_aHeld == false)
            {
                store_aLock = false;
            }
            if (control_xHeld == false)
            {
                store_xLock = false;
            }

            if (control_up == true || control_dUp == true)
            {
                if (store_upT == false)
                {
                    moveStar_up = true;
                    store_upT = true;
                }
            }
            if (control_down == true || control_dDown == true)
            {
                if (store_downT == false)
                {
                    moveStar_down = true;
                    store_downT = true;
                }
            }
            if (control_left == true || control_dLeft == true)
            {
                if (store_leftT == false)
                {
                    moveStar_left = true;
                    store_leftT = true;
                }
            }
            if (control_right == true || control_dRight == true)
            {
                if (store_rightT == false)
                {
                    moveStar_right = true;
                    store_rightT = true;
                }
            }

            //player moved right
            if (moveStar_right == true && store_rightT == true)
            {
                if (global.store_catagorySelected[playerID] < 3)
                {
                    global.store_catagorySelected[playerID] += 1;
                    global.store_inputPercent[playerID] = 0;
                }
                audioSource_changeCatagory.Play();
            }

            //player moved left
            if (moveStar_left == true && store_leftT == true)
            {
                if (global.store_catagorySelected[playerID] > 0)
                {
                    global.store_catagorySelected[playerID] -= 1;
                    global.store_inputPercent[playerID] = 0;
                }
                audioSource_changeCatagory.Play();
            }

            //fix slotSelected if they move from a higher catagory to a lower one
            int n = global.weaponUpgrade_orderedString.Length - 1;
            if (global.store_slotSelected[playerID] > n)
            {
                global.store_slotSelected[playerID] = n;
            }

            //player moved up
            if (moveStar_up == true && store_upT == true)
            {
                if (global.store_slotSelected[playerID] > 0)
                {
                    global.store_slotSelected[playerID] -= 1;
                    global.store_inputPercent[playerID] = 0;
                    audioSource_changeSlot.Play();
                }
            }

            //player moved down
            if (moveStar_down == true && store_downT == true)
            {
                if (global.store_slotSelected[playerID] < n)
                {
                    global.store_slotSelected[playerID] += 1;
                    global.store_inputPercent[playerID] = 0;
                    audioSource_changeSlot.Play();
                }
            }

            if (control_y)
            {
                global.store_inputPercent[playerID] = 0f;
            }

            // At 2 per second the gauge fills in half a second, four times faster than buying.
            float speed = 2f * Time.deltaTime;
            if (control_aHeld == true && store_aLock == false)
            {
                global.store_inputPercent[playerID] += speed;
                if (global.store_inputPercent[playerID] > 1)
                {
                    global.store_inputPercent[playerID] = 1;
                    store_aLock = true;
                    // Passes the slot index as the upgrade to buy; Globals decides whether the
                    // purchase goes through.
                    global.store_buyWeaponUpgrade(playerID, global.store_slotSelected[playerID]);
                }
            }
            else
            {
                if (global.store_inputPercent[playerID] < -0.01f || global.store_inputPercent[playerID] > 0.01f)
                {
                    float backAmount = (global.store_inputPercent[playerID] * -3f * Time.deltaTime);
                    global.store_inputPercent[playerID] += backAmount;
                }
                else
                {
                    global.store_inputPercent[playerID] = 0;
                }
            }
        }
    }

    void lastMinuteAmmoInteraction()
    {
        // A slightly larger radius (0.6) than the store's 0.5.
        if (Vector3.Distance(transform.position, lastMinuteAmmo.transform.position) <= 0.6)
        {
            lastMinuteAmmo_closeEnough = true;
        }
        else
        {
            lastMinuteAmmo_closeEnough = false;
        }
    }

    void healthyUInteraction()
    {
        if (Vector3.Distance(transform.position, healthyU.transform.position) <= 0.6)
        {
            healthyU_closeEnough = true;
        }
        else
        {
            healthyU_closeEnough = false;
        }
    }

    void updatePlayerAimMouse()
    {
        // A horizontal plane through the player meets the mouse ray, so the target point sits at
        // the player's height and the look vector stays flat.
        Plane plane = new Plane(Vector3.up, transform.position);
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);

        float enter = 0.0f;

        // If the ray runs parallel to the plane or points away from it, Raycast returns false and
        // the rotation is kept.
        if (plane.Raycast(ray, out enter))
        {
            Vector3 pointThing = ray.GetPoint(enter);
            Vector3 distance = pointThing - transform.position;

            Quaternion lookDirection = Quaternion.LookRotation(distance);
            lookDirection.x = 0;
            lookDirection.z = 0;
            directionLooking = lookDirection.y;

            // Turns a fraction 7 × deltaTime of the remaining angle each frame, easing toward the
            // cursor rather than snapping.
            playerObject.transform.rotation = Quaternion.Slerp(playerObject.transform.rotation, lookDirection, 7 * Time.deltaTime);
        }
    }

    void updatePlayerAimController()
    {
        bool x = false;
        // Right stick first, with its horizontal axis negated.
        aimingDirection = new Vector3(-Input.GetAxisRaw("RHorizontal " + controllerID), 0, Input.GetAxisRaw("RVertical " + controllerID));

        if (aimingDirection == Vector3.zero)
        {
            x = true;
        }
        
        if (x ==true)
        {
            // Falls back to the left stick with both axes negated; since LookRotation below uses
            // -aimingDirection, the body then faces (h, 0, v), the same vector
            // updatePlayerMovement walks along.
            aimingDirection = new Vector3(-Input.GetAxisRaw("Horizontal " + controllerID), 0, -Input.GetAxisRaw("Vertical " + controllerID));
        }

        // With both sticks at rest the last rotation is kept.
        if (aimingDirection != Vector3.zero)
        {
            Quaternion lookDirection = Quaternion.LookRotation(-aimingDirection);
            lookDirection.x = 0;
            lookDirection.z = 0;
            directionLooking = lookDirection.y;

            // Controllers turn faster than the mouse path, a fraction 20 × deltaTime each frame.
            playerObject.transform.rotation = Quaternion.Slerp(playerObject.transform.rotation, lookDirection, 20 * Time.deltaTime);
        }
    }
    void updatePlayerFacingDirection()
    {
        // Priority order: hit flash, then dance, then facing.
        if (hitTime > 0)
        {
            playerSpriteRenderer.material = global.player_hero[playerID].hit;
            dancing = false;
        }
        else if (dancing == true)
        {
            if (danceFrameTime > 0)
            {
                danceFrameTime -= Time.deltaTime;
            }
            else
            {
                // The frame advances before it is drawn, so a first dance shows index 1 first;
                // danceFrame wraps to 0 past the hero's last dance frame.
                danceFrame++;
                danceFrameTime = danceFrameTimeMax;
                if (danceFrame >= global.player_hero[playerID].danceFrames.Length)
                {
                    danceFrame = 0;
                }
                playerSpriteRenderer.material = global.player_hero[playerID].danceFrames[danceFrame];
            }
        }
        else
        {
            // A directionLooking between -0.6 and 0.6 shows the back sprite; anything outside
            // shows the front.
            if (directionLooking >= -0.6 && directionLooking < 0.6)
            {
                playerSpriteRenderer.material = global.player_hero[playerID].facingBack;
            }
            else
            {
                playerSpriteRenderer.material = global.player_hero[playerID].facingFront;
            }
        }
    }

    void updatePlayerMovement()
    {
        // Set by any translation this frame and fed to the Walking animator flag at the end.
        bool moving = false;
        //using keyboard and mouse
        if (!usingController)
        {
            bool up = false;
            bool down = false;
            bool left = false;
            bool right = false;
            // Keys move along this object's local axes, not playerObject's, so aiming does not
            // change walking directions; keys add together, e.g. W+D moves √2 × player_speed
            // diagonally.
            if (Input.GetKey(KeyCode.D))
            {
                right = true;
            }
            else
            {
                right = false;
            }
            if (Input.GetKey(KeyCode.A))
            {
                left = true;
            }
            else
            {
                left = false;
            }
            if (Input.GetKey(KeyCode.W))
            {
                up = true;
            }
            else
            {
                up = false;
            }
            if (Input.GetKey(KeyCode.S))
            {
                down = true;
            }
            else
            {
                down = false;
            }

            if (up == true)
            {
                transform.Translate(Vector3.forward * global.player_speed[playerID] * Time.deltaTime); //move back and forth
                moving = true;
            }
            if (left == true)
            {
                transform.Translate(Vector3.left * global.player_speed[playerID] * Time.deltaTime); //move left and right
                moving = true;
            }
            if (down == true)
            {
                transform.Translate(Vector3.back * global.player_speed[playerID] * Time.deltaTime); //move back and forth
                moving = true;
            }
            if (right == true)
            {
                transform.Translate(Vector3.right * global.player_speed[playerID] * Time.deltaTime); //move left and right
                moving = true;
            }
            if (!Input.GetKey(KeyCode.DownArrow))
            {
                dancing = false;
            }
        }
        //using controller
        else
        {
            // Controller path: four unlimited rays in local directions find the nearest collider,
            // and a Wall-tagged hit within 0.2 units blocks movement that way.
            float length = 0.2f;
            Ray ray1 = new Ray(transform.position, transform.TransformDirection(Vector3.left));
            Ray ray2 = new Ray(transform.position, transform.TransformDirection(Vector3.right));
            Ray ray3 = new Ray(transform.position, transform.TransformDirection(Vector3.forward));
            Ray ray4 = new Ray(transform.position, transform.TransformDirection(Vector3.back));

            // Each ray reports only its nearest hit, so a closer collider without the Wall tag
            // hides a wall behind it.
            bool ray1_hit = Physics.Raycast(ray1, out RaycastHit thisHit1);
            bool ray2_hit = Physics.Raycast(ray2, out RaycastHit thisHit2);
            bool ray3_hit = Physics.Raycast(ray3, out RaycastHit thisHit3);
            bool ray4_hit = Physics.Raycast(ray4, out RaycastHit thisHit4);

            bool flaggedLeft = false;
            bool flaggedRight = false;
            bool flaggedUp = false;
            bool flaggedDown = false;

            if (ray1_hit == true && thisHit1.distance <= length)
            {
                if (thisHit1.collider.tag == "Wall")
                {
                    flaggedLeft = true;
                }
            }
            if (ray2_hit == true && thisHit2.distance <= length)
            {
                if (thisHit2.collider.tag == "Wall")
                {
                    flaggedRight = true;
                }
            }
            if (ray3_hit == true && thisHit3.distance <= length)
            {
                if (thisHit3.collider.tag == "Wall")
                {
                    flaggedUp = true;
                }
            }
            if (ray4_hit == true && thisHit4.distance <= length)
            {
                if (thisHit4.collider.tag == "Wall")
                {
                    flaggedDown = true;
                }
            }

            float walkingLeft_Horz = Input.GetAxis("Horizontal " + controllerID);
            float walkingLeft_Virt = Input.GetAxis("Vertical " + controllerID);
            // Any left-stick input ends a dance.
            if (walkingLeft_Horz != 0 || walkingLeft_Virt != 0)
            {
                dancing = false;
            }
            //we are moving left but flagged left
            if (flaggedLeft == true && walkingLeft_Horz < 0)
            {
                walkingLeft_Horz = 0;
            }
            //we are moving right but flagged right
            if (flaggedRight == true && walkingLeft_Horz > 0)
            {
                walkingLeft_Horz = 0;
            }
            //we are moving up but flagged up
            if (flaggedUp == true && walkingLeft_Virt > 0)
            {
                walkingLeft_Virt = 0;
            }
            //we are moving down but flagged down
            if (flaggedDown == true && walkingLeft_Virt < 0)
            {
                walkingLeft_Virt = 0;
            }

            // Speed scales with stick deflection, e.g. a half-tilted stick moves at half of
            // player_speed.
            if (walkingLeft_Horz != 0)
            {
                transform.Translate(Vector3.right * global.player_speed[playerID] * walkingLeft_Horz * Time.deltaTime); //move left and right
                moving = true;
            }
            if (walkingLeft_Virt != 0)
            {
                transform.Translate(Vector3.forward * global.player_speed[playerID] * walkingLeft_Virt * Time.deltaTime); //move back and forth
                moving = true;
            }

            // Stored after wall blocking, so a dash never points into an adjacent wall.
            walkingDirection = new Vector3(walkingLeft_Horz, 0, walkingLeft_Virt);

            // Knockback (recoil and dashes) goes through the same wall flags and moves at
            // player_knockback per unit of direction; the keyboard path applies no knockback
            // movement.
            float repelling_Horz = global.player_knockbackDirection[playerID].x;
            float repelling_Virt = global.player_knockbackDirection[playerID].z;

            //we are moving left but flagged left
            if (flaggedLeft == true && repelling_Horz < 0)
            {
                repelling_Horz = 0;
            }
            //we are moving right but flagged right
            if (flaggedRight == true && repelling_Horz > 0)
            {
                repelling_Horz = 0;
            }
            //we are moving up but flagged up
            if (flaggedUp == true && repelling_Virt > 0)
            {
                repelling_Virt = 0;
            }
            //we are moving down but flagged down
            if (flaggedDown == true && repelling_Virt < 0)
            {
                repelling_Virt = 0;
            }

            if (repelling_Horz != 0)
            {
                transform.Translate(Vector3.right * global.player_knockback[playerID] * repelling_Horz * Time.deltaTime); //move left and right
            }
            if (repelling_Virt != 0)
            {
                transform.Translate(Vector3.forward * global.player_knockback[playerID] * repelling_Virt * Time.deltaTime); //move back and forth
            }
        }

        if (moving == true)
        {
            playerAnimator.SetBool("Walking", true);
        }
        else
        {
            playerAnimator.SetBool("Walking", false);
        }
    }

    void updatePlayerWeapon()
    {
        // Cancelling first stops a reload started on the old weapon from finishing into the new
        // slot.
        ReloadCanceled();
        global.player_weaponSelected[playerID] = global.player_weaponInventory[playerID, global.player_weaponInventorySelected[playerID]];

        // Clips larger than the new weapon's clipSize are cut down to it.
        if (global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] > global.player_weaponSelected[playerID].clipSize)
        {
            global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] = global.player_weaponSelected[playerID].clipSize;
        }

        playerWeapon.GetComponent<SpriteRenderer>().material = global.player_weaponSelected[playerID].spriteMat;
        
        if (global.player_weaponSelected[playerID] == global.lib_weapons[0])
        {
            playerWeapon.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            playerWeapon.GetComponent<SpriteRenderer>().enabled = true;
        }
        // Clearing the cooldown lets the new weapon fire immediately.
        global.player_timeBetweenShots[playerID] = 0;
    }

    void updateWeaponSprite()
    { //weapon anim.........................
        // Two modes: one-shot weapons play every frame once per shot, and hold-to-animate weapons
        // loop while the trigger is held and the clip has rounds.
        int frames = global.player_weaponSelected[playerID].matFrames.Length;
        if (global.player_weaponSelected[playerID].animationStopsWhenReleased == false)
        {
            if (animation_shooting_time > 0)
            {
                animation_shooting_time -= Time.deltaTime;
            }
            else
            {
                animation_shooting_frame += 1;
                animation_shooting_time = animation_shooting_speedMax;
            }

            // Returns before indexing past the last frame; Update then shows frame 0.
            if (animation_shooting_frame >= frames)
            {
                animation_shooting = false;
                return;
            }
            playerWeaponRenderer.material = global.player_weaponSelected[playerID].matFrames[animation_shooting_frame];
        }
        else
        {
            if (control_rTriggerHeld == true && global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] > 0)
            {
                if (animation_shooting_time > 0)
                {
                    animation_shooting_time -= Time.deltaTime;
                }
                else
                {
                    animation_shooting_frame += 1;
                    animation_shooting_time = animation_shooting_speedMax;
                }

                if (animation_shooting_frame >= frames)
                {
                    animation_shooting_frame = 0;
                }
                playerWeaponRenderer.material = global.player_weaponSelected[playerID].matFrames[animation_shooting_frame];
            }
            else
            { //player either stopped shooting or ran out of ammo
                animation_shooting = false;
                animation_shooting_frame = 0;
                animation_shooting_time = 0;
                playerWeaponRenderer.material = global.player_weaponSelected[playerID].matFrames[animation_shooting_frame];
            }
        }
    }

    public void recieveWeapon(WeaponType weapon)
    {
        // Replaces whatever weapon held the selected slot and gives the new one a full clip.
        global.player_weaponInventory[playerID, global.player_weaponInventorySelected[playerID]] = weapon;
        global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] = weapon.clipSize;
        updatePlayerWeapon();
        ReloadCanceled();
    }

    private void countdowns() {
        // Shot cooldown counts down and rests at zero; ShootAttempt tests it against zero.
        if (global.player_timeBetweenShots[playerID] > 0)
        {
            global.player_timeBetweenShots[playerID] -= Time.deltaTime;
        }
        else
        {
            global.player_timeBetweenShots[playerID] = 0;
        }

        if (hitTime > 0)
        {
            hitTime -= Time.deltaTime;
        }
        else
        {
            hitTime = 0;
        }

        // While the timer runs, reloading stays true; on the first frame it reaches zero with
        // reloading still set, Reload moves the rounds. ReloadCanceled clears both, so no rounds
        // move.
        if (global.player_reloadTime[playerID] > 0)
        {
            global.player_reloadTime[playerID] -= Time.deltaTime;
            reloading = true;
        }
        else
        {
            global.player_reloadTime[playerID] = 0;
            if (reloading == true)
            {
                Reload();
            }
        }
    }

    void ReloadTriggered(int amountToPutInClip)
    {
        reloading = true;
        reload_bulletCount = amountToPutInClip;
        WeaponType weapon = global.player_weaponSelected[playerID];
        // Reload time shrinks by level × weaponUpgradePercent_reloadSpeed of the base time, e.g. a
        // 2 s reload at level 3 with a percent of 0.1 takes 2 - 0.6 = 1.4 s.
        float reloadModifer = global.player_weaponUpgrades_reloadSpeed[playerID, global.player_weaponInventorySelected[playerID]];
        float reloadSpeedModifier = weapon.reloadTime * (reloadModifer * global.weaponUpgradePercent_reloadSpeed);
        global.player_reloadTime[playerID] = weapon.reloadTime - reloadSpeedModifier;
        audioSource_reload.Play();
    }

    void ReloadCanceled()
    {
        reloading = false;
        reload_bulletCount = 0;
        global.player_reloadTime[playerID] = 0;
    }

    void Reload()
    {

        // Rounds left in the clip go back to the reserve before the new load is taken, e.g. clip
        // 3, reserve 20, load 10 gives reserve 13 and clip 10.
        if (global.player_weaponSelected[playerID].catagory != 0)
        {
            global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1] += global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]];
            global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1] -= reload_bulletCount;
            global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] = reload_bulletCount;
        }
        else
        {
            // Category 0 always refills to clipSize without touching any reserve.
            global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] = global.player_weaponSelected[playerID].clipSize;

        }
        reloading = false;
        reload_bulletCount = 0;
    }

    void ShootAttempt()
    {
        // Four gates: _1 fire cooldown, _2 trigger input, _3 rounds in clip, _4 whether the weapon
        // is automatic.
        bool ableToShoot_1 = false;
        bool ableToShoot_2 = false;
        bool ableToShoot_3 = false;
        bool ableToShoot_4 = global.player_weaponSelected[playerID].automatic;
        bool pullingTrigger = false;
        bool pullingTriggerHeld = false;
        //fixing this giant if chain for button pressing and shooting
        if (usingController == false)
        {
            
            pullingTrigger = Input.GetMouseButtonDown(0);
            pullingTriggerHeld = Input.GetMouseButton(0);
        }
        else
        {
            // The right trigger counts as pulled past 0.5; control_rTriggerPulled latches, so
            // pullingTrigger is true only on the frame it crosses, and held stays true until
            // release.
            if (Input.GetAxisRaw("Right Trigger " + controllerID) > 0.5f)
            {
                if (control_rTriggerPulled == false)
                {
                    pullingTrigger = true;
                    control_rTriggerPulled = true;
                }

                pullingTriggerHeld = true;
                control_rTriggerHeld = true;
            }
            else
            {
                control_rTriggerPulled = false;
                control_rTriggerHeld = false;
            }
        }

        //out of ammo check
        if (pullingTrigger == true && global.player_weaponSelected[playerID].catagory != 0 && global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] <= 0 && global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1] <= 0)
        {
            audioSource_outOfAmmo.Play();
        }

        //automatic fire rate check
        if (ableToShoot_4 == true)
        {
            ableToShoot_2 = pullingTriggerHeld;
        }
        else
        {
            ableToShoot_1 = true;
            ableToShoot_2 = pullingTrigger;
        }

        //dry fire
        if (pullingTrigger == true && reloading == true)
        {
            audioSource_dryShot.Play();
        }

        //enough ammo in mag check:
        if (global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] > 0)
        {
            ableToShoot_3 = true;
        }

        //time between shots
        if (global.player_timeBetweenShots[playerID] <= 0)
        {
            ableToShoot_1 = true;
        }

        //if out of ammunition in mag, check if there is any reserve ammunition. buy some if needed
        if (pullingTriggerHeld == true && global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] <= 0 && reloading == false)
        {
            if ((global.player_weaponSelected[playerID].catagory == 0) || (global.player_weaponSelected[playerID].catagory != 0 && global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1] > 0))
            { //we got ammo to reload with!
                int ammoToPutInClip = global.player_weaponSelected[playerID].clipSize;
                if (global.player_weaponSelected[playerID].catagory != 0 && global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1] < global.player_weaponSelected[playerID].clipSize)
                {
                    ammoToPutInClip = global.player_ammo[playerID, global.player_weaponSelected[playerID].catagory - 1];
                }
                ReloadTriggered(ammoToPutInClip);
            }
        }

        // A reload started above sets reloading, so the shot is refused on that same frame.
        if (ableToShoot_1 && ableToShoot_2 && ableToShoot_3 && reloading == false)
        {
            Shoot();
        }

    }

    void Shoot()
    {
        animation_shooting = true;
        // Only one-shot animations restart from frame 0; looping ones continue from their current
        // frame.
        if (global.player_weaponSelected[playerID].animationStopsWhenReleased == false)
        {
            animation_shooting_frame = 0;
            animation_shooting_time = animation_shooting_speedMax;
        }

        // A shot spends ammoCostPerShot rounds once, however many bullets it spawns.
        global.player_ammoInClip[playerID, global.player_weaponInventorySelected[playerID]] -= global.player_weaponSelected[playerID].ammoCostPerShot;
        WeaponType weapon = global.player_weaponSelected[playerID];
        GameObject bullet = weapon.bulletType.bulletObject;

        for (int i = 0; i < weapon.bulletsPerShot; i++)
        { //multiple bullets for shotgun weapon types and whatnot
            // Each bullet gets its own uniform yaw offset in degrees within ±accuracyOffset around
            // the spawn point's facing.
            float modifier = Random.Range(-weapon.accuracyOffset, weapon.accuracyOffset);
            Quaternion angle = bulletSpawnPoint.transform.rotation * Quaternion.Euler(new Vector3(0, modifier, 0));
            GameObject bulletClone = Instantiate(bullet, bulletSpawnPoint.transform.position, angle);

            float lowerV = 0.7f; //bullets will range from a multipled 70% to 140% of their "life time" for their whole existence. THIS IS PURELY CAUSE WE TWEAK
            float higherV = 1.4f; //bullets will range from a multipled 70% to 140% of their "life time" for their whole existence
            float rand_bullet_ttl_modifier = Random.Range(lowerV, higherV); //time to live modifier
            float bullet_ttl = weapon.bulletTimeAlive * rand_bullet_ttl_modifier; //time to live calculated

            float bullet_damage = weapon.damage;
            //upgrades
            float wup_bulletSpeed = global.player_weaponUpgrades_bulletSpeed[playerID, global.player_weaponInventorySelected[playerID]];
            float wup_bulletDamage = global.player_weaponUpgrades_damage[playerID, global.player_weaponInventorySelected[playerID]];
            int wup_ricochet = global.player_weaponUpgrades_ricochet[playerID, global.player_weaponInventorySelected[playerID]];

            // Damage scales by 1 + level × percent, e.g. damage 10 at level 2 with a percent of
            // 0.1 becomes 12.
            bullet_damage *= (1 + (wup_bulletDamage * global.weaponUpgradePercent_damage));
           
            // This is only the extra speed; it is added to the base at bulletScript.bulletSpeed,
            // e.g. base 20 at level 2 with a percent of 0.1 gives 20 + 4.
            float bullet_speed = weapon.bulletSpeed * (global.weaponUpgradePercent_bulletSpeed * wup_bulletSpeed);

            // For DPS weapons the per-bullet damage becomes damage × timeBetweenShots, e.g. 40 DPS
            // with 0.25 s between shots gives 10 per bullet.
            if (weapon.damageInDPS)
            {
                float fireInterval = 1 / weapon.timeBetweenShots;
                bullet_damage /= fireInterval;
            }

            Debug.Log("Weapon Damage: " + bullet_damage);
            // Global per-category tuning multipliers; categories above 3 get none.
            if (weapon.catagory == 0)
            {
                bullet_damage *= global.quickMod_pistolDamage;
            }
            else if (weapon.catagory == 1)
            {
                bullet_damage *= global.quickMod_shotgunDamage;
            }
            else if (weapon.catagory == 2)
            {
                bullet_damage *= global.quickMod_machineGunDamage;
            }
            else if (weapon.catagory == 3)
            {
                bullet_damage *= global.quickMod_hitechDamage;
            }

              //set bullet stats
            script_bullet bulletScript = bulletClone.GetComponent<script_bullet>();
            bulletScript.damage = bullet_damage;
            bulletScript.timeAlive = bullet_ttl;
            bulletScript.bulletSpeed = weapon.bulletSpeed + bullet_speed;
            bulletScript.knockbackAmount = weapon.bulletKnockback;
            bulletScript.knockbackDirection = bulletSpawnPoint.transform.forward;
            bulletScript.weaponType = weapon;
            bulletScript.bulletType = weapon.bulletType;
            bulletScript.positionOfPlayerWhoShotMe = gameObject.transform.position;
            bulletScript.idOfPlayerWhoShotMe = playerID;
            bulletScript.weaponUpgrades_ricochet = wup_ricochet;
        }

        // timeBetweenShots
        float weaponModifier_timeBetweenShots = global.player_weaponUpgrades_timeBetweenShots[playerID, global.player_weaponInventorySelected[playerID]];
        // The cooldown shrinks by level × percent of the base, e.g. 0.5 s at level 2 with a
        // percent of 0.1 becomes 0.4 s.
        float weaponTimeBetweenShotsModifer = weapon.timeBetweenShots * (global.weaponUpgradePercent_timeBetweenShots * weaponModifier_timeBetweenShots);
        global.player_timeBetweenShots[playerID] = weapon.timeBetweenShots - weaponTimeBetweenShotsModifer;

        //knockback
        addKnockback(weapon.knockbackAmount);

        //audio
        PlayShootSound();
    }
    void addKnockback(float amount)
    {
        // Recoil direction comes from this controller's right stick axes; the amount stacks onto
        // existing knockback while the direction is replaced.
        Vector3 direction = new Vector3(-Input.GetAxisRaw("RHorizontal " + controllerID), 0, Input.GetAxisRaw("RVertical " + controllerID));
        global.player_knockback[playerID] += amount;
        global.player_knockbackDirection[playerID] = direction;
    }

    void decayKnockback()
    {
        // Exponential decay, e.g. with a decay of 3 at 50 frames per second knockback loses 6% per
        // frame; below 0.075 it snaps to zero and the direction clears, which ends the knockback
        // movement.
        global.player_knockback[playerID] -= global.player_knockback[playerID] * global.world_knockbackDecay * Time.deltaTime;
        if (global.player_knockback[playerID] <= 0.075f)
        {
            global.player_knockback[playerID] = 0;
            global.player_knockbackDirection[playerID] = Vector3.zero;
        }
    }

    void updateVisualSprites()
    {
        playerReloadingSprite.enabled = reloading;
        if (global.player_weaponSelected[playerID] != global.lib_weapons[0])
        {
            int reloadArrayLength = global.animationLib_reloading.Length - 1;
            // The remaining time sets the frame, so frames run from the high end down to 0, e.g. 1
            // s left of a 2 s reload with 9 sprites gives floor(0.5 × 8) = 4; the range check
            // skips out-of-range results.
            int animFrame = Mathf.FloorToInt(global.player_reloadTime[playerID] / global.player_weaponSelected[playerID].reloadTime * reloadArrayLength);
            if (animFrame >= 0 && animFrame <= reloadArrayLength)
            {
                playerReloadingSprite.sprite = global.animationLib_reloading[animFrame];
            }
        }
    }

    void PlayShootSound()
    {
        //auditory
        for (int i = 0; i < audioSource_shoot.Length; i++)
        {
            // The first idle channel gets the weapon's sound at a random pitch between 0.8 and
            // 1.2.
            if (audioSource_shoot[i].isPlaying == false)
            {
                audioSource_shoot[i].clip = global.player_weaponSelected[playerID].sound_shoot;
                audioSource_shoot[i].pitch = Random.Range(0.8f, 1.2f);
                audioSource_shoot[i].Play();
                return;
            }
        }
        //if all the channels are in use, we will just forcefully interrupt one
        int newChannel = audio_lastForcedChannel + 1;
        if (newChannel >= audioSource_shoot.Length)
        {
            newChannel = 0;
        }
        audioSource_shoot[newChannel].clip = global.player_weaponSelected[playerID].sound_shoot;
        audioSource_shoot[newChannel].Play();
        audio_lastForcedChannel = newChannel;
        return;
    }

    void bombInteraction()
    {
        // Reads this controller's A button directly rather than control_a.
        float dist = Vector3.Distance(global.bombLocation, transform.position);
        bool pickup = Input.GetButtonDown("A " + controllerID);
        //bomb attempt to pickup
        if (dist <= 1 & pickup == true)
        {
            if (global.player_holdingBomb[playerID] == false)
            {
                if (global.bombHeld == false)
                { //player picks it up for the first time ever
                    global.playerPickedUpBomb(playerID);
                    return;
                }
                else
                { //bomb was already picked up. player needs to drop it then pick it up again
                    // When another player holds the bomb, it is dropped first and then handed to
                    // this player.
                    global.playerDroppedBomb();
                    global.playerPickedUpBomb(playerID);
                    // The returns keep the drop check below from releasing the bomb on the same
                    // press that picked it up.
                    return;
                }
            }
        }

        // A second press while holding drops the bomb, at any distance.
        if (global.player_holdingBomb[playerID] == true && pickup == true)
        {
            global.playerDroppedBomb();
        }
    }

    void skipIntermission()
    {
        // With controllerID 0 this runs on every intermission frame.
        if (controllerID == 0)
        {
            Debug.Log("The controller id is 0 so let's go to the character select.");
            global.sceneManage_goToCharacterSelect();
        }
        else
        {
            // Back toggles this player's ready flag, which playerReady shows as the ready marker.
            if (Input.GetButtonDown("Back " + controllerID) == true)
            {
                global.player_readyForWave[playerID] = !global.player_readyForWave[playerID];
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Records which weapon type and which pickup object the player stands on, for pickup
        // handling elsewhere.
        if (other.tag == "Weapon")
        {
            global.player_touchingWeapon[playerID] = true;
            global.player_touchingWeaponID[playerID] = other.GetComponent<script_weaponObject>().weapon;
            global.player_touchingWeaponInstanceID[playerID] = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Only the flag clears; the stored weapon type and object keep their last values until the
        // next enter.
        if (other.tag == "Weapon")
        {
            global.player_touchingWeapon[playerID] = false;
        }
    }
}
