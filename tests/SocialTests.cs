/*
 * Checks that a finished run reports its score and only the achievements it reached to the game
 * service singleton, and that nothing is recorded before the service has connected.
 */
using Xunit;

namespace Tests
{
    public class SocialTests
    {
        [Fact]
        public void ARunReportsItsScoreAndReachedAchievements()
        {
            World.Start();
            World.Play();
            for (int i = 0; i < 20; i++) Game.Score.IncrementScore();
            // One frame and six seconds of game time with no input are enough for the run to end.
            World.Run("frames 1\nwait 6");
            Assert.False(Game.Gameplay.IsPlaying);
            UM_GameServiceManager service = SA_Singleton<UM_GameServiceManager>.Instance;
            Assert.Equal(Game.Score.Current, service.Scores[MobileId.LeaderboardDistance]);
            // With at least 20 points, the 20 achievement must be present and the 50 one absent.
            Assert.True(Game.Score.Current >= 20);
            Assert.Contains(MobileId.AchievementDistance20, service.Achievements);
            Assert.DoesNotContain(MobileId.AchievementDistance50, service.Achievements);
        }

        [Fact]
        public void NothingIsSubmittedBeforeTheConnection()
        {
            World.Start();
            Game.Social.ReportScore(5);
            Game.Social.SubmitAchievement(MobileId.AchievementDistance20);
            UM_GameServiceManager service = SA_Singleton<UM_GameServiceManager>.Instance;
            Assert.Empty(service.Scores);
            Assert.Empty(service.Achievements);
            // After 0.6 seconds the connection is up, so the same report is now recorded.
            World.Run("wait 0.6");
            Game.Social.ReportScore(5);
            Assert.Equal(5, service.Scores[MobileId.LeaderboardDistance]);
        }
    }
}
