using System;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using HeroSpace;

/// <summary>
/// Wave state machine driven by the method name held in state: IntermissionRun, then
/// IntermissionEnd, WaveRun, WaveEnd and back. A misspelt state name is not caught at compile time.
/// </summary>
public class script_spawnAI : MonoBehaviour
{
    //Components
    private Globals global;
    private script_musicControl musicControl;
    /// <summary>
    /// Counts down only during WaveRun, so the first train comes 90 s into wave time.
    /// </summary>
    private float trainTimeBeforeNextSpawn = 90;
    [SerializeField] GameObject cashObject;

    [Header("Temp")]
    public int currentWave = 10; //Keeps track of which wave the players are on. Starts at 0 - Go to intermission at start of game.

    //States
    [HideInInspector] public string state = "IntermissionRun";
    private string lastState = "";
    /// <summary>
    /// Gives every wave at least one second before it can end.
    /// </summary>
    private float waveEndDelaySafety = 1;

    [Header("Wave Increases")]
    public float enemyHealthBoostPerWave;

    [Header("Spawn Boundaries")]
    public float leftBound;
    public float rightBound;
    public float topBound;
    public float bottomBound;
    public Transform[] spawnPositions;

    [Header("Enemy Info")]
    public GameObject[] enemyTypes;
    /// <summary>
    /// Parallel to enemyTypes. Entries must be ordered by introduction wave, because slots pick
    /// only from the first N types already introduced.
    /// </summary>
    public int[] enemyIntroductionWave;

    //Enemy replacements
    public GameObject[] replacementEnemyTypes;
    /// <summary>
    /// replacementReplacesSlot and replacementFirstWave are parallel to replacementEnemyTypes and
    /// must be at least as long.
    /// </summary>
    public int[] replacementReplacesSlot;
    public int[] replacementFirstWave;

    private GameObject[] enemyTypesPrivate;

    [Header("Ramrod")]
    public GameObject ramrodObject;
    public int ramrodFirstWave;
    float ramrodTimeBeforeSpawningMax;
    float ramrodTimeBeforeSpawn;

    [Header("Miniboss")]
    public GameObject minibossObject;
    public int minibossFirstWave;
    int minibossToSpawnThisWave;
    public float minibossWaveIncrease;
    bool minibossThisWave;
    float minibossTimeBeforeSpawn;
    bool minibossSpawned;

    [Header("Train Spawner")]
    [SerializeField] bool trainDisabled;
    public GameObject trainSpawner;

    [Header("Weight")]
    public float firstWaveWeight;
    public float waveWeightIncrease;
    [Tooltip("What should the wave weight be multiplied by for each player added?")]
    public float playerWeightMultiplier;
    [Tooltip("Slot 0 megawave multiplier per wave.")]
    public float genericEnemySpawnIncrease;

    [Header("Wave Time Limit")]
    [Tooltip("How long does the spawner have to spawn all enemies per wave?")]
    public float firstWaveTimeLimit; //180
    [Tooltip("Each wave gets longer than the one before. How many seconds should be added to the wave limit each wave?")]
    public float waveTimeLimitIncrease;

    [Header("Chunks")]
    public int minChunkCountPerWave;
    public int maxChunkCountPerWave;

    [Header("Wave Rewards")]
    public float firstWaveReward;
    public float waveRewardIncrease;

    [Header("Intermission")]
    public float firstIntermissionTime;
    public float intermissionTimeMax; //Max - Every start of a wave, this resets to the max.
    float intermissionTime; //Current

