using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void PlayersMoveAimAndDashAndTheirSpriteFollows()
    {
        using Play play = new Play("map", "keyboard", "pad");
        Globals g = play.global;
        // The arguments give player 0 the keyboard and player 1 the pad.
        script_playerController pad = g.player[1].GetComponent<script_playerController>();

        // Holding D and W for 25 frames moves player 0 diagonally to (2, 0, 2). Holding Mouse1
        // with the cursor at 600,380 turns it east and attaches the laser sight.
        play.Feed("25 D W", "40 Mouse1 mouse=600,380");
        Assert.Equal(new Vector3(2, 0, 2), g.player[0].transform.position);
        Assert.InRange(g.player[0].GetComponent<script_playerController>().playerObject.transform.forward.x, 0.95f, 1);
        Assert.Equal(g.player[0], GameObject.Find("Laser Sight").transform.root.gameObject);

        // the east wall's face stands at x = 10
        play.Feed("300 Horizontal_2=1");
        Assert.InRange(g.player[1].transform.position.x, 9.7f, 9.9f);
        Assert.Equal("Blue Front", pad.playerSprite.GetComponent<SpriteRenderer>().sharedMaterial.name);
        // Pressing the left stick while moving left dashes, which sets knockback to between 10 and
        // 12.
        play.Feed("1 Horizontal_2=-1 Left_Stick_2");
        Assert.InRange(g.player_knockback[1], 10, 12);
        play.Feed("10");
        // Ten frames of dash carry the pad player from the wall back to between x = 7 and 9.
        Assert.InRange(g.player[1].transform.position.x, 7, 9);

        // Holding the d-pad down plays the dance sprite.
        play.Feed("10 Dpad_Vertical_2=-1");
        Assert.StartsWith("Blue Dance", pad.playerSprite.GetComponent<SpriteRenderer>().sharedMaterial.name);
        // A pending hitTime makes the hit sprite win over the dance. Right_Stick_2 attaches the
        // marker.
        pad.hitTime = 0.5f;
        play.Feed("1 Right_Stick_2");
        Assert.Equal("Blue Hit", pad.playerSprite.GetComponent<SpriteRenderer>().sharedMaterial.name);
        Assert.Equal(g.player[1], GameObject.Find("Marker").transform.root.gameObject);
    }

    [Fact]
    public void ReloadingTakesTheCategorysReserveAndTheReloadTime()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        play.Give("Boomstick");
        g.player_ammo[0, 0] = 5;
        // Fire once, wait, then reload with X. The Boomstick reload takes 1.8 s.
        play.Feed("1 Right_Trigger_1=1", "30", "1 X_1");
        Assert.Equal(1.8f, g.player_reloadTime[0], 3);
        Assert.True(GameObject.Find("Reloading").GetComponent<SpriteRenderer>().enabled);
        play.Feed("100");
        Assert.Equal(4, g.player_ammoInClip[0, 0]);
        // The clip of 4 had 3 left, so the reload takes 1 from the reserve: 5 + 3 - 4 = 4.
        Assert.Equal(5 + 3 - 4, g.player_ammo[0, 0]);
        Assert.False(GameObject.Find("Reloading").GetComponent<SpriteRenderer>().enabled);

        // an empty clip reloads by itself while the trigger is held, with what is left in reserve
        for (int shot = 0; shot < 4; shot++) { play.Feed("1 Right_Trigger_1=1", "30"); }
        Assert.Equal(0, g.player_ammoInClip[0, 0]);
        // The reserve is smaller than the clip, so the reload is partial: 2 rounds go into the
        // clip and 0 stay in reserve.
        g.player_ammo[0, 0] = 2;
        play.Feed("1 Right_Trigger_1=1", "100");
        Assert.Equal(2, g.player_ammoInClip[0, 0]);
        Assert.Equal(0, g.player_ammo[0, 0]);
    }

    [Fact]
    public void YROrTheWheelSwitchesTheWeaponSlot()
    {
        using Play play = new Play("map", "pad", "keyboard");
        Globals g = play.global;
        // Y moves pad player 0 to slot 1, which holds lib_weapons[0]. Keyboard player 1 stays on
        // slot 0 until R.
        play.Feed("1 Y_1");
        Assert.Equal(1, g.player_weaponInventorySelected[0]);
        Assert.Equal(g.lib_weapons[0], g.player_weaponSelected[0]);
        Assert.Equal(0, g.player_weaponInventorySelected[1]);
        play.Feed("1 R");
        Assert.Equal(1, g.player_weaponInventorySelected[1]);
        // Scrolling down steps back from slot 1 to slot 0.
        play.Feed("1 scroll=-1");
        Assert.Equal(0, g.player_weaponInventorySelected[1]);
        Assert.Equal("Worn Pistol", g.player_weaponSelected[1].name);
    }

    [Fact]
    public void ReadyMarksToggleAndAllReadyEndTheIntermission()
    {
        using Play play = new Play("map", "pad", "pad");
        Globals g = play.global;
        // Back toggles the ready mark. The extra frame lets the toggle show.
        play.Feed("1 Back_1", "1");
        Assert.True(g.player_readyForWave[0]);
        Assert.Equal(g.player[0], GameObject.Find("Ready").transform.root.gameObject);
        play.Feed("1 Back_1", "1");
        Assert.False(g.player_readyForWave[0]);
        Assert.Null(GameObject.Find("Ready"));

        // The intermission ends only once both players are ready.
        play.Feed("1 Back_1 Back_2", "1");
        Assert.False(g.intermission);
        play.Until(() => { play.KillEnemies(); return g.intermission; }, "1");
        // A controller id of 0 makes the host stop and print it on the next frame.
        g.player[1].GetComponent<script_playerController>().controllerID = 0;
        play.Feed("1");
        Assert.False(play.host.running);
        Assert.Contains("The controller id is 0", play.Output);
    }

    [Fact]
    public void TouchingAWeaponOnTheGroundRecordsIt()
    {
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        // Alpha2 drops a Boomstick pickup where player 0 stands. Walking off it for 20 frames
        // clears the record.
        play.Feed("1 Alpha2", "1");
        Assert.True(g.player_touchingWeapon[0]);
        Assert.Equal("Boomstick", g.player_touchingWeaponID[0].name);
        Assert.Equal(GameObject.Find("Boomstick Pickup(Clone)"), g.player_touchingWeaponInstanceID[0]);
        play.Feed("20 Horizontal_1=1");
        Assert.False(g.player_touchingWeapon[0]);
    }
}
