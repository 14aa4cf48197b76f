/*
 * Round setup: the player count, plus a controller ID, input kind and hero for each of four slots.
 */
using UnityEngine;

public class RoundGlobalType : ScriptableObject
{
    public bool gameLoaded;
    public int playerCount;
    public int[] playerControllerID = new int[4];
    public bool[] playerUsingController = new bool[4];
    public HeroType[] playerHero = new HeroType[4];
}
