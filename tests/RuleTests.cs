using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Pushes pad 1's right stick east, so shots fly toward the east wall.
    /// </summary>
    const string aimEast = "RHorizontal_1=1";

    [Fact]
    public void BulletsRicochetOffWallsOnlyWhileTheirRicochetsLast()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        play.Give("Desert Hawk");
        // Thirty frames of aiming turn the player east before the trigger is pulled.
        play.Feed("30 " + aimEast, "1 " + aimEast + " Right_Trigger_1=1");
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        play.Feed("30 " + aimEast);
        // Unity's == reports a destroyed object as null, which Assert.Null would not see. Without
        // ricochets the bullet is gone within 30 frames.
        Assert.True(bullet == null);

        g.player_weaponUpgrades_ricochet[0, 0] = 1;
        play.Feed("1 " + aimEast + " Right_Trigger_1=1");
        bullet = GameObject.Find("Bullet(Clone)");
        play.Feed("30 " + aimEast);
        Assert.False(bullet == null);
        // With one ricochet the bullet bounces off the east wall and heads west.
        Assert.InRange(bullet.transform.forward.x, -1, -0.9f);
    }

    [Fact]
    public void ABulletHurtsAsManyEnemiesAsItsWeaponPierces()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        script_spawnPoint spawnPoint = GameObject.Find("Spawn Point").GetComponent<script_spawnPoint>();
        EnemyType grunt = play.spawnAI.enemyTypes[0].GetComponent<script_enemy>().enemyType;

        play.Give("Hand Cannon");
        // Both enemies spawn at the same point, so they line up in the shot's path.
        spawnPoint.spawnEnemy(grunt);
        spawnPoint.spawnEnemy(grunt);
        play.Feed("20 " + aimEast, "1 " + aimEast + " Right_Trigger_1=1", "40 " + aimEast);
        Assert.Equal(0, play.Enemies);
        // The Hand Cannon's single shot kills both enemies, and 80 damage is tracked in total.
        Assert.Equal(80, g.track_damageDealt[0]);

        play.Give("Desert Hawk");
        spawnPoint.spawnEnemy(grunt);
        spawnPoint.spawnEnemy(grunt);
        play.Feed("1 " + aimEast + " Right_Trigger_1=1", "40 " + aimEast);
        Assert.Equal(2, play.Enemies);
        // The Desert Hawk adds only 25 damage, and both of its targets survive.
        Assert.Equal(80 + 25, g.track_damageDealt[0]);
    }

    [Fact]
    public void EnemiesGoForTheNearestLivingPlayer()
    {
        using Play play = new Play("map", "pad", "pad");
        Globals g = play.global;
        // Player 2 walks east first, so the enemy reaches it before player 1.
        play.Feed("50 Horizontal_2=1");
        GameObject.Find("Spawn Point").GetComponent<script_spawnPoint>().spawnEnemy(play.spawnAI.enemyTypes[0].GetComponent<script_enemy>().enemyType);
        play.Until(() => g.player_health[1] < 100, "1");
        Assert.Equal(100, g.player_health[0]);
        // Once player 2 has zero health, the enemy turns to player 1.
        g.player_health[1] = 0;
        play.Until(() => g.player_health[0] < 100, "1");
    }

    [Fact]
    public void DamagePerSecondWeaponsSplitTheirDamageOverTheShotsAndQuickModsScaleIt()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        g.quickMod_hitechDamage = 3;
        play.Give("Flamer");
        play.Feed("1 Right_Trigger_1=1");
        Assert.Contains("Weapon Damage: 2", play.Output);
        // The Flamer deals 2 per shot, and a quick mod of 3 scales the bullet to 2 × 3 = 6.
        Assert.Equal(6, GameObject.Find("Bullet(Clone)").GetComponent<script_bullet>().damage, 3);
        // automatic: holding the trigger keeps firing every timeBetweenShots
        play.Feed("10 Right_Trigger_1=1");
        // Ten frames of holding fire between 4 and 7 shots from a clip of 60.
        Assert.InRange(g.player_ammoInClip[0, 0], 60 - 7, 60 - 4);
    }

    [Fact]
    public void TheStoreListsEachCategoryWithoutTheEmptyHandAndKeepsTheSelectionInRange()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        play.Feed("1");
        // The four categories hold 5, 5, 6 and 5 weapons.
        Assert.Equal(new[] { 5, 5, 6, 5 }, g.store_catagoryLength);
        for (int c = 0; c < 4; c++)
        {
            for (int s = 0; s < g.store_catagoryLength[c]; s++) { Assert.Equal(c, g.store_weaponList[c, s].catagory); }
        }
        // The slot just past category 0's length holds lib_weapons[0], which the length does not
        // count.
        Assert.Equal(g.lib_weapons[0], g.store_weaponList[0, 5]);
        Assert.Equal("Machine Gun", new script_storeDisplay().convertCatagoryEnumToString("MachineGun"));

        play.Feed("50 Horizontal_1=1 Vertical_1=1", "1 A_1", "1");
        // Four moves right stop at the last category, 3. Category 2 has 6 weapons, so six moves
        // down stop at slot 5.
        for (int i = 0; i < 4; i++) { play.Feed("1 Horizontal_1=1", "1"); }
        Assert.Equal(3, g.store_catagorySelected[0]);
        play.Feed("1 Horizontal_1=-1", "1");
        for (int i = 0; i < 6; i++) { play.Feed("1 Vertical_1=-1", "1"); }
        Assert.Equal(5, g.store_slotSelected[0]);
        play.Feed("1 Horizontal_1=-1", "1");
        Assert.Equal(1, g.store_catagorySelected[0]);
        // Category 1 has 5 weapons, so slot 5 is clamped to 4.
        Assert.Equal(4, g.store_slotSelected[0]);
    }
}
