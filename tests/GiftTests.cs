/*
 * Exercises the gift button's timer. The next gift time lives both in a static field and in
 * PlayerPrefs as ticks. Each claimed gift unlocks a locked bird, selects it and moves on to the
 * next interval, and pausing schedules a reminder notification that resuming cancels.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GiftTests
    {
        /// <summary>
        /// Puts the private static due time one second in the past so the gift is ready without
        /// waiting out its interval.
        /// </summary>
        private static void MakeDue()
        {
            World.SetStatic(typeof(AwardButton), "_nextTime", DateTime.Now.AddSeconds(-1));
        }

        [Fact]
        public void ADueGiftUnlocksOneBirdAndSchedulesTheNext()
        {
            World.Start();
            World.Run("wait 1");
            int locked = Game.CharacterShop.GetLockedCharacters().Count;
            // The start only scheduled the gift a minute ahead, so this click must change nothing.
            World.Run("click Gift");
            Assert.Equal(locked, Game.CharacterShop.GetLockedCharacters().Count);
            MakeDue();
            World.Run("frames 2\nclick Gift");
            Assert.Equal(locked - 1, Game.CharacterShop.GetLockedCharacters().Count);
            Assert.True(Game.CharacterShop.CurrentCharacter.IsUnlocked);
            Assert.NotEqual("BirdDefault", Game.CharacterShop.CurrentCharacter.name);
            // The start scheduled interval 0 (1 minute); the gift moves on to interval 1 (10 minutes).
            Assert.InRange((AwardButton.NextTime - DateTime.Now).TotalMinutes, 9.9, 10.01);
            Assert.Equal(AwardButton.NextTime.Ticks.ToString(), PlayerPrefs.GetString("Award.NextTime", ""));
        }

        [Fact]
        public void PastTheListsEndTheLastIntervalRepeatsForTheGiftAndItsReminder()
        {
            World.Start();
            World.Run("wait 1");
            // Interval index 7 lies past the list's end, so both the gift's next time and the
            // reminder at pause use the last interval: 60 minutes, or 3600 s.
            PlayerPrefs.SetInt("Award.CurrentInterval", 7);
            MakeDue();
            World.Run("frames 2\nclick Gift");
            Assert.InRange((AwardButton.NextTime - DateTime.Now).TotalMinutes, 59.9, 60.01);
            World.Run("pause");
            Assert.Contains("in 3600 s", string.Join("", UM_NotificationController.Instance.Scheduled.Values));
        }

        [Fact]
        public void AGiftDueAtStartShowsItsParticles()
        {
            // The second start gets the prefs returned by the first, and the test relies on it
            // reading the NextTime written between them, which is a minute overdue.
            string prefs = World.Start();
            World.Run("wait 1.1");
            Assert.Equal(0, Particles());
            PlayerPrefs.SetString("Award.NextTime", DateTime.Now.AddMinutes(-1).Ticks.ToString());
            World.Start(new Options { Prefs = prefs });
            World.Run("wait 1.1");
            Assert.True(Particles() > 0);
        }

        private static int Particles()
        {
            return Commands.Find("GiftParticles").GetComponent<ParticleSystem>().particleCount;
        }

        [Fact]
        public void PauseSchedulesTheGiftReminderAndResumeCancelsIt()
        {
            World.Start();
            World.Run("pause");
            Assert.Single(UM_NotificationController.Instance.Scheduled);
            Assert.Contains("Your gift is ready! in 60 s", string.Join("", UM_NotificationController.Instance.Scheduled.Values));
            World.Run("resume");
            Assert.Empty(UM_NotificationController.Instance.Scheduled);
        }
    }
}
