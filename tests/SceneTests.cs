/*
 * Drives whole scenes through the Play harness and checks their results on screen and in
 * components. The minigame test loads the random select with two scores, waits for the scene
 * change and then confirms that the score manager object carries over and can declare a winner.
 * Other tests cover the winner screen, the timed song and text of map_fileDeleted, and the map set
 * pieces: spawn points, debug spawns, placement of props and cycling of an animated texture.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TheRandomSelectShowsAMinigameAndTheScoresAndTheManagerKeepsThem()
    {
        using Play play = new Play("minigame", "2", "1");
        // After one frame the random select has filled in a minigame picture, both headshots and
        // both scores, taken from the arguments "2" and "1".
        play.Feed("1");
        Assert.Matches("Minigame Picture: (Bumper Cars|Last One Standing) Picture", play.Output);
        Assert.Contains("Headshot 1: Red Headshot", play.Output);
        Assert.Contains("Headshot 2: Blue Headshot", play.Output);
        Assert.Contains("Score 1: Score: 2", play.Output);
        Assert.Contains("Score 2: Score: 1", play.Output);

        script_minigame_scoremanager manager = GameObject.Find("Score Manager").GetComponent<script_minigame_scoremanager>();
        // Player 1 has 2 points and player 2 has 1, so nobody has won yet.
        Assert.False(manager.CheckIfSomeoneHasWon());
        play.Feed("140");
        // The two feeds bracket the scene change: the game is still running after 140 frames, and
        // the load message appears within the next 20.
        Assert.True(play.host.running);
        play.Feed("20");
        Assert.Matches("Scene minigame_(bumperCars|lastOneStanding) is not part of this example", play.Output);
        Assert.Null(GameObject.Find("Random Select"));
        // The random select object is gone after the load, but the same score manager instance is
        // still found, so it outlives the scene change.
        Assert.Same(manager, GameObject.Find("Score Manager").GetComponent<script_minigame_scoremanager>());

        manager.GivePlayerPoint(0);
        // One more point takes player 1 from 2 to 3; winningID is 1 for index 0, so IDs count from
        // one.
        Assert.True(manager.CheckIfSomeoneHasWon());
        Assert.Equal(1, manager.winningID);
        Assert.Equal("Red", manager.winningHero.name);
    }

    [Fact]
    public void TheWinnerScreenNamesTheWinnerThenGoesToTheCharacterSelect()
    {
        using Play play = new Play("winner", "1", "3");
        play.Feed("1");
        // With scores 1 and 3, player 2 wins, and the screen shows Blue's headshot.
        Assert.Contains("Winner Name: Player 2 Wins!", play.Output);
        Assert.Contains("Winner Headshot: Blue Headshot", play.Output);
        play.Feed("240");
        Assert.True(play.host.running);
        play.Feed("20");
        Assert.Contains("Scene menu_characterSelect_minigame is not part of this example", play.Output);
    }

    [Fact]
    public void TheFileDeletedSceneGetsCopsed()
    {
        using Play play = new Play("map_fileDeleted");
        // Feeding 490 frames and then 20 more confines the start of the song to that last window;
        // the later text is checked the same way, by 730 and 750 frames.
        play.Feed("490");
        Assert.DoesNotContain("Playing Song", play.Output);
        play.Feed("20");
        Assert.Contains("Playing Song", play.Output);
        Assert.True(GameObject.Find("Song").GetComponent<AudioSource>().isPlaying);
        play.Feed("220");
        Assert.DoesNotContain("GET COPSED", play.Output);
        play.Feed("20");
        Assert.Contains("Copsed Text: GET COPSED", play.Output);
    }

    [Fact]
    public void SetPiecesSpawnTurnPlaceAndAnimate()
    {
        using Play play = new Play("map", "pad");
        play.Feed("1");
        EnemyType runner = play.spawnAI.enemyTypes[1].GetComponent<script_enemy>().enemyType;
        // A runner spawned by hand at the spawn point appears at (8, 0.25, 0).
        GameObject.Find("Spawn Point").GetComponent<script_spawnPoint>().spawnEnemy(runner);
        GameObject spawned = GameObject.FindGameObjectWithTag("Enemy");
        Assert.Equal(runner, spawned.GetComponent<script_enemy>().enemyType);
        Assert.Equal(new Vector3(8, 0.25f, 0), spawned.transform.position);
        play.Feed("1 Alpha0");
        // Alpha0 adds two enemies, both at (0, 0.25, -8), making 3 with the hand-spawned one.
        // Alpha9 later raises the count to 23.
        Assert.Equal(3, play.Enemies);
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy").Where(e => e != spawned), e => Assert.Equal(new Vector3(0, 0.25f, -8), e.transform.position));
        play.Feed("1", "1 Alpha9");
        Assert.Equal(23, play.Enemies);

        Transform crack = GameObject.Find("Crack").transform;
        // The crack lies flat (rotated 90 degrees on x) just above the floor at y 0.001, with an
        // equal x and y scale between 1 and 2.
        Assert.Equal(90, crack.eulerAngles.x, 2);
        Assert.Equal(0.001f, crack.position.y, 4);
        Assert.InRange(crack.localScale.x, 1, 2);
        Assert.Equal(crack.localScale.x, crack.localScale.y);
        Assert.NotEqual(0, GameObject.Find("Crate").transform.eulerAngles.y);
        Transform lamp = GameObject.Find("Lamp").transform;
        Assert.Equal(new Vector3(7, 0, -2), lamp.position);
        Assert.Equal(45, lamp.eulerAngles.y, 2);

        Transform sign = GameObject.Find("Store Sign").transform;
        sign.localEulerAngles = new Vector3(0, 30, 0);
        play.Feed("1 Alpha4");
        // Alpha4 resets the sign's local rotation, which was set to 30 degrees on y just before.
        Assert.Equal(Vector3.zero, sign.localEulerAngles);
        play.Feed("150");
        // Within 150 frames the "Ground Crack(Clone)" copies are removed, while the crack placed
        // in the scene stays.
        Assert.Null(GameObject.Find("Ground Crack(Clone)"));
        Assert.NotNull(GameObject.Find("Crack"));

        script_globalAnimatedTextures neon = GameObject.Find("Neon Sign").GetComponent<script_globalAnimatedTextures>();
        // materialList is private, so reflection reads its first entry, and the local function
        // reads animationCurrentFrame from that entry.
        object entry = ((Array)typeof(script_globalAnimatedTextures).GetField("materialList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(neon)).GetValue(0);
        int frame() { return (int)entry.GetType().GetField("animationCurrentFrame").GetValue(entry); }
        int before = frame();
        play.Feed("13");
        // After 13 frames the frame index has moved on by one and wraps over three frames, e.g. 2
        // becomes 0.
        Assert.Equal((before + 1) % 3, frame());
    }
}
