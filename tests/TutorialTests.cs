/*
 * Checks that the first play waits on the tutorial until it is tapped and that a restart on the
 * same prefs skips it.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        [Fact]
        public void TheFirstPlayWaitsForTheTutorialTapOnce()
        {
            string prefs = World.Start();
            World.Run("click Play\nwait 1");
            Assert.NotNull(GameObject.Find("Tutorial"));
            Game.Score.IncrementScore();
            World.Run("frames 2");
            // The point added before the tutorial tap is not counted.
            Assert.Equal(0, Game.Score.Current);
            World.Run("click Tutorial\nframes 1");
            Game.Score.IncrementScore();
            World.Run("frames 2");
            Assert.Equal(1, Game.Score.Current);
            World.Run("wait 1");
            Assert.NotNull(GameObject.Find("GameMenu"));
            // Saving prefs before restarting on the same path keeps the record that the tutorial
            // was done.
            PlayerPrefs.Save();
            World.Start(new Options { Prefs = prefs });
            World.Run("click Play\nwait 1");
            Assert.Null(GameObject.Find("Tutorial"));
            Assert.NotNull(GameObject.Find("GameMenu"));
        }
    }
}
