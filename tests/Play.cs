using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's host as the program does, in a folder of its own, and feeds it lines of input.</summary>
public sealed class Play : IDisposable
{
    public readonly Host host;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    static readonly string folder = Directory.CreateTempSubdirectory("game").FullName;

    public Play(params string[] args)
    {
        Directory.SetCurrentDirectory(folder);
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        host = new Host(args);
    }

    public string Output { get { return output.ToString(); } }
    public Globals global { get { return GameObject.Find("Globals").GetComponent<Globals>(); } }
    public script_spawnAI spawnAI { get { return GameObject.Find("Spawn AI").GetComponent<script_spawnAI>(); } }

    public Play Feed(params string[] lines)
    {
        foreach (string line in lines) { host.Feed(line); }
        return this;
    }

    public void Dispose() { Console.SetOut(console); }
}
