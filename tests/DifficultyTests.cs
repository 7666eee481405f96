/*
 * Checks how score drives difficulty. Crossing a score entry raises the bird and camera speeds,
 * scores between entries interpolate and scores past the last hold it, and random obstacle picks
 * skip locked kinds and keep their weights. Without the asset, the settings load from streaming
 * assets on Windows but fail on Android.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DifficultyTests
    {
        [Fact]
        public void CrossingAnEntryInARunSpeedsUp()
        {
            World.Start(new Options { Cheats = true });
            World.Run("key I");
            World.Play();
            Assert.Equal(1f, Game.Difficulty.BirdHorizontalSpeed);
            // Raising the score a point per frame inside a live run, with the cheat keeping the
            // bird alive, lets the difficulty see each new score; at 20 both speeds read 1.2.
            while (Game.Score.Current < 20) { Game.Score.IncrementScore(); World.Run("frames 1"); }
            World.Run("frames 1");
            Assert.True(Game.Gameplay.IsPlaying);
            Assert.Equal(1.2f, Game.Difficulty.BirdHorizontalSpeed, 3);
            Assert.Equal(1.2f, Game.Difficulty.CameraSpeed, 3);
        }

        [Theory]
        [InlineData(35, 1.35f, 1.28f)]
        [InlineData(80, 1.5f, 1.4f)]
        public void SpeedsInterpolateAndHoldTheLastEntry(int score, float horizontal, float vertical)
        {
            World.Start();
            World.SetScore(score);
            Assert.Equal(horizontal, Game.Difficulty.BirdHorizontalSpeed, 3);
            Assert.Equal(vertical, Game.Difficulty.BirdVerticalSpeed, 3);
        }

        [Fact]
        public void LockedObstaclesAreNeverPickedAndWeightsHold()
        {
            World.Start();
            World.SetScore(5);
            Dictionary<string, int> counts = new Dictionary<string, int>();
            // 5000 draws keep the share of Spike within 0.04 of 0.6 with high likelihood, so the
            // test rarely fails by chance.
            for (int i = 0; i < 5000; i++)
            {
                string name = Game.Difficulty.GetRandomObstacleName();
                counts[name] = counts.ContainsKey(name) ? counts[name] + 1 : 1;
            }
            Assert.Equal(new[] { "Floating", "Spike" }, counts.Keys.OrderBy(k => k).ToArray());
            Assert.InRange(counts["Spike"] / 5000f, 0.56f, 0.64f);
        }

        [Fact]
        public void WithoutTheAssetWindowsReadsStreamingAssetsAndAndroidFails()
        {
            World.Start(new Options { SettingsAsset = false, Platform = RuntimePlatform.WindowsPlayer });
            Assert.Equal(100, Game.Difficulty.Settings.BirdsCost);
            Assert.Empty(Engine.Errors);
            World.Start(new Options { SettingsAsset = false, Platform = RuntimePlatform.Android });
            Assert.Contains(Engine.Errors, e => e.Contains("Settings file not specified"));
        }
    }
}
