using UnityEngine;
using Xunit;

public class DebugTests
{
    [Fact]
    public void DebugKeysGiveCashSpawnObjectsCallTheTrainAndLeave()
    {
        using Play play = new Play("map", "pad", "pad");
        Globals g = play.global;
        play.Feed("1 Return");
        Assert.Equal(99999, g.player_cash[0]);
        Assert.Equal(99999, g.player_cash[1]);
        play.Feed("1 G");
        Assert.Equal(1, play.Enemies);

        play.Feed("1 Back_1 Back_2", "2");
        Assert.Null(GameObject.Find("Train(Clone)"));
        play.Feed("1 T", "1");
        Assert.NotNull(GameObject.Find("Train(Clone)"));

        play.Feed("1 Alpha1", "1");
        Assert.Equal(99999 + 7, g.player_cash[0]);
        play.Feed("1 Alpha3 Alpha4");
        Assert.InRange(Vector3.Distance(g.player[0].transform.position, GameObject.Find("Ground Crack(Clone)").transform.position), 0, 0.01f);
        Assert.Equal("Grunt(Clone)", GameObject.FindGameObjectsWithTag("Enemy")[play.Enemies - 1].name);

        play.Feed("1 LeftShift Alpha1", "1");
        Assert.True(play.host.running);
        Assert.Equal(99999 + 7 + 700, g.player_cash[0]);
        play.Feed("1 Escape");
        Assert.False(play.host.running);
    }

    [Fact]
    public void PublicCallsForSoundShakeSlowMotionMoneyAndTexts()
    {
        using Play play = new Play("map", "pad", "pad");
        Globals g = play.global;
        g.soundControl_playExplosion_mid();
        Assert.True(GameObject.Find("Explosion Mid").GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("Explosion Tiny").GetComponent<AudioSource>().isPlaying);
        g.soundControl_playExplosion_tiny();
        Assert.True(GameObject.Find("Explosion Tiny").GetComponent<AudioSource>().isPlaying);

        g.addCameraShake(1);
        g.addCameraShake(0.5f);
        Assert.Equal(1.5f, g.camera_cameraShake);
        g.setCameraShake(-1);
        Assert.Equal(3, g.camera_cameraShake);
        g.setCameraShake(-2);
        Assert.Equal(1.5f, g.camera_cameraShake);
        g.setCameraShake(-3);
        Assert.Equal(1, g.camera_cameraShake);

        g.activateSlowMotion();
        play.Feed("10");
        Assert.Equal(0.05f, Time.timeScale);
        play.Until(() => Time.timeScale == 1, "1", 300);

        g.giveMoneyToAll(10);
        g.giveMoneyToPlayer(5, 1);
        Assert.Equal(10, g.player_cash[0]);
        Assert.Equal(15, g.player_cash[1]);
        Assert.Equal(10, g.track_totalMoneyEarned);

        g.hud_displayIntermissionCounter(4);
        Assert.Contains("Intermission Counter: Intermission: 4", play.Output);
        g.hud_removeIntermissionCounter();
        Assert.Equal("", g.intermissionCounter.text);
        g.waveCounter.text = "Wave 3";
        g.hud_removeWaveCount();
        Assert.Equal("", g.waveCounter.text);

        g.breakGame();
        play.Feed("1");
        Assert.Equal("map_fileDeleted", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Game Breaker"));
    }
}
