using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the player does, in a fresh world with its own prefs file.
    /// </summary>
    public static class World
    {
        public static string Start(Options options = null)
        {
            if (options == null) options = new Options();
            if (options.Prefs == null) options.Prefs = Path.GetTempFileName();
            Engine.Output = TextWriter.Null;
            Scenes.Start(options);
            return options.Prefs;
        }

        public static void Run(string commands)
        {
            foreach (string line in commands.Split('\n')) Commands.Run(line);
        }
    }
}
