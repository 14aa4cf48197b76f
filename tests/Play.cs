using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's host as the program does, in a folder of its own, and feeds it lines of input.</summary>
public sealed class Play : IDisposable
{
    public readonly Host host;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// This is static, so one temporary folder is created on first use and shared by every test in
    /// the run.
    /// </summary>
    static readonly string folder = Directory.CreateTempSubdirectory("game").FullName;

    public Play(params string[] args)
    {
        // The working directory is set on every start so that relative file names resolve inside
        // the shared folder.
        Directory.SetCurrentDirectory(folder);
        Console.SetOut(output);
        // The fixed seed makes random spawns and picks repeat from run to run.
        UnityEngine.Random.InitState(7);
        host = new Host(args);
    }

    public string Output { get { return output.ToString(); } }
    /// <summary>
    /// The object is looked up on each call, so the result follows whatever scene is currently
    /// loaded.
    /// </summary>
    public Globals global { get { return GameObject.Find("Globals").GetComponent<Globals>(); } }
    public script_spawnAI spawnAI { get { return GameObject.Find("Spawn AI").GetComponent<script_spawnAI>(); } }

    public Play Feed(params string[] lines)
    {
        foreach (string line in lines) { host.Feed(line); }
        return this;
    }

    /// <summary>Feeds the line until the condition holds (at most the given number of times).</summary>
    public Play Until(Func<bool> condition, string line, int most = 2000)
    {
        // The condition is checked before each line, so nothing is fed if it already holds.
        for (int i = 0; i < most && !condition(); i++) { host.Feed(line); }
        Assert.True(condition(), "never reached after: " + line);
        return this;
    }

    /// <summary>Hands player 1 the library weapon of that name, as the store does.</summary>
    public WeaponType Give(string weapon)
    {
        WeaponType type = global.lib_weapons.First(w => w.name == weapon);
        global.player[0].GetComponent<script_playerController>().recieveWeapon(type);
        return type;
    }

    public int Enemies { get { return GameObject.FindGameObjectsWithTag("Enemy").Length; } }

    /// <summary>Deals each enemy alive more damage than it has.</summary>
    public void KillEnemies()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) { enemy.GetComponent<script_enemy>().takeDamage(10000); }
    }

    /// <summary>
    /// Only the console is restored. The host and any files in the folder are left as they are.
    /// </summary>
    public void Dispose() { Console.SetOut(console); }
}
