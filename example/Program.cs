using System;
using UnityEngine;

// The start: plays the Unity player's part for the game's scene, with the game's server stand-in on this machine.
public static class Program
{
    public static void Main()
    {
        GameServer server = null;
        try { server = new GameServer("127.0.0.1"); }
        catch (Exception e) { Console.WriteLine("game server stand-in not started: " + e.Message); }
        RTDebug.serverAddress = "127.0.0.1";

        var runner = new Runner();
        runner.Start();
        string line;
        while ((line = Console.ReadLine()) != null && runner.Execute(line)) { }
        server?.Dispose();
    }
}
