/*
 * Drives a pad player into the map's store and checks buying and selling weapons and buying
 * upgrade points through held buttons. Each purchase needs a long hold of A (or X when selling),
 * and a purchase bar shows its progress in green for a buy or red for a sale. The upgrade test
 * checks rising point prices, the cap on damage points, the effect of the points on the weapon,
 * and their reset when a new weapon is bought.
 */
using Xunit;

public class StoreTests
{
    // walks the pad player from the spawn to the store
    const string toStore = "50 Horizontal_1=1 Vertical_1=1";

    [Fact]
    public void APadPlayerBuysAndSellsWeaponsAtTheStore()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        // The moves after opening the store step the selection so that the store shows Boomstick,
        // which is entry [1, 1] of the weapon list.
        play.Feed(toStore, "1 A_1", "1", "1 Horizontal_1=1", "1", "1 Vertical_1=-1", "1");
        Assert.True(g.store_open[0]);
        Assert.True(UnityEngine.GameObject.Find("Store Music").GetComponent<UnityEngine.AudioSource>().isPlaying);
        WeaponType boomstick = g.store_weaponList[1, 1];
        Assert.Equal("Boomstick", boomstick.name);
        Assert.Contains("Store 1 Weapon Name: Boomstick", play.Output);
        Assert.Contains("Store 1 Price: $1,200.00", play.Output);

        play.Feed("105 A_1", "1");
        // Holding A for 105 frames without enough cash leaves the Worn Pistol selected.
        Assert.Equal("Worn Pistol", g.player_weaponSelected[0].name);

        // moving up and back down empties the bar
        const string upAndDown = "1 Vertical_1=1\n1\n1 Vertical_1=-1\n1";
        g.giveMoneyToPlayer(1500, 0);
        // Going up and back down again resets the bar before each new hold.
        play.Feed(upAndDown.Split('\n'));
        play.Feed("40 A_1");
        assertBar(0.4f, new UnityEngine.Color(0, 1, 0));
        play.Feed("65 A_1", "1");
        // 1500 given minus the 1200 price leaves 300.
        Assert.Equal(boomstick, g.player_weaponSelected[0]);
        Assert.Equal(300, g.player_cash[0]);
        Assert.Contains("Store 1 Cash: $300.00", play.Output);

        play.Feed(upAndDown.Split('\n'));
        play.Feed("40 X_1");
        assertBar(0.4f, new UnityEngine.Color(1, 0, 0));
        play.Feed("65 X_1", "1");
        Assert.Equal(g.lib_weapons[0], g.player_weaponSelected[0]);
        // A sale pays back half the price: 300 + 600 = 900, and the slot returns to
        // lib_weapons[0].
        Assert.Equal(300 + 1200 / 2, g.player_cash[0]);

        play.Feed("1 B_1");
        Assert.False(g.store_open[0]);
        // Only the output after the last "Closing store" is searched, so an earlier hide message
        // from the same test cannot make the check pass.
        Assert.Contains("Store HUD 1 hidden", play.Output.Substring(play.Output.LastIndexOf("Closing store")));

        // the purchase bar fills with the hold (shown a frame late at most), in the buy or the sell colour
        void assertBar(float value, UnityEngine.Color color)
        {
            Assert.Equal(value, UnityEngine.GameObject.Find("Store 1 Purchase Bar").GetComponent<UnityEngine.UI.Slider>().value, 0.02);
            Assert.Equal(color, UnityEngine.GameObject.Find("Store 1 Purchase Bar Fill").GetComponent<UnityEngine.UI.Image>().color);
        }
    }

    [Fact]
    public void UpgradePointsCostMoreEachTimeStopAtTheMaximumAndAct()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        g.player_cash[0] = 10000;
        play.Feed(toStore, "1 X_1", "1");
        for (int point = 0; point < 4; point++) { play.Feed("30 A_1", "1"); }
        Assert.Equal(4, g.player_weaponUpgrades_damage[0, 0]);
        // Each damage point costs 250 more than the one before: 100, 350, 600 and 850, 1900 in
        // all. The damage count stops at 4.
        Assert.Equal(10000 - (100 + 350 + 600 + 850), g.player_cash[0]);

        play.Feed("1 Vertical_1=-1", "1", "30 A_1", "1", "30 A_1", "1");
        Assert.Equal(1, g.player_weaponUpgrades_reloadSpeed[0, 0]);
        Assert.Equal(5, g.player_weaponUpgrades_slotCount[0, 0]);
        // The reload point and the next slot point together cost 1100, bringing the total spent to
        // 3000.
        Assert.Equal(10000 - 3000, g.player_cash[0]);

        // the X that opened the upgrades also filled the pistol's clip
        play.Feed("1 B_1", "1 Right_Trigger_1=1");
        // After leaving the store, the trigger fires a shot that reports damage 30 with the four
        // damage points.
        Assert.Contains("Weapon Damage: 30", play.Output);
        play.Feed("10 Horizontal_1=-1", "1 X_1");
        // One reload point shortens the reload time from 1 to 0.85.
        Assert.Equal(1 - 0.15f, g.player_reloadTime[0], 3);

        g.store_buyPlayerWeapon(0, g.lib_weapons[5]);
        // Buying another weapon sets the upgrade counts of slot 0 back to zero.
        Assert.Equal(0, g.player_weaponUpgrades_slotCount[0, 0]);
        Assert.Equal(0, g.player_weaponUpgrades_damage[0, 0]);
    }
}
