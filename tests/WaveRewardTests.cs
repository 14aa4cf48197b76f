/*
 * Plays waves on the map and checks what ends a wave and what the players can buy during it.
 * clearWave first waits for the intermission to end, then kills every enemy each frame until the
 * next intermission starts. The tests check a doubled cash drop with slow motion after a flawless
 * wave, the damage stats shown at the end of a wave, the health and ammo machines with their
 * prices, and a bomb that several players can pass between them.
 */
using UnityEngine;
using Xunit;

public class WaveRewardTests
{
    static void clearWave(Play play)
    {
        play.Until(() => !play.global.intermission, "1");
        // Enemies are killed on every frame because spawning may continue during the wave, so a
        // single kill would not end it.
        play.Until(() => { play.KillEnemies(); return play.global.intermission; }, "1");
    }

    [Fact]
    public void AFlawlessWaveDropsDoubleCashThatThePlayersPickUp()
    {
        using Play play = new Play("map", "pad");
        play.Feed("1 Back_1");
        clearWave(play);
        play.Feed("12");
        Assert.Contains("Flawless Victory shown", play.Output);
        // The flawless screen slows time to a scale of 0.08. The test then waits until the scale
        // is back at 1.
        Assert.Equal(0.08f, Time.timeScale, 3);
        play.Until(() => Time.timeScale == 1, "1");
        // (140 / 7) pieces of 7, doubled
        Assert.Equal(2 * 20 * 7, play.global.player_cash[0]);
        Assert.Null(GameObject.Find("Cash(Clone)"));
    }

    [Fact]
    public void TheTrackedStatsNameEachPlayersDamageTheBestInLime()
    {
        using Play play = new Play("map", "pad", "pad");
        play.Feed("10", "1 Back_1 Back_2", "1");
        play.global.track_damageDealt[1] += 120;
        play.global.track_damageDealt[0] += 45;
        clearWave(play);
        // Each player's damage is listed, and only the highest (player 2's 120) is wrapped in
        // lime.
        Assert.Contains("Tracked Stats: Damage Dealt / Player 1: 45    <color=lime>Player 2: 120</color>", play.Output);

        play.Feed("1 Back_1 Back_2", "1");
        // Starting the next wave clears the stats text.
        Assert.Equal("", GameObject.Find("Tracked Stats").GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    [Fact]
    public void AmmoCostsDoubleDuringAWaveAndHealthyUHealsForAHundred()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        play.Give("Boomstick");
        g.player_cash[0] = 1000;
        g.player_health[0] = 50;
        Material light() { return GameObject.Find("Ammo Machine").GetComponent<MeshRenderer>().sharedMaterial; }

        play.Feed("50 Horizontal_1=1 Vertical_1=-1", "1 A_1");
        Assert.Equal(100, g.player_health[0]);
        // Healing from 50 to 100 costs 100; a second press at full health charges nothing.
        Assert.Equal(900, g.player_cash[0]);
        play.Feed("1", "1 A_1");
        Assert.Equal(900, g.player_cash[0]);

        play.Feed("100 Horizontal_1=-1 Vertical_1=1", "1 A_1");
        Assert.Equal("Unlit", light().name);
        Assert.Equal(24, g.player_ammo[0, 0]);
        // With the machine Unlit, a refill brings the Boomstick to 24 rounds for 50.
        Assert.Equal(850, g.player_cash[0]);

        play.Feed("1 Back_1", "1", "1 A_1");
        Assert.Equal("Lit", light().name);
        Assert.Equal(48, g.player_ammo[0, 0]);
        // After Back_1 starts the wave the machine shows Lit, and the same refill doubles the ammo
        // to 48 but now costs 100.
        Assert.Equal(750, g.player_cash[0]);
    }

    [Fact]
    public void TheBombDropsOnItsWaveAndPassesBetweenPlayers()
    {
        using Play play = new Play("map", "pad", "pad");
        Globals g = play.global;
        play.Feed("1 Back_1 Back_2");
        clearWave(play);
        Assert.True(g.bombExists);
        // The bomb appears at (-4, 0, -4) after the first wave is cleared.
        Assert.Equal(new Vector3(-4, 0, -4), g.bombLocation);
        play.Feed("250");

        play.Feed("50 Horizontal_1=-1 Vertical_1=-1", "1 A_1");
        Assert.True(g.bombHeld);
        Assert.True(g.player_holdingBomb[0]);
        play.Feed("10 Horizontal_1=1");
        // While held, the bomb's location follows the carrier's position.
        Assert.Equal(g.player[0].transform.position, g.bombLocation);

        play.Feed("50 Horizontal_2=-1 Vertical_2=-1", "1 A_2");
        Assert.False(g.player_holdingBomb[0]);
        Assert.True(g.player_holdingBomb[1]);
        // When player 2 presses A at the carrier, the bomb passes from player 1 to player 2.
        Assert.Equal(g.player[1], g.playerHoldingBomb);

        play.Feed("1", "1 A_2", "10 Horizontal_2=1");
        Assert.False(g.bombHeld);
        Assert.False(g.player_holdingBomb[1]);
        // A further A press from the carrier drops the bomb, so it stays behind when player 2
        // walks on.
        Assert.NotEqual(g.player[1].transform.position, g.bombLocation);
    }
}
