/*
 * Reads the volumes of the sound and music sources to check the sound switch, its persistence
 * across a restart, and how AdvVolume scales them.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SoundTests
    {
        /// <summary>
        /// Finds the object by name each call, so it sees the sources of whichever world is
        /// current.
        /// </summary>
        private static AudioSource Source(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }

        [Fact]
        public void SoundOffMutesEffectsAndMusicAndIsKept()
        {
            string prefs = World.Start();
            World.Run("wait 1.5");
            Assert.True(Source("MusicManager").volume > 0);
            World.Run("click Sound\nframes 1");
            Assert.Equal(0f, Source("SoundManager").volume);
            Assert.Equal(0f, Source("MusicManager").volume);
            // Writes prefs to the file so the restart on the same path reads the sound-off
            // setting.
            PlayerPrefs.Save();
            World.Start(new Options { Prefs = prefs });
            World.Run("wait 1.5");
            Assert.False(Game.Sound.IsOn);
            Assert.Equal(0f, Source("MusicManager").volume);
        }

        [Fact]
        public void MusicVolumeIsTheThemesTimesAdvVolume()
        {
            World.Start();
            World.Run("wait 1.5");
            // Music starts at 0.8; AdvVolume 0.5 halves it to 0.4, and effects read 0.25.
            Assert.Equal(0.8f, Source("MusicManager").volume, 3);
            Game.Sound.AdvVolume = 0.5f;
            Assert.Equal(0.4f, Source("MusicManager").volume, 3);
            Assert.Equal(0.25f, Source("SoundManager").volume, 3);
        }
    }
}
