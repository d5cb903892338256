using System;
using UnityEngine;

/// <summary>
/// The start: it builds the scene, prints what the game shows, then reads a user's actions as lines
/// and prints what the game shows after each. ExitApp ends it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        BikeScene scene = BikeScene.Build();
        Console.Write(scene.Describe());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == string.Empty) continue;
            Console.WriteLine("> " + line);
            try
            {
                scene.Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Console.Write(scene.Describe());
        }
    }
}
