// The start: does Unity's part for the game's scripts. Builds the scenes, then runs the commands
// typed on standard input, one a line.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        private const string Usage = "usage: Player [--platform Android|IPhonePlayer|WindowsPlayer] [--language NAME] [--debug-menu] [--cheats] [--no-settings-asset] [--seed N] [--prefs FILE] [--scene Samples]";

        public static int Main(string[] args)
        {
            Options options = new Options { Prefs = "player.prefs" };
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--platform": options.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i], true); break;
                        case "--language": options.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true); break;
                        case "--debug-menu": options.DebugMenu = true; break;
                        case "--cheats": options.Cheats = true; break;
                        case "--no-settings-asset": options.SettingsAsset = false; break;
                        case "--seed": options.Seed = int.Parse(args[++i]); break;
                        case "--prefs": options.Prefs = args[++i]; break;
                        case "--scene": options.Scene = args[++i]; break;
                        default:
                            Console.WriteLine(Usage);
                            return 2;
                    }
                }
            }
            catch (SystemException)
            {
                Console.WriteLine(Usage);
                return 2;
            }
            Scenes.Start(options);
            if (Engine.Errors.Count > 0)
            {
                Console.WriteLine("the start stopped: " + Engine.Errors[0].Split('\n')[0]);
                return 1;
            }
            Console.WriteLine("scene " + Engine.CurrentScene + " loaded; " + Commands.Help);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Commands.Run(line)) break;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.GetType().Name + ": " + e.Message);
                }
            }
            return 0;
        }
    }
}
