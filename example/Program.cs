using System;

public static class Program
{
    // dotnet run --project example -- [map|minigame|winner|map_fileDeleted] [pad|keyboard ...] [--continue]
    // (minigame and winner take each player's points instead of pad/keyboard)
    public static int Main(string[] args)
    {
        Host host = new Host(args);
        string line;
        while (host.running && (line = Console.ReadLine()) != null)
        {
            host.Feed(line);
        }
        return 0;
    }
}
