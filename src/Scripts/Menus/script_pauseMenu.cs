/*
 * Runs a pause menu from controller axes and buttons. Each frame it reads input, moves a
 * highlighted index over an array of button images, and on confirm calls the method named for that
 * slot. B always unpauses. Each time the menu object is enabled, the selection returns to the
 * first button.
 */
using UnityEngine.UI;
using UnityEngine;

public class script_pauseMenu : MonoBehaviour
{
    private Globals global;
    private int selectedSpot;
    [SerializeField]
    private Image[] buttons;
    [SerializeField]
    private Sprite buttonUnselected;
    [SerializeField]
    private Sprite buttonSelected;

    /// <summary>
    /// Method names looked up by index on confirm; a button's index must match its name's index,
    /// and there must be no more buttons than names.
    /// </summary>
    private string[] command;
    private int onPause;

    private bool somethingChanged;
    private bool up;
    private bool down;
    private bool left;
    private bool right;
    private bool interact;
    private bool b;
    /// <summary>
    /// Set once the stick passes half travel, so one push moves the selection one step; cleared
    /// only when the stick returns inside the ±0.5 dead zone.
    /// </summary>
    private bool stickLocked;

    private void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
        command = new string[2];
        command[0] = "command_unpause";
        command[1] = "command_exit";
    }

    void Update()
    {
        updateInput();
        applyInput();
        if (somethingChanged == true)
        {
            updateSprites();
        }
    }

    private void OnEnable()
    {
        selectedSpot = 0;
        updateSprites();
    }

    private void updateInput()
    {
        up = false;
        down = false;
        left = false;
        right = false;
        interact = false;
        b = false;

        if (Input.GetAxis("Menu Vertical") >= .5f && stickLocked == false)
        {
            up = true;
            stickLocked = true;
        }

        if (Input.GetAxis("Menu Vertical") <= -.5f && stickLocked == false)
        {
            down = true;
            stickLocked = true;
        }

        if (Input.GetAxis("Menu Vertical") < .5f && Input.GetAxis("Menu Vertical") > -.5f)
        {
            stickLocked = false;
        }

        if (Input.GetButtonDown("Menu A"))
        {
            interact = true;
        }

        if (Input.GetButtonDown("Menu B"))
        {
            b = true;
        }
    }

    private void applyInput()
    {
        // Pushing down lowers the index and pushing up raises it; each is clamped to the button
        // range.
        if (down == true && selectedSpot > 0)
        {
            selectedSpot -= 1;
            somethingChanged = true;
        }

        if (up == true && selectedSpot < buttons.Length - 1)
        {
            selectedSpot += 1;
            somethingChanged = true;
        }

        if (interact == true)
        {
            // Calls the named method on this component with no delay.
            Invoke(command[selectedSpot], 0);
        }

        if (b == true)
        {
            command_unpause();
        }
    }

    private void updateSprites()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].sprite = buttonUnselected;
        }
        // All buttons are reset first, so only one shows the selected sprite.
        buttons[selectedSpot].sprite = buttonSelected;
    }

    private void command_unpause()
    {
        global.pauseGameSwitch();
    }

    private void command_exit()
    {
        global.sceneManage_exitAndSave();
    }
}
