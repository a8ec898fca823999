// The start: Unity's part for this game. Builds scene 0, runs its frames and takes the player's
// commands from standard input, one a line, until the end. PlayerPrefs live in the file named by
// the first argument (playerprefs.txt by default), so a second start finds the saved team.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "playerprefs.txt");
        Host host = new Host(Console.Out);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            host.Run(line);
        PlayerPrefs.Save();
    }
}
