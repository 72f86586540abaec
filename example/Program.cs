// The start: does Unity's part and no more. It loads the first scene, runs the player loop and reads
// commands from standard input: tap PATH, type PATH TEXT, wait SECONDS, screen, quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string saveFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "savedata");
        Directory.CreateDirectory(saveFolder);
        Engine.Reset(saveFolder);
        Engine.LoadFirstScene();
        Engine.Wait(1);
        Console.WriteLine("ready: tap PATH | type PATH TEXT | wait SECONDS | screen | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 2);
            try
            {
                switch (parts[0])
                {
                    case "tap": Engine.Tap(parts[1]); Engine.Wait(0.5f); break;
                    case "type":
                        string[] pathText = parts[1].Split(' ', 2);
                        Engine.Type(pathText[0], pathText.Length > 1 ? pathText[1] : "");
                        break;
                    case "wait": Engine.Wait(float.Parse(parts[1], CultureInfo.InvariantCulture)); break;
                    case "screen": Console.Write(Engine.Screen()); break;
                    case "quit": return;
                    case "": break;
                    default: Console.WriteLine("unknown command: " + parts[0]); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.WriteLine("ok");
            if (Engine.HasQuit) return;
        }
    }
}
