using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PathologicalGames;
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

        /// <summary>Play from the main menu, through the tutorial on a first launch.</summary>
        public static void Play()
        {
            Run("click Play\nwait 1");
            if (Commands.Find("Tutorial") != null) Run("click Tutorial\nwait 1");
        }

        /// <summary>Game time, a second at a time, until the run ends; a minute at most.</summary>
        public static void UntilGameOver()
        {
            for (int i = 0; i < 60 && Game.Gameplay.IsPlaying; i++) Run("wait 1");
        }

        public static void SetScore(int score)
        {
            typeof(ScoreManager).GetProperty("Current").SetValue(Game.Score, score);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static void SetStatic(System.Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }

        /// <summary>The instances a pool has spawned and not despawned.</summary>
        public static List<Transform> Spawned(SpawnPool pool)
        {
            List<Transform> spawned = new List<Transform>();
            foreach (object item in (IEnumerable)SceneKit.Get(pool, "_items"))
                if ((bool)SceneKit.Get(item, "Spawned")) spawned.Add((Transform)SceneKit.Get(item, "Instance"));
            return spawned;
        }

        public static StringWriter Capture()
        {
            StringWriter output = new StringWriter();
            Engine.Output = output;
            return output;
        }
    }
}
