// The start: plays the Unity player's part. Loads the scene named on the command line (Menu by default), then runs
// one command a line from standard input (see Commands) and prints what the game logs.
using System;
using UnityEngine.Hosting;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            Player.LoadScene(args.Length > 0 ? args[0] : "Menu");
            Player.Frame();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Run(line))
                {
                    break;
                }
            }
            Player.Quit();
            return 0;
        }
    }
}
