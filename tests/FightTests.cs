using System.Globalization;
using UnityEngine;
using Xunit;

public class FightTests
{
    static string aimAt(Vector3 from, Vector3 to)
    {
        Vector3 d = (to - from).normalized;
        return string.Format(CultureInfo.InvariantCulture, "RHorizontal_1={0} RVertical_1={1}", d.x, -d.z);
    }

    [Fact]
    public void ShootingFiresTheHeldWeaponsBulletsWithItsStatsAndUpgrades()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        WeaponType boomstick = play.Give("Boomstick");
        g.player_weaponUpgrades_damage[0, 0] = 2;
        g.player_weaponUpgrades_bulletSpeed[0, 0] = 1;

        play.Feed("30 RHorizontal_1=1", "1 RHorizontal_1=1 Right_Trigger_1=1");

        script_bullet bullet = GameObject.Find("Bullet(Clone)").GetComponent<script_bullet>();
        Assert.Equal(6, play.Output.Split("Weapon Damage: 18").Length - 1);
        Assert.Equal(18, bullet.damage, 3);
        Assert.Equal(13 * 1.2f, bullet.bulletSpeed, 3);
        Assert.Equal(boomstick, bullet.weaponType);
        Assert.Equal(0, bullet.idOfPlayerWhoShotMe);
        Assert.InRange(bullet.transform.forward.x, 0.9f, 1);
        Assert.Equal(3, g.player_ammoInClip[0, 0]);
        Assert.Equal(0.5f, g.player_timeBetweenShots[0], 2);
        Assert.Equal(2.5f * (1 - 5 * 0.02f), g.player_knockback[0], 3);

        // single fire: holding the trigger fires no more; the shells run out with no reserve
        play.Feed("40 RHorizontal_1=1 Right_Trigger_1=1");
        Assert.Equal(3, g.player_ammoInClip[0, 0]);
        for (int i = 0; i < 4; i++) { play.Feed("30 RHorizontal_1=1", "1 RHorizontal_1=1 Right_Trigger_1=1"); }
        Assert.Equal(0, g.player_ammoInClip[0, 0]);
        Assert.Equal(6 * 4, play.Output.Split("Weapon Damage: 18").Length - 1);
    }

    [Fact]
    public void AWaveSpawnsItsSlotsAndEndsWhenNoEnemyIsLeft()
    {
        using Play play = new Play("map", "pad");
        script_spawnAI ai = play.spawnAI;
        play.Until(() => ai.state == "WaveRun", "1");
        Assert.Equal(1, ai.currentWave);
        Assert.False(play.global.intermission);
        Assert.True(GameObject.Find("Round Music").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Wave Counter: Wave: 1", play.Output);
        play.Feed("50");
        Assert.Equal("Grunt(Clone)", GameObject.FindGameObjectWithTag("Enemy").name);

        // chunks of grunts: the next comes at once when none is left; past the wave's first second, the wave
        // ends only when every slot has spawned and no enemy is left
        play.Until(() => { if (ai.state == "WaveRun") { play.KillEnemies(); } return ai.state != "WaveRun"; }, "1", 100);
        Assert.Equal(0, play.Enemies);
        Assert.Equal("Slot[0] = true]\n", play.global.debugText);
        play.Until(() => ai.state == "IntermissionRun", "1", 100);
        Assert.True(play.global.intermission);
        Assert.True(GameObject.Find("Round End Music").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Ending Wave From WaveRun", play.Output);
        play.Feed("1");
        Assert.Contains("Up Next: 2", play.global.hud_waveCounter.text);

        // wave 2: the runner, new this wave, takes slot 1, and enemies get the health bonus
        play.Until(() => ai.currentWave == 2 && play.Enemies > 0, "1");
        Assert.Equal(5, GameObject.FindGameObjectWithTag("Enemy").GetComponent<script_enemy>().healthBonus);
    }

    [Fact]
    public void BulletsKillEnemiesAndEnemiesHurtPlayers()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        play.Give("Railgun");
        play.Feed("1 G");
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        string aim = aimAt(g.player[0].transform.position, enemy.transform.position);
        play.Feed("30 " + aim, "1 " + aim + " Right_Trigger_1=1", "60 " + aim);
        Assert.True(enemy == null);
        Assert.Equal(90, g.track_damageDealt[0]);

        // a hit with knockback pushes the enemy on along the bullet's way; the push dies away and the chase goes on
        play.Give("Hand Cannon");
        EnemyType brute = play.spawnAI.replacementEnemyTypes[0].GetComponent<script_enemy>().enemyType;
        GameObject.Find("Spawn Point").GetComponent<script_spawnPoint>().spawnEnemy(brute);
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        Vector3 way = enemy.transform.position - g.player[0].transform.position;
        way.y = 0;
        way = way.normalized;
        float along() { return Vector3.Dot(enemy.transform.position, way); }
        aim = aimAt(g.player[0].transform.position, enemy.transform.position);
        play.Feed("30 " + aim, "1 " + aim + " Right_Trigger_1=1");
        play.Until(() => g.track_damageDealt[0] > 90, "1", 50);
        float last = along();
        play.Feed("1");
        Assert.True(along() > last);
        play.Feed("50");
        last = along();
        play.Feed("1");
        Assert.Equal(last - 0.02f, along(), 3);
        play.KillEnemies();

        play.Until(() => play.spawnAI.state == "WaveRun", "1");
        Assert.True(g.flawlessRound);
        play.Until(() => g.player_health[0] < 100, "1");
        Assert.Equal(90, g.player_health[0]);
        Assert.False(g.flawlessRound);
        Assert.Equal(0.5f, g.player[0].GetComponent<script_playerController>().hitTime, 1);
        play.Feed("10");
        Assert.Equal(90, g.player_health[0]);
    }

    [Fact]
    public void DeadPlayersComeBackAtTheNextIntermissionAndAllDeadIsGameOver()
    {
        using Play play = new Play("map", "keyboard", "pad");
        Globals g = play.global;
        play.Until(() => play.spawnAI.state == "WaveRun", "1");
        g.player_health[0] = 0;
        play.Feed("1");
        Assert.True(g.player[0] == null);
        Assert.False(g.playerAlive[0]);
        Assert.NotNull(GameObject.Find("Blood Splatter(Clone)"));
        Assert.Null(GameObject.Find("Game Over"));

        play.Until(() => { play.KillEnemies(); return g.intermission; }, "1");
        Assert.True(g.playerAlive[0]);
        Assert.Equal(100, g.player_health[0]);
        Assert.Equal(Vector3.zero, g.player[0].transform.position);
        Assert.False(g.player[0].GetComponent<script_playerController>().usingController);

        play.Until(() => !g.intermission, "1");
        g.player_health[0] = 0;
        g.player_health[1] = 0;
        play.Feed("2");
        Assert.Contains("Game Over shown", play.Output);
        Assert.Equal(0.1f, Time.timeScale, 2);
        play.Until(() => !play.host.running, "1", 400);
        Assert.Contains("Scene menu_characterSelect is not part of this example", play.Output);
    }
}
