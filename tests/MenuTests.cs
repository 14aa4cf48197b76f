using System.IO;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the pause blur's depth-of-field focus distance. The test expects 0 while paused and 5
    /// while running.
    /// </summary>
    static float focusDistance()
    {
        script_pauseBlur blur = GameObject.Find("Pause Blur").GetComponent<script_pauseBlur>();
        // The private field is looked up by the name "volumeProfile", so renaming that field makes
        // GetField return null and this line throw.
        VolumeProfile profile = (VolumeProfile)typeof(script_pauseBlur).GetField("volumeProfile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(blur);
        profile.TryGet(out DepthOfField depthOfField);
        return depthOfField.focusDistance.value;
    }

    [Fact]
    public void StartPausesTimeAndTheMenuAndMenuBResumes()
    {
        using Play play = new Play("map", "pad");
        // Ten frames after Start the time scale sits between 0.1 and 0.9, so the slowdown eases in
        // rather than snapping to zero.
        play.Feed("1 Start_1", "10");
        Assert.True(play.global.world_gamePaused);
        Assert.InRange(Time.timeScale, 0.1f, 0.9f);
        play.Feed("100");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, focusDistance());
        Assert.Contains("Pause Menu shown", play.Output);
        Assert.Contains("Game Running hidden", play.Output);
        Assert.Contains("Resume Button: Button Selected", play.Output);

        // Menu_Vertical=1 moves the selection down from Resume to Exit. The -1 below moves it back
        // before B resumes.
        play.Feed("1 Menu_Vertical=1", "1");
        Assert.Contains("Exit Button: Button Selected", play.Output);
        play.Feed("1 Menu_Vertical=-1", "1 Menu_B", "1");
        Assert.False(play.global.world_gamePaused);
        Assert.NotNull(GameObject.Find("Game Running"));
        // The time scale eases back to 1, so frames are fed one at a time, up to 100.
        play.Until(() => Time.timeScale == 1, "1", 100);
        // The blur's focus distance is checked one frame after time reaches full speed.
        play.Feed("1");
        Assert.Equal(5, focusDistance());
    }

    [Fact]
    public void ExitFromThePauseMenuSavesTheGameAndGoesToSceneZero()
    {
        // File.Delete does nothing when the file is absent, so this also runs on a first test.
        File.Delete("lastGame_gameInfo");
        using Play play = new Play("map", "pad");
        Globals g = play.global;
        g.player_cash[0] = 1234;
        g.player_ammo[0, 1] = 60;
        g.player_weaponUpgrades_damage[0, 1] = 2;
        // Start, wait for the menu, move down to Exit, then press A.
        play.Feed("1 Start_1", "100", "1 Menu_Vertical=1", "1", "1 Menu_A");
        Assert.False(play.host.running);
        Assert.Contains("Scene menu_characterSelect is not part of this example", play.Output);
        string save = File.ReadAllText(Path.Combine(Application.dataPath, "lastGame_gameInfo"));
        Assert.Contains("\"player_cash\":[1234,0,0,0]", save);
        // Upgrades are saved flattened as [player, slot] with two slots per player, so index 1 is
        // player 0's slot 1.
        Assert.Contains("\"weaponUpgrades_damage\":[0,2,0,0,0,0,0,0]", save);
        Assert.Contains("\"player_weaponInventory\":[\"Worn Pistol\",\"Bare Hands\"", save);
    }

    [Fact]
    public void ContinueStartsTheMatchFromTheSave()
    {
        File.Delete("lastGame_gameInfo");
        // With --continue and no save, the match starts fresh. The values set here are then saved
        // explicitly for the second run to load.
        using (Play fresh = new Play("map", "pad", "--continue"))
        {
            Assert.Equal(0, fresh.global.player_cash[0]);
            Globals g = fresh.global;
            g.player[0].GetComponent<script_playerController>().recieveWeapon(g.lib_weapons[1]);
            g.player_cash[0] = 500;
            g.player_health[0] = 40;
            g.player_ammo[0, 0] = 12;
            g.player_weaponUpgrades_reloadSpeed[0, 0] = 3;
            fresh.spawnAI.currentWave = 4;
            g.sceneManage_exitAndSave();
        }

        using Play play = new Play("map", "pad", "--continue");
        play.Feed("10");
        Globals loaded = play.global;
        Assert.Equal(500, loaded.player_cash[0]);
        Assert.Equal(40, loaded.player_health[0]);
        Assert.Equal(12, loaded.player_ammo[0, 0]);
        Assert.Equal(3, loaded.player_weaponUpgrades_reloadSpeed[0, 0]);
        Assert.Equal(loaded.lib_weapons[1], loaded.player_weaponSelected[0]);
        Assert.Equal(4, play.spawnAI.currentWave);
        // The saved wave is 4, so the counter announces wave 5 next.
        Assert.Contains("Up Next: 5", loaded.hud_waveCounter.text);
    }
}
