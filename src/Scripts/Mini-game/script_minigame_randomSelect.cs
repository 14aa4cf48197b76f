/*
 * Picks a random minigame from a configured list, shows its picture with the players' headshots
 * and scores, and loads that minigame's scene three seconds later. Score data comes from a
 * persistent object named "Score Manager". Its hero array is indexed by player slots 1 to 4, while
 * its points array is indexed 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class script_minigame_randomSelect : MonoBehaviour
{
    [SerializeField]
    private MinigameType[] gameList;

    public Image gameImage;
    private MinigameType gameSelected;

    [SerializeField]
    private Image[] headshot = new Image[4];
    [SerializeField]
    private TextMeshProUGUI[] score = new TextMeshProUGUI[4];
    [Header("Scoring")]
    private script_minigame_scoremanager currentScoreInfo;
    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with int bounds excludes the upper bound, so every list index can be
        // chosen.
        gameSelected = gameList[Random.Range(0, gameList.Length)];
        gameImage.sprite = gameSelected.picture;
        Invoke("goToMap", 3);
        currentScoreInfo = GameObject.Find("Score Manager").GetComponent<script_minigame_scoremanager>();
        SetHeadshots();
        SetScores();
    }

    void goToMap()
    {
        SceneManager.LoadScene(gameSelected.sceneName);
    }

    void SetHeadshots()
    {
        for (int i = 1; i < 5; i++)
        {
            if (currentScoreInfo.playerHeroes[i] != null)
            {
                // Player slot 1 fills headshot 0; empty slots keep whatever sprite the image
                // already had.
                headshot[i - 1].sprite = currentScoreInfo.playerHeroes[i].headshot;
            }
        }
    }

    void SetScores()
    {
        for (int i = 1; i < 5; i++)
        {
            if (currentScoreInfo.playerHeroes[i] != null)
            {
                score[i - 1].text = "Score: " + currentScoreInfo.points[i - 1].ToString();
            }
            else
            {
                // Empty slots show no score text.
                score[i - 1].text = "";
            }
        }
    }
}
