/*
 * Per-player store panel: every frame it reads that player's selected category and slot from the
 * shared Globals object and redraws the chosen weapon's name, price, description, sprite and a
 * stat block, plus the player's headshot and cash. A purchase bar shows the magnitude of the
 * player's input percent, coloured for buying when positive and for selling when negative.
 * playerID, hidden from the inspector and 0 unless set, selects which entry of every per-player
 * array is read.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class script_storeDisplay : MonoBehaviour
{
    //Components
    Globals global;

    //Var
    [HideInInspector]
    public int playerID;

    //Display
    public Image catagory;
    public TextMeshProUGUI weaponName;
    public TextMeshProUGUI weaponPrice;
    public Image sprite;
    public TextMeshProUGUI weaponDescription;
    public GameObject readyToLeave;
    public TextMeshProUGUI stats;

    //Purchase Bar
    public Slider purchaseBar;
    public TextMeshProUGUI purchaseBar_text;
    public Image purchaseBarFill;
    public Color purchaseBar_colorPurchase;
    public Color purchaseBar_colorSell;

    //Cash
    public Image playerHeadshot;
    public TextMeshProUGUI playerCash;

    [Header("Resources")]
    [SerializeField] Sprite[] catagorySprites;

    private void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
    }

    private void Start()
    {
        readyToLeave.SetActive(false);
    }

    private void Update()
    {
        updateStore();
    }

    public void updateStore()
    {
        //Playerdata
        playerHeadshot.sprite = global.player_hero[playerID].headshot;
        // C2 formats as currency with two decimals in the current culture, so 12.5 shows as $12.50
        // under en-US.
        playerCash.text = global.player_cash[playerID].ToString("C2");

        //Weapon
        string weaponName_string = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]].name;
        string weaponPrice_string = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]].price.ToString("C2");
        string weaponDescription_string = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]].storeDescription;
        string weaponCatagory1_string = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]].primaryCatagory.ToString();
        string weaponCatagory2_string = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]].secondaryCatagory.ToString();

        string weaponStats_string = "-Stats-\n"; //Damage, Reload Time, Clip, Bullet Toughness, Bullet Cost, Ricochet Times before destroy

        // The weapon list is two-dimensional: the selected category is the first index and the
        // selected slot the second.
        WeaponType stats = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]];
        weaponCatagory1_string = convertCatagoryEnumToString(weaponCatagory1_string);
        weaponCatagory2_string = convertCatagoryEnumToString(weaponCatagory2_string);
        // Only the exact text none is blanked; any other secondary category becomes the last line
        // of the stats text.
        if (weaponCatagory2_string == "none") weaponCatagory2_string = "";

        weaponStats_string += $"<color=white>Damage: </color>{stats.damage}\n";
        weaponStats_string += $"<color=white>Reload Speed: </color>{stats.reloadTime}\n";
        weaponStats_string += $"<color=white>Clip: </color>{stats.clipSize}\n";
        weaponStats_string += $"<color=white>Bullet Toughness: </color>{stats.enemyHitCount}\n";
        weaponStats_string += $"<color=white>Bullet Cost: </color>{stats.bulletsPerShot}\n";
        weaponStats_string += $"<color=white>ricochet: </color>{stats.ricochetTimesBeforeDestroy}\n";
        weaponStats_string += $"{weaponCatagory2_string}";

        //Display
        catagory.sprite = catagorySprites[global.store_catagorySelected[playerID]];
        weaponName.text = weaponName_string;
        weaponPrice.text = weaponPrice_string;
        weaponDescription.text = weaponDescription_string;
        sprite.sprite = global.store_weaponList[global.store_catagorySelected[playerID], global.store_slotSelected[playerID]].storeSprite;
        this.stats.text = weaponStats_string;

        //Purchase bar
        purchaseBar_text.text = "";
        // Input percent is signed: its sign picks the fill colour and its absolute value sets how
        // full the bar is.
        purchaseBar.value = Mathf.Abs(global.store_inputPercent[playerID]);
        if (global.store_inputPercent[playerID] > 0) purchaseBarFill.color = purchaseBar_colorPurchase;
        // At exactly zero neither branch runs and the fill keeps its previous colour.
        if (global.store_inputPercent[playerID] < 0) purchaseBarFill.color = purchaseBar_colorSell;
    }

    /// <summary>
    /// Inserts a space before each capital after the first; HeavyRapidFire gets a space at index 5,
    /// then at index 11 once the text has shifted, giving Heavy Rapid Fire.
    /// </summary>
    public string convertCatagoryEnumToString(string originalString)
    {
        //Checks the string to see if there are more that one words in the category
        // for example - Sniper, Fire - the enum reads as SniperFire - but it looks better if it is Sniper Fire.
        string newString = originalString;

        // Starting at 1 keeps a leading capital from gaining a space before it.
        for (int i = 1; i < newString.Length; i++)
        {
            if (char.IsUpper(newString[i]))
            {
                newString = newString.Insert(i, " ");
                i += 1; //insert changes the string, and adds characters - so we have to count both characters as i++
            }
        }

        return (newString);

    }
}