    private void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
        musicControl = GameObject.FindGameObjectWithTag("Music Controller").GetComponent<script_musicControl>();
        // Only the first intermission uses firstIntermissionTime; WaveEnd sets later ones to
        // intermissionTimeMax.
        intermissionTime = firstIntermissionTime;
        // Replacements edit this copy only, so enemyTypes keeps the originals, which the
        // replacement log reads.
        enemyTypesPrivate = (GameObject[])enemyTypes.Clone();
    }
    private void Start()
    {
        global.intermission = true;

        Invoke("resetTrackedInformation", 0.1f);
        // Overrides the inspector value. IntermissionEnd raises it to 1, so wave 1 is the first
        // one played.
        currentWave = 0;
    }
    private void Update()
    {
        //Updating state
        if (state != lastState) { lastState = state; }

        // Runs the current state method by name each frame.
        Invoke(state, 0);
    }

    //=========== Intermission State ===========
    private void IntermissionRun()
    {
        // Debug spawn uses the unreplaced enemyTypes entry and the current wave's health bonus.
        if (Input.GetKeyDown(KeyCode.G))
        {
            spawnEnemy(enemyTypes[0]);
        }

        //Music

        int storeCount = 0;
        // Assumes global.store_open has at least four entries.
        for (int i = 0; i < 4; i++)
        {
            if (global.store_open[i] == true)
            {
                storeCount += 1;
            }
        }

        // Store music plays while any store is open during intermission. It stops once all stores
        // close or the intermission ends, unless a stop is already under way.
        if (global.intermission == true && musicControl.storeMusicPlaying == false && storeCount > 0)
        {
            musicControl.PlayStoreMusic();
        }

        if (storeCount == 0 && musicControl.storeMusicPlaying == true && musicControl.storeMusic_stopTrigger == false) 
        {
            musicControl.StopStoreMusic();
        }

        if (global.intermission == false && musicControl.storeMusicPlaying == true && musicControl.storeMusic_stopTrigger == false)
        {
            musicControl.StopStoreMusic();
        }

        //Count down until wave start
        intermissionTime -= Time.deltaTime;
        // Convert.ToInt32 rounds to nearest with halves to even, so 2.6 s shows as 3 and 2.5 s as
        // 2.
        global.hud_displayIntermissionTime(Convert.ToInt32(intermissionTime));

        // Once every player is ready, the countdown ends and the state switches on this same
        // frame.
        if (areAllPlayersReady()) { intermissionTime = 0; }

        intermissionDebug();

        if (intermissionTime <= 0)
        {
            state = "IntermissionEnd";
        }
    }
    private void IntermissionEnd()
    {
        musicControl.PlayRoundMusic();

        // Order matters here. The damage baseline is taken before the wave, and currentWave must
        // rise before createSlots and minibossSetWaveInfo read it.
        resetTrackedInformation();

        //Set next wave
        currentWave += 1;
        createSlots();
        minibossSetWaveInfo();
        global.hud_displayWaveCount(currentWave);

        //Clear off store
        global.intermission = false;
        global.hud_store_closeAll();

        //Go to the wave
        state = "WaveRun";
        global.resetPlayerReady();
        waveEndDelaySafety = 1;
        // Starts true every wave. If it is still true when rewards run, cash drops are doubled.
        global.flawlessRound = true;
    }

    //=========== Wave State ===========
    private void WaveRun()
    {
        trainCountdown();
        if (minibossThisWave)
        {
            minibossCountdown();
        }
        // Counted before this frame's spawns, so enemies spawned below are not included.
        int currentEnemyCount = GameObject.FindGameObjectsWithTag("Enemy").Length; //Alive enemies

        //Spawning Logic
        if (currentWave >= ramrodFirstWave) { ramrodSpawning(); }

        string spawningGeneration = "";

        // WaveRun is only reached through IntermissionEnd, which allocates the slot arrays, so
        // they are never null here.
        for (int i = 0; i < slot_spawningComplete.Length; i++)
        {
            string boolString = "true";
            if (slot_spawningComplete[i] == false) boolString = "false";
            spawningGeneration += string.Format("Slot[{0}] = {1}]\n", i, boolString);
        }

        global.debugText = spawningGeneration;


        //For each layer of enemy spawning
        for (int i = 0; i < currentWave; i++)
        {
            //decrease the time until next chunk is spawned (the time since last chunk was spawned)
            slot_timeBeforeNextChunk[i] -= Time.deltaTime;
            // A finished slot's timer keeps dropping; only the complete flag stops further chunks.
            if (slot_timeBeforeNextChunk[i] <= 0 && slot_spawningComplete[i] == false)
            {
                slot_timeBeforeNextChunk[i] = slot_timeBetweenChunks[i];
                slot_numberOfChunks[i] -= 1;

                for (int j = 0; j < slot_chunkSize[i]; j++)
                {
                    spawnEnemy(slot_enemyObject[i]);
                }

                if (slot_numberOfChunks[i] <= 0)
                {
                    slot_spawningComplete[i] = true;
                }
            }

            // With nothing alive, every slot's next chunk is pulled forward to the next frame
            // instead of waiting out its interval.
            if (currentEnemyCount <= 0) slot_timeBeforeNextChunk[i] = 0;
        }

        //Checking exit conditions
        int spawningComplete = 0; //We loop through the exit conditions - if this is the same variable as the wave, then the wave is over and we can go to the next state.
        for (int i = 0; i < currentWave; i++)
        {
            if (slot_spawningComplete[i] == true) spawningComplete += 1;
        }

        if (waveEndDelaySafety > 0)
        {
            waveEndDelaySafety -= Time.deltaTime;
        }
        else
        {
            waveEndDelaySafety = 0;
        }

        // Ends only when every slot has finished, no object tagged "Enemy" remains, and the safety
        // second has passed.
        if (spawningComplete == currentWave && GameObject.FindGameObjectsWithTag("Enemy").Length <= 0 && waveEndDelaySafety <= 0)
        {
            Debug.Log("Ending Wave From WaveRun");
            state = "WaveEnd"; //Exit state once the safety time has passed
        }


    }
    private void WaveEnd()
    {
        //Logic
        musicControl.PlayRoundEndMusic();

        destroyRamrods();
        calculateTrackedInformation();
        // Runs 0.2 s later, after spawnDeadPlayers below, and still sees the finished wave's
        // currentWave.
        Invoke("givePlayersWaveRewards", 0.2f);

        //State
        intermissionTime = intermissionTimeMax; //Start the count for the next wave down again until the wave starts.
        global.intermission = true;
        global.spawnDeadPlayers();

        // Called before currentWave rises, so it checks the wave just finished.
        checkIfBombDrop();

        state = "IntermissionRun";
    }

    //=========== Helper Functions ==========
    private void intermissionDebug()
    {
    }
    /// <summary>
    /// Disabled trains are reset to 999 every frame, so they never reach zero. The T key's zero is
    /// overwritten on the next frame before the check, so it only works while trains are enabled.
    /// </summary>
    private void trainCountdown()
    {
        if(trainDisabled == true)
        {
            trainTimeBeforeNextSpawn = 999;
        }

        trainTimeBeforeNextSpawn -= Time.deltaTime;
        if (trainTimeBeforeNextSpawn <= 0)
        {
            Instantiate(trainSpawner);
            // The integer overload excludes the max, so the next train comes in 60 to 119 whole
            // seconds.
            trainTimeBeforeNextSpawn = UnityEngine.Random.Range(60,120);
        }

        //Debug
        if (Input.GetKeyDown(KeyCode.T))
        {
            trainTimeBeforeNextSpawn = 0;
        }

    }
    /// <summary>
    /// Once currentWave reaches minibossFirstWave the flag stays true; nothing in this class sets
    /// it back to false.
    /// </summary>
    private void minibossSetWaveInfo()
    {
        //Reset values
        minibossSpawned = false;
        // The miniboss arrives 1 to 15 s into the wave.
        minibossTimeBeforeSpawn = UnityEngine.Random.Range(1f, 15f);

        //Check if it is a miniboss wave
        if (currentWave >= minibossFirstWave)
        {
            minibossThisWave = true;
        }

        //Gets the bosses to spawn
        int wavesIn = currentWave - minibossFirstWave;
        // With minibossWaveIncrease 0.5, three waves past the first gives floor(1 + 1.5) = 2.
        // Earlier waves can give zero or less, but minibossCountdown is not called then.
        minibossToSpawnThisWave = Mathf.FloorToInt(1 + minibossWaveIncrease * wavesIn);
    }
    private void minibossCountdown()
    {
        if(minibossThisWave && minibossSpawned == false)
        {
            minibossTimeBeforeSpawn -= Time.deltaTime;

            if(minibossTimeBeforeSpawn <= 0)
            {
                for(int i = 0; i < minibossToSpawnThisWave; i++)
                {
                    spawnEnemy(minibossObject);
                }
                minibossSpawned = true;
            }
        }  
    }
    /// <summary>
    /// A wave listed twice in bombDropsOnWave drops two bombs. Needs an object named "Bomb Drop
    /// Location", except in the scene "map_shootingRange".
    /// </summary>
    private void checkIfBombDrop()
    {
        for (int i = 0; i < bombDropsOnWave.Length; i++)
        {
            if (currentWave == bombDropsOnWave[i])
            {
                if (SceneManager.GetActiveScene().name != "map_shootingRange")
                {
                    Vector3 bombPosition = GameObject.Find("Bomb Drop Location").transform.position;
                    Instantiate(bombObject, bombPosition, transform.rotation);
                }
            }
        }

    }

    //Tracked Information - lets the player view their end of wave stats when they are in between rounds.
    float[] track_playerDamageDealt_startingDamage = new float[4];
    float[] track_playerDamageDealt = new float[4];
    int track_playerDamageDealt_bestPlayer = 0;

    /// <summary>
    /// Per-wave damage is the current total minus the total captured at wave start. For example,
    /// totals 500 and 800 over baselines 200 and 650 give 300 and 150, so player 1 is highlighted.
    /// </summary>
    private void calculateTrackedInformation()
    {
        //Find the difference between the starting damage and the post wave damage - giving you the quantity of damage dealt during the wave.
        track_playerDamageDealt_bestPlayer = 0;
        for (int i = 0; i < global.playerCount; i++)
        {
            track_playerDamageDealt[i] = global.track_damageDealt[i] - track_playerDamageDealt_startingDamage[i];

            // The comparison is strict, so ties keep the lower player index.
            if (track_playerDamageDealt[i] > track_playerDamageDealt[track_playerDamageDealt_bestPlayer]) // is the damage dealt more than the current best
            {
                track_playerDamageDealt_bestPlayer = i;
            }
        }

        //After fulfilling out all tracked information
        global.hud_displayTrackedStats(writeTrackedInformationForHud());

    }
    /// <summary>
    /// playerCount must not exceed 4, the size of the tracking arrays.
    /// </summary>
    private void resetTrackedInformation()
    {
        //Set starting information as the current information
        for (int i = 0; i < global.playerCount; i++)
        {
            track_playerDamageDealt_startingDamage[i] = global.track_damageDealt[i];
        }

        //Reset the HUD
        global.hud_resetTrackedStats();

    }
    /// <summary>
    /// Two players give "Damage Dealt\n&lt;color=lime&gt;Player 1: 300&lt;/color&gt;    Player 2:
    /// 150". The four-space gap follows every entry but the last.
    /// </summary>
    private string writeTrackedInformationForHud()
    {
        string hudString = "";

        hudString = "Damage Dealt\n";
        for (int i = 0; i < global.playerCount; i++)
        {
            string playerColorStart = "";
            string playerColorEnd = "";
            if (track_playerDamageDealt_bestPlayer == i)
            {
                playerColorStart = "<color=lime>";
                playerColorEnd = "</color>";
            }

            playerColorStart += "Player " + (i + 1) + ": ";

            if (i < global.playerCount - 1)
            {
                playerColorEnd += "    ";
            }

            string damageString = Mathf.RoundToInt(track_playerDamageDealt[i]).ToString();

            hudString += playerColorStart + damageString + playerColorEnd;
        }


        return hudString;
    }



    //Weave 3 Generation

    private GameObject[] slot_enemyObject;
    private int[] slot_chunkSize;
    private int[] slot_numberOfChunks;
    private float[] slot_timeBetweenChunks;
    private float[] slot_timeBeforeNextChunk;
    private bool[] slot_spawningComplete;
    //Pass in a slot count - the current wave. it will give you an enemy type by looking at all enemies that can spawn for all slots
    // it will also generate a chunk size and a chunk count, alot of the same logic as before but better
    //including a recording of all slots that have completed their spawning - this allow us to wait just for the regular enemies to finish spawning, not until the end of the wave
    private void createSlots()
    {
        checkForReplacements();

        //Weight - from the current wave
        float waveWeight = firstWaveWeight + waveWeightIncrease * (currentWave - 1);

        //Weight Multiplier - people make the monsters stronger to accomidate for the extra people
        float weightMultiplier = 1;
        // With firstWaveWeight 10 and waveWeightIncrease 5, wave 3 weighs 20. Three players with
        // playerWeightMultiplier 0.5 give a multiplier of 2.
        if (global.playerCount > 1)
        {
            weightMultiplier += ((global.playerCount - 1) * playerWeightMultiplier); //First player doesn't add, any other player adds playerMultiplierWeight
        }


        // The wave weight is split evenly across slots, rounded up, then scaled: ceil(20 / 3) = 7,
        // times 2 = 14.
        float currentWaveWeight = Mathf.Ceil(waveWeight / currentWave) * weightMultiplier; //The weight of the current enemy we are choosing

        //Wave Time Limit - The time they have to spawn in enemies until the round is over.
        float waveTimeLimit = firstWaveTimeLimit + waveTimeLimitIncrease * (currentWave - 1);

        //Ramrod
        ramrodTimeBeforeSpawningMax = waveTimeLimit / (currentWave / 2f);
        // Ramrods are spread as currentWave/2 spawns over the limit: a 200 s limit at wave 4 gives
        // 100 s, and at wave 1 it gives twice the limit.
        ramrodTimeBeforeSpawn = ramrodTimeBeforeSpawningMax;

        //Slot arrays
        int slotCount = currentWave; // each wave is new level of spawning (slots). 1 slot = 1 type of enemy, and the amount of chunks of that enemies spawning.
        slot_enemyObject = new GameObject[slotCount]; //what is the enemy that is being spawned in this slot
        slot_chunkSize = new int[slotCount]; //assigns how many enemies per chunk, then the time between chunks is divided evenlty by the amount of chunks per slot
        slot_numberOfChunks = new int[slotCount]; //assigns how many chunks there are
        slot_timeBetweenChunks = new float[slotCount]; //how long between each wave of spawnings
        slot_timeBeforeNextChunk = new float[slotCount]; //how long until the chunk spawns first time, then reset to time between chunks
        slot_spawningComplete = new bool[slotCount]; //is the spawning complete

        //Go through each wave and create a slot with an enemy, a chunk size and a chunk count.
        for (int i = 0; i < slotCount; i++)
        {
            slot_spawningComplete[i] = false; //Not complete since this slot was just generated.

            //Pick enemy
            int enemyCountWithinWave = 0;

            bool firstEnemyInWave_slot = false;
            int firstEnemyIndex = 0;
            // If several types are introduced this wave, the last matching index wins.
            for (int j = 0; j < enemyTypesPrivate.Length; j++)
            {
                //Grab the private enemyTypesPrivate array - this is the enemy after enemies have been replaced!

                if (currentWave >= enemyIntroductionWave[j])
                {
                    enemyCountWithinWave += 1;
                }

                if (currentWave == enemyIntroductionWave[j])
                {
                    //Check if it is the same slot
                    firstEnemyInWave_slot = true;
                    firstEnemyIndex = j;
                }


            }
            // Picks among the first enemyCountWithinWave types, which only holds if enemyTypes is
            // sorted by introduction wave.
            slot_enemyObject[i] = enemyTypesPrivate[UnityEngine.Random.Range(0, enemyCountWithinWave)];

            //Forcing certain enemies to spawn certain slots

            float mult = 1 + (genericEnemySpawnIncrease * currentWave); //We base this megawave off of the current wave - because it is wave 1 it spawns a little bit more
            //We multiply the wave weight before we do any calculations past this around here.

            if (i == 0)
            {
                // With genericEnemySpawnIncrease 0.1 at wave 5, mult is 1.5. It scales
                // currentWaveWeight itself, so every later slot inherits the boost.
                slot_enemyObject[i] = enemyTypesPrivate[0]; //mega

                //Here we will multiply the current wave weight by the wave weight multipler - global algorithm list
                currentWaveWeight = currentWaveWeight * mult;
            }

            if(i == 1)
            {
                //If there is another enemy introduced this round - they will spawn before any mega enemies
                if(firstEnemyInWave_slot == true)
                {
                    // Wave 1 has no slot 1, so a type introduced in wave 1 never takes this path.
                    slot_enemyObject[i] = enemyTypesPrivate[firstEnemyIndex];
                }
            }

            //Since each enemy has a spawn weight that determines how many of that enemy spawns in a wave, we can get that spawnWeight for each slot
            float spawnWeightOfEnemyForSlot = slot_enemyObject[i].GetComponentInChildren<script_enemy>().enemyType.spawnWeight;

            //way to calculate chunk size
            //Get the amount of enemies
            int enemyCount = (Mathf.CeilToInt(currentWaveWeight / spawnWeightOfEnemyForSlot));

            //Set the amount of chunks
            int chunkCount = UnityEngine.Random.Range(minChunkCountPerWave, maxChunkCountPerWave + 1);

            // Slot 0 always uses three chunks. Other slots draw from min to max inclusive, the +1
            // offsetting the exclusive integer bound. minChunkCountPerWave must be at least 1
            // because chunkCount divides below.
            if (i == 0) chunkCount = 3; //This means we only do 3 pops of mega

            // The prefab or a child needs a script_enemy whose enemyType has a nonzero
            // spawnWeight. Weight 14 over spawnWeight 3 gives ceil(4.67) = 5 enemies. In 3 chunks
            // that is 2 per chunk, so 6 spawn, since rounding up can exceed the count.
            slot_numberOfChunks[i] = chunkCount;

            //Set the amount of enemies in each chunk
            slot_chunkSize[i] = Mathf.CeilToInt((float)enemyCount / chunkCount);

            // Chunks are spaced waveTimeLimit / chunkCount apart, rounded up: 200 s over 3 chunks
            // gives 67 s. Slot 0 fires on the first WaveRun frame; other slots wait one interval
            // first.
            if (slot_chunkSize[i] < 1) slot_chunkSize[i] = 1;

            //Set time between chunks
            slot_timeBetweenChunks[i] = Mathf.CeilToInt(waveTimeLimit / chunkCount);

            //Set time until first chunk
            slot_timeBeforeNextChunk[i] = slot_timeBetweenChunks[i];

            //Forcing first slot to spawn right away
            if (i == 0) slot_timeBeforeNextChunk[i] = 0;
        }
    }
    /// <summary>
    /// A replacement applies only on the wave equal to its replacementFirstWave. It then persists,
    /// because enemyTypesPrivate is kept across waves. A later entry for the same index overwrites
    /// an earlier one.
    /// </summary>
    private void checkForReplacements()
    {
        for (int i = 0; i < replacementEnemyTypes.Length; i++)
        {
            //Are we at this wave yet?
            if (replacementFirstWave[i] == currentWave)
            {
                //Which index will we be replacing
                int indexToReplace = replacementReplacesSlot[i];

                enemyTypesPrivate[indexToReplace] = replacementEnemyTypes[i];

                Debug.Log("Replaced " + enemyTypes[indexToReplace].name + " with " + enemyTypesPrivate[indexToReplace].name);
            }
        }
    }


    [Header("Bomb")]
    public GameObject bombObject;
    public int[] bombDropsOnWave;

    //Wave Spawning Logic
    private void ramrodSpawning()
    {
        ramrodTimeBeforeSpawn -= Time.deltaTime;

        if(ramrodTimeBeforeSpawn <= 0f)
        {
            // Each interval adds 0 to 4 s of jitter. Ramrods spawn at the world origin rather than
            // at spawnPositions.
            ramrodTimeBeforeSpawn = ramrodTimeBeforeSpawningMax + UnityEngine.Random.Range(0f, 4f); //Sometimes it is just a little faster or slower than the average

            //Does not care about wave weight
            Instantiate(ramrodObject, Vector3.zero, transform.rotation);

            //Roughly 10% chance of a longer wait before the next ramrod
            if(UnityEngine.Random.Range(0,100) <= 10)
            {
                // Range(0, 100) gives 0 to 99, and <= 10 matches 11 of those values, an 11%
                // chance.
                ramrodTimeBeforeSpawn += UnityEngine.Random.Range(8f, 10f);
            }
        }
    }
    private void spawnEnemy(GameObject enemyObject)
    {
        // spawnPositions must hold at least one entry.
        Vector3 point = spawnPositions[UnityEngine.Random.Range(0, spawnPositions.Length)].position;
        point.y = 0.25f;
        GameObject enemy_clone = Instantiate(enemyObject, point, transform.rotation);
        // No bonus on wave 1, then linear growth: with a boost of 10, wave 4 gives 30.
        enemy_clone.GetComponentInChildren<script_enemy>().healthBonus = (currentWave - 1) * enemyHealthBoostPerWave;

    }
    private void destroyRamrods()
    {
        GameObject[] ramrodList = GameObject.FindGameObjectsWithTag("Ramrod");

        foreach(GameObject ramrod in ramrodList)
        {
            ramrod.GetComponent<script_ramrod>().destroySelf();
        }
    }

    //End of wave
    private void givePlayersWaveRewards()
    {
        //maximum cash available per wave
        int waveCashAvailable = System.Convert.ToInt32((firstWaveReward + waveRewardIncrease * (currentWave - 1)) / 7);

        //We will give the players newly allocated cash
        if(global.flawlessRound)
        {
            waveCashAvailable *= 2;
            global.flawlessVictory();
        }

        // Each iteration drops one cashObject. firstWaveReward 70 and waveRewardIncrease 14 give
        // (70 + 28) / 7 = 14 drops at wave 3, or 28 on a flawless round. Convert.ToInt32 rounds
        // halves to even.
        for (int i = 0; i < waveCashAvailable; i++)
        {
            int randomPlayerId = UnityEngine.Random.Range(0, global.playerCount); //Get a random player

            // A pick that lands on a null player is lost, not re-rolled.
            if (global.player[randomPlayerId] != null) //If the player is alive...
            {
                Vector3 spawnLocation;
                spawnLocation = global.player[randomPlayerId].transform.position;

                Instantiate(cashObject, spawnLocation, transform.rotation);
            }
        }
    }
    /// <summary>
    /// Returns true when playerCount is 0.
    /// </summary>
    private bool areAllPlayersReady()
    {
        for (int i = 0; i < global.playerCount; i++)
        {
            if(global.player_readyForWave[i] == false)
            {
                return false;
            }
        }
        
        return true;
    }
}
