/*
 * Holds points, active flags and chosen heroes for up to four players, and survives scene loads so
 * each minigame scene reads and adds to the same totals. Points are indexed from 0, while the
 * active and hero arrays use slots 1 to 4.
 */
using UnityEngine;

public class script_minigame_scoremanager : MonoBehaviour
{
    public int[] points = new int[4];
    public bool[] playerActive = new bool[5];
    public HeroType[] playerHeroes = new HeroType[5];
    [Header("Scoring")]
    public int scoreLimit;
    public HeroType winningHero;
    public int winningID;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetPlayersActive(bool[] playersCurrentlyActive)
    {
        // Stores the caller's array reference rather than a copy, so later changes by the caller
        // show here.
        playerActive = playersCurrentlyActive;
    }

    public void SetPlayersHeroes(HeroType[] playerCurrentHeroes)
    {
        playerHeroes = playerCurrentHeroes;
    }

    public void GivePlayerPoint(int playerID)
    {
        points[playerID] += 1;
    }

    public int[] GetPlayerPoints()
    {
        return points;
    }

    public void SelfDestruct()
    {
        Destroy(this.gameObject);
    }

    public bool CheckIfSomeoneHasWon()
    {
        // Players are checked in order, so on a tie the lowest index wins. With scoreLimit 3 and
        // points {2,3,3,0}, i is 1, winningID is 2 and the hero is playerHeroes[2].
        for (int i = 0; i < 4; i++)
        {
            if (points[i] >= scoreLimit)
            {
                winningHero = playerHeroes[i + 1];
                winningID = i + 1;
                return true;
            }
        }
        return false;
    }
}
