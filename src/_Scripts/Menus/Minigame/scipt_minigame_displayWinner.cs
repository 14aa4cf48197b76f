/*
 * Shows the minigame winner's headshot and player number, read from the object named "Score
 * Manager" at Start, then loads the minigame character-select scene five scaled seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class scipt_minigame_displayWinner : MonoBehaviour
{
    public Image headshot;
    public TextMeshProUGUI Name;

    void Start()
    {
        script_minigame_scoremanager scoreManager = GameObject.Find("Score Manager").GetComponent<script_minigame_scoremanager>();
        headshot.sprite = scoreManager.winningHero.headshot;
        Name.text = "Player " + scoreManager.winningID + " Wins!";


        Invoke("LoadCharacterSelect", 5);
    }

    void LoadCharacterSelect()
    {
        SceneManager.LoadScene("menu_characterSelect_minigame");
    }
}
