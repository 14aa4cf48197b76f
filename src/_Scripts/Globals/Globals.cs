/*
 * Holds the shared game state for up to four player slots: health, cash, weapon inventories, ammo,
 * upgrades, store and HUD references and world settings, mostly in arrays indexed by player slot
 * 0–3. Awake loads the weapon assets and resets every slot to defaults, then may overlay a saved
 * game from a JSON file, spawns the player objects and finds the store HUD objects. Start finds
 * the remaining HUD objects and builds the store's category table. Each Update runs debug keys,
 * clamps clip ammo, eases the time scale for pausing, checks for game over and respawns dead
 * players during intermission. Other scripts call the public methods for purchases, money, bomb
 * ownership, camera shake and slow motion, and sceneManage_exitAndSave writes the file that Awake
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using System.IO;

public class Globals : MonoBehaviour
{
    #region Variables

    [Header("DEBUGGING")]
    private Text debugTextObject;
    public GameObject[] debugSpawnObject;
    [HideInInspector] public string debugText;

    [SerializeField]
    private script_emailRoundInfo emailController;
    [SerializeField]
    private bool sendEmail = false;

    public bool controllerFix;

    [Header("Quick Mod")]
    public float quickMod_pistolDamage;
    public float quickMod_shotgunDamage;
    public float quickMod_machineGunDamage;
    public float quickMod_hitechDamage;

    [Header("World Stats")]
    public RoundGlobalType playerAssignment;
    public float world_gravity;
    public float world_knockbackDecay;
    [HideInInspector]
    public int playerCount;
    public GameObject playerObject;
    [HideInInspector]
    public GameObject[] player = new GameObject[1];
    private GameObject playerSpawn;

    public bool world_gamePaused = false;
    public float world_gamePauseTransitionSpeed;
    public float world_gamePauseMinGameSpeed;
    /// <summary>
    /// Pause request flag: pauseGameSwitch only sets it, and the next pauseGameUpdate flips
    /// world_gamePaused and clears it, so the toggle happens inside Update's order.
    /// </summary>
    bool world_gamePausedT = false;

    [HideInInspector]
    public bool[] playerAlive = new bool[4];

    [HideInInspector]
    public float controls_keyboardCutoff = 0.5f;

    public float player_hitTimeMax = 0.1f;

    [Header("Player Stats")]
    public float default_player_health;
    public float default_player_speed;
    public float default_jumpSpeed;
    public float default_jumpTime;
    public float default_playerCash = 0;

    public WeaponType default_weapon;

    [Header("Controller Input")]
    private int[] controllerAssigned;

    [Header("Audio")]
    public AudioSource audio_gameOver;
    /// <summary>
    /// Makes the game-over sound play once, even though checkIfAllPlayersDead reaches the game-over
    /// branch on every frame after all players die.
    /// </summary>
    private bool audio_gameOverPlayed;
    public AudioClip[] lib_sound_playerHit;

    public script_soundControl_explosion soundController_explosion;

    [Header("Player Weapon Inventory")]
    public float[] player_health = new float[4];
    public float[] player_speed = new float[4];
    public float[] player_jumpSpeed = new float[4];
    public float[] player_jumpTime = new float[4];
    public float[] player_knockback = new float[4];
    public Vector3[] player_knockbackDirection = new Vector3[4];
    public float[] player_cash = new float[4];
    [HideInInspector]
    public HeroType[] player_hero = new HeroType[4];

    public bool[] player_touchingWeapon = new bool[4];
    public WeaponType[] player_touchingWeaponID = new WeaponType[4];
    public GameObject[] player_touchingWeaponInstanceID = new GameObject[4];
    [Header("Player Weapon Inventory")]
    public int player_weaponInventorySize;
    public int[] player_weaponInventorySelected = new int[4];
    public WeaponType[] player_weaponSelected = new WeaponType[4];
    /// <summary>
    /// Indexed [player, inventory slot]; Awake fills all four slots with default_weapon and then
    /// puts lib_weapons[21] in slot 0.
    /// </summary>
    public WeaponType[,] player_weaponInventory = new WeaponType[4, 4];

    [Header("Player Weapon Stats")]
    public int[,] player_ammo = new int[4, 3];
    public int[,] player_ammoInClip = new int[4, 4];
    public float[] player_timeBetweenShots = new float[4];
    public float[] player_reloadTime = new float[4];

    [Header("Player Weapon Upgrades")]
    public int weaponUpgrades_maxPoints = 5;
    public float weaponUpgrades_startingCost = 100;
    public float weaponUpgrades_costIncrease = 250;
    /// <summary>
    /// The order matches upgradeID 0–4 in store_buyWeaponUpgrade: damage, reload speed, time
    /// between shots, bullet speed, ricochet.
    /// </summary>
    public string[] weaponUpgrade_orderedString = { "Damage", "Reload Speed", "Shoot Speed", "Bullet Speed", "Ricochet Count" };
    public float weaponUpgradePercent_damage = 0.5f;
    public float weaponUpgradePercent_reloadSpeed = 0.15f;
    public float weaponUpgradePercent_timeBetweenShots = 0.1f;
    public float weaponUpgradePercent_bulletSpeed = 0.2f;
    public float weaponUpgradePercent_ricochet = 1f;
    [HideInInspector]
    public int[,] player_weaponUpgrades_damage = new int[4, 2];
    [HideInInspector]
    public int[,] player_weaponUpgrades_reloadSpeed = new int[4,2];
    [HideInInspector]
    public int[,] player_weaponUpgrades_timeBetweenShots = new int[4, 2];
    [HideInInspector]
    public int[,] player_weaponUpgrades_bulletSpeed = new int[4, 2];
    [HideInInspector]
    public int[,] player_weaponUpgrades_ricochet = new int[4, 2];
    /// <summary>
    /// Total upgrades of any kind bought on a slot; it sets both the price of the next upgrade and
    /// the cap at weaponUpgrades_maxPoints.
    /// </summary>
    [HideInInspector]
    public int[,] player_weaponUpgrades_slotCount = new int[4, 2];

    [Header("HUD")]
    [HideInInspector]
    public GameObject hudCanvas, hudGameRunning, hudPauseMenu, gameOverText, hud_flawlessVictoryOverlay;
    [HideInInspector]
    public TextMeshProUGUI hud_waveCounter;
    GameObject hud_trackedStats;
    public Text[] hud_player = new Text[4];
    public Text[] hud_hp = new Text[4];
    public Text[] hud_cash = new Text[4];
    [HideInInspector]
    public GameObject hud_store_buttonDisplay;
    [Header("Store")]
    private GameObject[] store_object = new GameObject[4];
    [HideInInspector]
    public bool[] store_open = new bool[4];
    [HideInInspector]
    public int[] store_selected = new int[4];
    [HideInInspector]
    public int[] store_catagorySelected = new int[4];
    [HideInInspector]
    public int[] store_catagoryLength = new int[4];
    [HideInInspector]
    public int[] store_slotSelected = new int[4];
    [HideInInspector]
    public WeaponType[] store_selectedWeapon = new WeaponType[4];
    [HideInInspector]
    public float[] store_inputPercent = new float[4];
    [Header("Weapon Upgrades")]
    private GameObject[] weaponUpgradeUI_object = new GameObject[4];

    public int[] store_ammoPurchase_quantities = new int[3];
    public int[] store_ammoPurchase_cost = new int[3];

    public bool[] player_readyForWave;
    public Text waveCounter;
    public Text enemyCounter;
    public Text intermissionCounter;

    [Header("Camera")]
    public float camera_cameraShake;
    public float camera_cameraShakeDecay;
    public float camera_maxShake;
    public bool camera_enableScreenShake;
    public bool camera_enableScreenShakeFromGuns;

    [Header("Particle Effects")]
    public GameObject explosionObject;
    public GameObject tinyExplosionObject;
    public GameObject explosionObject_enemyCreated;

    [Header("Level")]
    public bool intermission = false;
    [HideInInspector]
    public GameObject[] store_openControls;
    /// <summary>
    /// Used as a divisor on the sale price: a 300 weapon with a value of 2 returns 150.
    /// </summary>
    public float storeWeaponCashBackMultiplier;
    [HideInInspector]
    public bool storeOpened = false;
    [HideInInspector]
    public WeaponType[,] store_weaponList = new WeaponType[4, 100];
    [HideInInspector]
    public GameObject bombObject;
    [HideInInspector]
    public bool bombExists;
    [HideInInspector]
    public Vector3 bombLocation;
    [HideInInspector]
    public GameObject playerHoldingBomb;
    [HideInInspector]
    public bool bombHeld;
    [HideInInspector]
    public bool[] player_holdingBomb = new bool[4];

    [HideInInspector]
    public bool manualSlowMotion = false;

    public bool flawlessRound = true;

    [HideInInspector]
    public float track_totalMoneyEarned;
    [HideInInspector]
    public string track_weaponsReceiptNameList;
    [HideInInspector]
    public float[] track_damageDealt = new float[4];
    [HideInInspector]
    public float[] track_damageDealt_weaponSpecific = new float[4];
    /// <summary>
    /// Save-file shape: the 2-D arrays are stored flattened to 1-D arrays, since Unity's serializer
    /// does not handle multidimensional arrays, and weapons are stored by asset name and looked up
    /// again in lib_weapons on load.
    /// </summary>
    private class SaveInfo
    {
        public float[] player_health;
        public float[] player_cash;
        public string[] player_weaponSelected;
        public int[] player_weaponInventorySelected;
        public string[] player_weaponInventory;
        public int[] player_ammoInClip;
        public int[] player_ammo;
        public int currentWave;
        public int[] weaponUpgrades_damage;
        public int[] weaponUpgrades_reloadSpeed;
        public int[] weaponUpgrades_timeBetweenShots;
        public int[] weaponUpgrades_bulletSpeed;
        public int[] weaponUpgrades_ricochet;
        public int[] weaponUpgrades_slotCount;
    }
    [HideInInspector]
    private int loaded_currentWave;
    /// <summary>
    /// Set the first time game over schedules the scene change, so the Invoke is not queued again
    /// on later frames.
    /// </summary>
    bool tryingToLoadCharacterSelect;
    private script_spawnAI spawnAI;

    //BROKEN GAME
    public void breakGame()
    {
        SceneManager.LoadScene("map_fileDeleted");
    }

    //Debugging
    int debug_playerLibraryWeaponSelected = 0;

    [Header("Libraries")]
    public HeroType[] lib_heroes;
    [HideInInspector]
    public WeaponType[] lib_weapons;

    [Header("Animation")]
    public Sprite[] animationLib_reloading;

    [Header("Audio")]
    public AudioClip[] audio_fleshHit;
    public AudioClip[] audio_rockHit;
    public AudioClip[] audio_woodHit;
    #endregion

    //SPAWN ALL PRIMARY OBJECTS
    private void Awake()
    {
        // Must come first: the reset loop below indexes lib_weapons[21] and the save load looks
        // weapons up by name in it.
        lib_weapons = Resources.LoadAll<WeaponType>("Weapons");

        // GameObject.Find only returns active objects, so an active object named "Spawn AI" must
        // be in the scene.
        spawnAI = GameObject.Find("Spawn AI").GetComponent<script_spawnAI>();

        // Resets all four slots whatever the player count, so arrays read for unspawned slots hold
        // defaults rather than stale values.
        for (int p = 0; p < 4; p++)
        {
            //Reset Player Inventory.
            player_health[p] = default_player_health;
            player_speed[p] = default_player_speed;
            player_jumpSpeed[p] = default_jumpSpeed;
            player_jumpTime[p] = default_jumpTime;
            player_knockback[p] = 0;
            player_knockbackDirection[p] = Vector3.zero;
            player_cash[p] = default_playerCash;
            player_timeBetweenShots[p] = 0;
            player_touchingWeapon[p] = false;
            store_catagorySelected[p] = 0;
            for (int w = 0; w < 4; w++)
            {
                player_weaponInventory[p, w] = default_weapon;
                // Each clip starts full for the weapon in that slot at this point.
                player_ammoInClip[p, w] = player_weaponInventory[p, w].clipSize;
                if (w < 3) { player_ammo[p, w] = 0; }
            }
            player_weaponInventory[p, 0] = lib_weapons[21];
        }

        //Check if we're bringing over saved information.
        if (playerAssignment.gameLoaded && File.Exists(Application.dataPath + "/lastGame_gameInfo"))
        {
            string fileLoad = File.ReadAllText(Application.dataPath + "/lastGame_gameInfo");
            SaveInfo lastGameInfo = JsonUtility.FromJson<SaveInfo>(fileLoad);

            // These replace the arrays outright with the deserialized ones, so their lengths come
            // from the file.
            player_health = lastGameInfo.player_health;
            player_cash = lastGameInfo.player_cash;
            // Each saved name is matched to the weapon asset of the same name; a name with no
            // match gives null.
            player_weaponSelected = Array.ConvertAll(lastGameInfo.player_weaponSelected, weaponName => Array.Find(lib_weapons, weapon => weapon.name == weaponName));
            player_weaponInventorySelected = lastGameInfo.player_weaponInventorySelected;

            string[] flatWeaponInventory = lastGameInfo.player_weaponInventory;
            int[] flatAmmoInClip = lastGameInfo.player_ammoInClip;
            int[] flatAmmo = lastGameInfo.player_ammo;

            for (int p = 0; p < 4; p++)
            {
                for (int w = 0; w < 4; w++)
                {
                    // Flattened index w + 4p, for example player 2 slot 1 is entry 9; it must
                    // match the formula used in sceneManage_exitAndSave.
                    int id = w + (4 * p);
                    player_weaponInventory[p, w] = Array.Find(lib_weapons, weapon => weapon.name == flatWeaponInventory[id]);
                    player_ammoInClip[p, w] = flatAmmoInClip[id];
                }
                for (int w = 0; w < 3; w++)
                {
                    // Stride 3 for the three ammo columns, for example player 1 column 2 is entry
                    // 5.
                    int id = w + (3 * p);
                    player_ammo[p, w] = flatAmmo[id];
                }
            }

            for (int p = 0; p < 4; p++)
            {
                for (int s = 0; s < 2; s++)
                {
                    // Stride 2, for example player 3 slot 1 is entry 7.
                    int id = s + (p * 2);
                    player_weaponUpgrades_damage[p, s] = lastGameInfo.weaponUpgrades_damage[id];
                    player_weaponUpgrades_reloadSpeed[p, s] = lastGameInfo.weaponUpgrades_reloadSpeed[id];
                    player_weaponUpgrades_timeBetweenShots[p, s] = lastGameInfo.weaponUpgrades_timeBetweenShots[id];
                    player_weaponUpgrades_bulletSpeed[p, s] = lastGameInfo.weaponUpgrades_bulletSpeed[id];
                    player_weaponUpgrades_ricochet[p, s] = lastGameInfo.weaponUpgrades_ricochet[id];
                    player_weaponUpgrades_slotCount[p, s] = lastGameInfo.weaponUpgrades_slotCount[id];
                }
            }
            loaded_currentWave = lastGameInfo.currentWave;

            // Invoke runs this on a later frame, after the startup methods of the objects in the
            // scene have run, so the loaded wave is the last value written during scene startup.
            Invoke("LoadCurrentWave", 0.1f);
        }

        // Replaced with a new zeroed array whether or not a save was loaded.
        track_damageDealt = new float[4];

        // Has to be found before spawnPlayers, which places every player at this object's position
        // and rotation.
        playerSpawn = GameObject.Find("Player Spawn");

        spawnPlayers();
        // Runs in Awake while the store HUD objects are still active, because hud_start finds them
        // by name and then deactivates them.
        hud_start();

        GameObject bakingStuff = GameObject.Find("For Baking");
        if (bakingStuff != null)
        {
            bakingStuff.SetActive(false);
        }
    }

    void LoadCurrentWave()
    {
        spawnAI.currentWave = loaded_currentWave;
        Debug.Log("Setting Wave To " + loaded_currentWave);
    }
    private void Start()
    {
        // Each object is found before it is deactivated below, because GameObject.Find cannot
        // locate inactive objects.
        hudCanvas = GameObject.Find("HUD");
        hudGameRunning = GameObject.Find("Game Running");
        hudPauseMenu = GameObject.Find("Pause Menu");
        gameOverText = GameObject.Find("Game Over");
        hud_waveCounter = GameObject.Find("Wave Counter").GetComponent<TextMeshProUGUI>();
        hud_store_buttonDisplay = GameObject.Find("Store Button Mapping");
        hud_flawlessVictoryOverlay = GameObject.Find("Flawless Victory");
        hud_trackedStats = GameObject.Find("Tracked Stats");

        gameOverText.SetActive(false);
        hud_flawlessVictoryOverlay.SetActive(false);
        hudPauseMenu.SetActive(false);

        // Runs after Awake has filled lib_weapons, which the sort reads.
        sortWeaponsIntoCatagories();
    }

    private void Update()
    {
        Debugging();
        numberSafety();

        pauseGameUpdate();
        // Runs after pauseGameUpdate, so during game over its 0.1 time scale overrides any easing
        // back toward 1 made earlier in the same frame.
        checkIfAllPlayersDead();
        hud_updatePauseMenu();

        // One call to spawnDeadPlayers respawns every dead player, so later passes of this loop in
        // the same frame find them alive and make no further calls.
        if (intermission)
        {
            for (int p = 0; p < playerCount; p++)
            {
                if (!playerAlive[p])
                {
                    //Spawn Dead Player
                    spawnDeadPlayers();
                }
            }
        }
    }
    #region Numbers
    /// <summary>
    /// Clamps a negative clip count to 0, only for each slot's currently selected weapon, for all
    /// four slots including unspawned ones.
    /// </summary>
    void numberSafety()
    {
        for (int p = 0; p < 4; p++)
        {
            if (player_ammoInClip[p, player_weaponInventorySelected[p]] < 0)
            {
                player_ammoInClip[p, player_weaponInventorySelected[p]] = 0;
            }
        }
    }
    #endregion

    #region Camera
    /// <summary>
    /// Adds to the current shake, unlike setCameraShake, which replaces it.
    /// </summary>
    public void addCameraShake(float amount)
    {
        camera_cameraShake += amount;
    }
    /// <summary>
    /// Negative codes scale camera_maxShake: with a maximum of 9, -1 gives 9, -2 gives 4.5 and -3
    /// gives 3; any other value, including other negatives, is used as given.
    /// </summary>
    public void setCameraShake(float amount)
    {
        if (amount == -1) { amount = camera_maxShake; } // -1 = Max Shake
        if (amount == -2) { amount = camera_maxShake / 2; } // -2 = Half Shake
        if (amount == -3) { amount = camera_maxShake / 3; } // -3 = One Third Shake
        camera_cameraShake = amount;
    }
    #endregion
    #region Debugging
    //GIVE CASH HACK
    private void Debugging()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            for (int p = 0; p < playerCount; p++)
            {
                player_cash[p] += 99999;
            }
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            sceneManage_goToCharacterSelect();
        }

        //Spawn Debug Collectables
        int multiplier = 1;
        if (Input.GetKey(KeyCode.LeftShift))
        {
            multiplier = 100;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            debug_spawnObject(debugSpawnObject[0], multiplier);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            debug_spawnObject(debugSpawnObject[1], multiplier);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            debug_spawnObject(debugSpawnObject[2], multiplier);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            debug_spawnObject(debugSpawnObject[3], multiplier);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            debug_spawnObject(debugSpawnObject[4], multiplier);
        }
    }

    void debug_spawnObject(GameObject Object, int Count)
    {
        for (int o = 0; o < Count; o++)
        {
            // Every copy appears at player 0's position, so player[0] must exist.
            Vector3 spawnLocation = player[0].transform.position;
            Instantiate(Object, spawnLocation, Quaternion.Euler(Vector3.zero));
        }
    }
    #endregion

    #region STORE/HUD
    /// <summary>
    /// storeID 0 opens the weapon store panel; any other value opens the weapon upgrade panel.
    /// </summary>
    public void hud_store_open(int id, int storeID)
    {
        Debug.Log("Opening store from globals.");
        if (storeID == 0) { store_object[id].SetActive(true); }
        else { weaponUpgradeUI_object[id].SetActive(true); }
        store_open[id] = true;
    }
    /// <summary>
    /// Closes both panels whichever one is open and clears the store input progress.
    /// </summary>
    public void hud_store_close(int id)
    {
        Debug.Log("Closing store from globals.");
        store_object[id].SetActive(false);
        weaponUpgradeUI_object[id].SetActive(false);
        store_open[id] = false;
        store_inputPercent[id] = 0;
    }
    /// <summary>
    /// Unlike hud_store_close, this checks for missing panels and leaves store_inputPercent
    /// unchanged.
    /// </summary>
    public void hud_store_closeAll()
    {
        for (int p = 0; p < 4; p++)
        {
            if (store_object[p] != null)
            {
                store_object[p].SetActive(false);
            }
            if (weaponUpgradeUI_object[p] != null)
            {
                weaponUpgradeUI_object[p].SetActive(false);
            }
            store_open[p] = false;
        }
    }
    /// <summary>
    /// After recieveWeapon returns, the upgrade counts of whichever slot is then selected are
    /// cleared, so the purchase starts that slot with no upgrades.
    /// </summary>
    public void store_buyPlayerWeapon(int playerID, WeaponType weaponID)
    {
        player_cash[playerID] -= weaponID.price;
        player[playerID].GetComponent<script_playerController>().recieveWeapon(weaponID);
        player[playerID].GetComponent<script_playerController>().audioSource_purchaseWeapon.Play();

        resetPlayerWeaponUpgrades(playerID, player_weaponInventorySelected[playerID]);
    }

    public void store_buyWeaponUpgrade(int playerID, int upgradeID)
    {
        int slot = player_weaponInventorySelected[playerID];
        // Example: with 2 upgrades already on the slot the cost is 100 + 250 × 2 = 600.
        float cost = weaponUpgrades_startingCost + weaponUpgrades_costIncrease * player_weaponUpgrades_slotCount[playerID, slot];
        // Refuses, with no change, when the slot already has weaponUpgrades_maxPoints upgrades or
        // the player cannot pay the full cost.
        if (player_weaponUpgrades_slotCount[playerID, slot] >= weaponUpgrades_maxPoints || player_cash[playerID] < cost)
        {
            return;
        }

        player_cash[playerID] -= cost;
        // The slot total rises with every purchase whichever kind is bought, so all five kinds
        // share one cap and one price curve.
        player_weaponUpgrades_slotCount[playerID, slot] += 1;
        if (upgradeID == 0) { player_weaponUpgrades_damage[playerID, slot] += 1; }
        if (upgradeID == 1) { player_weaponUpgrades_reloadSpeed[playerID, slot] += 1; }
        if (upgradeID == 2) { player_weaponUpgrades_timeBetweenShots[playerID, slot] += 1; }
        if (upgradeID == 3) { player_weaponUpgrades_bulletSpeed[playerID, slot] += 1; }
        if (upgradeID == 4) { player_weaponUpgrades_ricochet[playerID, slot] += 1; }
    }

    void resetPlayerWeaponUpgrades(int playerID, int slot)
    {
        player_weaponUpgrades_damage[playerID, slot] = 0;
        player_weaponUpgrades_reloadSpeed[playerID, slot] = 0;
        player_weaponUpgrades_timeBetweenShots[playerID, slot] = 0;
        player_weaponUpgrades_bulletSpeed[playerID, slot] = 0;
        player_weaponUpgrades_ricochet[playerID, slot] = 0;
        player_weaponUpgrades_slotCount[playerID, slot] = 0;
    }
    /// <summary>
    /// Pays back the price divided by storeWeaponCashBackMultiplier and gives the player
    /// lib_weapons[0] in place of the sold weapon.
    /// </summary>
    public void store_sellPlayerWeapon(int playerID, WeaponType weaponID)
    {
        player_cash[playerID] += (weaponID.price / storeWeaponCashBackMultiplier);
        player[playerID].GetComponent<script_playerController>().recieveWeapon(lib_weapons[0]);
        player[playerID].GetComponent<script_playerController>().audioSource_sellWeapon.Play();
    }
    /// <summary>
    /// Builds the store's category table: every cell first gets lib_weapons[0], then each weapon
    /// from index 1 on goes into the row given by its catagory, at that row's next free position.
    /// Example: weapons with categories 2, 0, 2 give row 2 positions 0 and 1, row 0 position 0, and
    /// lengths 1, 0, 2, 0. A category must be 0–3 and hold at most 100 weapons.
    /// </summary>
    void sortWeaponsIntoCatagories()
    {
        for (int x = 0; x < store_weaponList.GetLength(0); x++)
        {
            for (int y = 0; y < store_weaponList.GetLength(1); y++)
            {
                store_weaponList[x, y] = lib_weapons[0];
            }
        }

        int[] currentInputs = new int[4];

        //Sort All Weapons into the array
        for (int w = 1; w < lib_weapons.Length; w++)
        {
            int catagoryID = lib_weapons[w].catagory;
            store_weaponList[catagoryID, currentInputs[catagoryID]] = lib_weapons[w];
            currentInputs[catagoryID]++;
        }

        //Set Categories Count
        for (int c = 0; c < 4; c++)
        {
            store_catagoryLength[c] = currentInputs[c];
        }
    }

    //HUD
    public void activateSlowMotion()
    {
        // Invoke uses scaled time, so at a scale of 0.05 the 0.2-second delay below lasts about 4
        // real seconds.
        Time.timeScale = 0.05f;
        manualSlowMotion = true;
        Invoke("deactivateSlowMotion", 0.2f);
    }
    void deactivateSlowMotion()
    {
        Time.timeScale = 1;
        manualSlowMotion = false;
    }
    public void hud_displayWaveCount(int count)
    {
        hud_waveCounter.text = "Wave: " + count;
    }
    public void hud_displayIntermissionTime(int timeLeft)
    {
        // Shows the wave after spawnAI's current one, for example "Up Next: 5" when currentWave is
        // 4.
        hud_waveCounter.text = string.Format("Intermission: {0}\nUp Next: {1}", timeLeft, spawnAI.currentWave + 1);
    }
    public void hud_removeWaveCount()
    {
        // Clears the separate waveCounter Text, not the TextMeshPro counter that the two methods
        // above write.
        waveCounter.text = "";
    }
    public void hud_displayIntermissionCounter(int time)
    {
        intermissionCounter.text = string.Format("Intermission: {0}", time);
    }
    public void hud_removeIntermissionCounter()
    {
        intermissionCounter.text = "";
    }

    /// <summary>
    /// Finds the numbered objects "Store HUD 1" to "Store HUD 4" and their matching controls and
    /// upgrade panels, tells each store display its player slot, then hides them all.
    /// </summary>
    void hud_start()
    {
        store_openControls = new GameObject[4];
        for (int p = 0; p < 4; p++)
        {
            store_object[p] = GameObject.Find("Store HUD " + Convert.ToInt16(p + 1));
            store_object[p].GetComponent<script_storeDisplay>().playerID = p;
            store_openControls[p] = GameObject.Find("Store Controls Player " + Convert.ToInt16(p + 1));
            weaponUpgradeUI_object[p] = GameObject.Find("Weapon Upgrade HUD " + Convert.ToInt16(p + 1));
            store_object[p].SetActive(false);
            store_openControls[p].SetActive(false);
            weaponUpgradeUI_object[p].SetActive(false);
        }
    }
    public void hud_displayTrackedStats(string information)
    {
        hud_trackedStats.GetComponent<TextMeshProUGUI>().text = information;
    }
    public void hud_resetTrackedStats()
    {
        hud_trackedStats.GetComponent<TextMeshProUGUI>().text = "";
    }
    void hud_updatePauseMenu()
    {
        // Applied every frame, so the running HUD and pause menu always match world_gamePaused.
        if (world_gamePaused) { hudGameRunning.SetActive(false); hudPauseMenu.SetActive(true); }
        else { hudGameRunning.SetActive(true); hudPauseMenu.SetActive(false); }
    }

    public void flawlessVictory()
    {
        // At a scale of 0.08 the 0.3-second Invoke takes about 3.75 real seconds before the
        // overlay closes.
        Time.timeScale = 0.08f;
        manualSlowMotion = true;
        Invoke("closeFlawlessVictory", 0.3f);
        hud_flawlessVictoryOverlay.SetActive(true);
    }
    void closeFlawlessVictory()
    {
        Time.timeScale = 1;
        manualSlowMotion = false;
        hud_flawlessVictoryOverlay.SetActive(false);
    }
    #endregion

    #region Player Spawns
    public void resetPlayerReady()
    {
        // Only the first playerCount entries exist, since spawnPlayers sizes player_readyForWave
        // to that count.
        for (int p = 0; p < playerCount; p++)
        {
            player_readyForWave[p] = false;
        }
    }

    /// <summary>
    /// Takes the count from playerAssignment, resizes player, controllerAssigned and
    /// player_readyForWave to it, and spawns every player at the same spawn point with its
    /// controller, input mode and slot ID.
    /// </summary>
    void spawnPlayers()
    {
        int playersToSpawn = playerAssignment.playerCount;
        playerCount = playersToSpawn;

        player = new GameObject[playersToSpawn];
        controllerAssigned = new int[playersToSpawn];
        player_readyForWave = new bool[playersToSpawn];

        for (int p = 0; p < playersToSpawn; p++)
        {
            controllerAssigned[p] = playerAssignment.playerControllerID[p];
            playerAlive[p] = true;

            GameObject tempPlayer = Instantiate(playerObject, playerSpawn.transform.position, playerSpawn.transform.rotation);
            player[p] = tempPlayer;
            tempPlayer.GetComponent<script_playerController>().usingController = playerAssignment.playerUsingController[p];
            tempPlayer.GetComponent<script_playerController>().controllerID = controllerAssigned[p];
            tempPlayer.GetComponent<script_playerController>().playerID = p;

            player_hero[p] = playerAssignment.playerHero[p];
        }
    }

    /// <summary>
    /// Respawns each dead slot at the spawn point with default health; the other per-player values
    /// such as cash and inventory keep what they held.
    /// </summary>
    public void spawnDeadPlayers()
    {
        int playersToSpawn = playerAssignment.playerCount;

        for (int p = 0; p < playersToSpawn; p++)
        {
            if (!playerAlive[p])
            {
                playerAlive[p] = true;
                player_health[p] = default_player_health;

                GameObject tempPlayer = Instantiate(playerObject, playerSpawn.transform.position, playerSpawn.transform.rotation);
                player[p] = tempPlayer;
                tempPlayer.GetComponent<script_playerController>().usingController = playerAssignment.playerUsingController[p];
                tempPlayer.GetComponent<script_playerController>().controllerID = controllerAssigned[p];
                tempPlayer.GetComponent<script_playerController>().playerID = p;
            }
        }
    }

    private void checkIfAllPlayersDead()
    {
        // With playerCount 0 the counts match at once, so the game-over branch runs on the first
        // frame outside intermission.
        int deadCount = 0;
        for (int p = 0; p < playerCount; p++)
        {
            if (!playerAlive[p]) { deadCount++; }
        }

        // Game over only happens outside intermission; during intermission dead players are
        // respawned from Update instead.
        if (deadCount == playerCount && !intermission)
        {
            if (!audio_gameOverPlayed)
            {
                audio_gameOver.Play();
                audio_gameOverPlayed = true;
            }

            // At this scale the 0.3-second Invoke below takes about 3 real seconds, and
            // sceneManage_goToCharacterSelect sets the scale back to 1.
            Time.timeScale = 0.1f;
            gameOverText.SetActive(true);
            if (!tryingToLoadCharacterSelect) { Invoke("sceneManage_goToCharacterSelect", 0.3f); }
            tryingToLoadCharacterSelect = true;
        }
    }

    #endregion

    #region Audio
    public void soundControl_playExplosion_mid()
    {
        soundController_explosion.playExplosionMid();
    }
    public void soundControl_playExplosion_tiny()
    {
        soundController_explosion.playExplosionTiny();
    }
    #endregion

    #region Pause
    /// <summary>
    /// Only requests the toggle; pauseGameUpdate carries it out on the next Update.
    /// </summary>
    public void pauseGameSwitch()
    {
        world_gamePausedT = true;
    }

    void pauseGameUpdate()
    {
        if (world_gamePausedT)
        {
            world_gamePaused = !world_gamePaused;
            world_gamePausedT = false;
            // When unpausing, the scale is lifted from 0 to the minimum speed first, because the
            // raise below multiplies by Time.deltaTime, which is 0 while the time scale is 0.
            if (!world_gamePaused) { Time.timeScale = world_gamePauseMinGameSpeed; }
        }

        float currentTimeScale = Time.timeScale;

        // Pausing lowers the scale by transition speed × scaled delta time each frame, for example
        // 2 × 0.016 = 0.032 at full speed, then drops it straight to 0 once it falls below
        // world_gamePauseMinGameSpeed.
        if (world_gamePaused && currentTimeScale > 0)
        {
            Time.timeScale -= (world_gamePauseTransitionSpeed * Time.deltaTime);
            if (Time.timeScale < world_gamePauseMinGameSpeed) { Time.timeScale = 0; }
        }
        else if (!world_gamePaused && currentTimeScale < 1 && !manualSlowMotion)
        {
            Time.timeScale += (world_gamePauseTransitionSpeed * Time.deltaTime);
            if (Time.timeScale > 1) { Time.timeScale = 1; }
        }
    }
    #endregion

    #region Bomb
    /// <summary>
    /// Clears every spawned player's flag before setting the new holder's, so at most one player is
    /// marked as holding the bomb.
    /// </summary>
    public void playerPickedUpBomb(int playerID)
    {
        bombHeld = true;
        playerHoldingBomb = player[playerID];
        for (int p = 0; p < playerCount; p++)
        {
            player_holdingBomb[p] = false;
        }
        player_holdingBomb[playerID] = true;
    }
    public void playerDroppedBomb()
    {
        bombHeld = false;
        for (int p = 0; p < playerCount; p++)
        {
            player_holdingBomb[p] = false;
        }
    }
    #endregion

    /// <summary>
    /// Each spawned player gets the full amount, but the tracked total counts it once: 50 to three
    /// players adds 150 cash in all and 50 to the total.
    /// </summary>
    public void giveMoneyToAll(float Amount)
    {
        for (int i = 0; i < playerCount; i++)
        {
            player_cash[i] += Amount;
        }
        track_totalMoneyEarned += Amount;
    }

    public void giveMoneyToPlayer(float Amount, int playerID)
    {
        player_cash[playerID] += Amount;
    }

    #region Scene Management
    public void sceneManage_goToCharacterSelect()
    {
        // The time scale is global and carries into the next scene, so it is reset to 1 before
        // loading scene 0.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
    public void sceneManage_exitAndSave()
    {
        Time.timeScale = 1;

        //SAVE THE WAVE
        string[] flatWeaponInventory = new string[16];
        int[] flatAmmoInClip = new int[16];
        int[] flatAmmo = new int[12];
        for (int p = 0; p < 4; p++)
        {
            for (int w = 0; w < 4; w++)
            {
                int id = w + (4 * p);
                flatWeaponInventory[id] = player_weaponInventory[p, w].name;
                flatAmmoInClip[id] = player_ammoInClip[p, w];
            }
            for (int w = 0; w < 3; w++)
            {
                int id = w + (3 * p);
                flatAmmo[id] = player_ammo[p, w];
            }
        }

        int[] flatUpgradeDamage = new int[8];
        int[] flatUpgradeReloadSpeed = new int[8];
        int[] flatUpgradeTimeBetweenShoots = new int[8];
        int[] flatUpgradeBulletSpeed = new int[8];
        int[] flatUpgradeRicochet = new int[8];
        int[] flatUpgradeSlots = new int[8];
        for (int p = 0; p < 4; p++)
        {
            for (int s = 0; s < 2; s++)
            {
                int id = s + (p * 2);
                flatUpgradeDamage[id] = player_weaponUpgrades_damage[p, s];
                flatUpgradeReloadSpeed[id] = player_weaponUpgrades_reloadSpeed[p, s];
                flatUpgradeTimeBetweenShoots[id] = player_weaponUpgrades_timeBetweenShots[p, s];
                flatUpgradeBulletSpeed[id] = player_weaponUpgrades_bulletSpeed[p, s];
                flatUpgradeRicochet[id] = player_weaponUpgrades_ricochet[p, s];
                flatUpgradeSlots[id] = player_weaponUpgrades_slotCount[p, s];
            }
        }


        SaveInfo lastGameInfo = new SaveInfo();
        // These arrays are assigned, not copied; their values are read when ToJson runs below.
        lastGameInfo.player_health = player_health;
        lastGameInfo.player_cash = player_cash;
        lastGameInfo.player_weaponInventory = flatWeaponInventory;
        lastGameInfo.player_ammoInClip = flatAmmoInClip;
        lastGameInfo.player_ammo = flatAmmo;
        // Empty selected-weapon entries are saved as null instead of throwing on .name.
        lastGameInfo.player_weaponSelected = Array.ConvertAll(player_weaponSelected, weapon => weapon == null ? null : weapon.name);
        lastGameInfo.player_weaponInventorySelected = player_weaponInventorySelected;
        lastGameInfo.weaponUpgrades_damage = flatUpgradeDamage;
        lastGameInfo.weaponUpgrades_reloadSpeed = flatUpgradeReloadSpeed;
        lastGameInfo.weaponUpgrades_timeBetweenShots = flatUpgradeTimeBetweenShoots;
        lastGameInfo.weaponUpgrades_bulletSpeed = flatUpgradeBulletSpeed;
        lastGameInfo.weaponUpgrades_ricochet = flatUpgradeRicochet;
        lastGameInfo.weaponUpgrades_slotCount = flatUpgradeSlots;

        lastGameInfo.currentWave = spawnAI.currentWave;
        // A save made while spawnAI.state is "WaveRun" stores one less than the current wave.
        if (spawnAI.state == "WaveRun") { lastGameInfo.currentWave -= 1; }

        string json = JsonUtility.ToJson(lastGameInfo);

        // Overwrites the file at the same path that Awake reads when a saved game is loaded.
        File.WriteAllText(Application.dataPath + "/lastGame_gameInfo", json);

        SceneManager.LoadScene(0);
    }
    #endregion
}
