using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void StartingAMatchSpawnsThePlayersWithThePistolAndCountsDownTheIntermission()
    {
        using Play play = new Play("map", "keyboard", "pad");
        play.Feed("1");
        Globals g = play.global;

        Assert.Equal(22, g.lib_weapons.Length);
        Assert.Equal("Bare Hands", g.lib_weapons[0].name);
        Assert.Equal(2, g.playerCount);
        for (int p = 0; p < 2; p++)
        {
            script_playerController c = g.player[p].GetComponent<script_playerController>();
            Assert.Equal(p == 1, c.usingController);
            Assert.Equal(p + 1, c.controllerID);
            Assert.Equal(g.lib_weapons[21], g.player_weaponSelected[p]);
            Assert.Equal(Vector3.zero, g.player[p].transform.position);
            Assert.Equal(100, g.player_health[p]);
        }
        Assert.Null(GameObject.Find("Store HUD 1"));
        Assert.Null(GameObject.Find("Weapon Upgrade HUD 2"));
        Assert.Contains("Wave Counter: Intermission: 10 / Up Next: 1", play.Output);
    }
}
