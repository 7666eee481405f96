/*
 * Plays the game over and over through the World driver and checks the ads. Five game overs make a
 * rewarded video available that pays ten coins, the sixth shows an interstitial, and the no-ads
 * purchase keeps banners and interstitials out of the output.
 */
using System.IO;
using Heyzap;
using Player;
using Xunit;

namespace Tests
{
    public class AdsTests
    {
        /// <summary>
        /// Ends count runs: the first starts with World.Play and each later one with Replay, each
        /// given 6 s to end. For count 5 that is one start and four replays, so PlayCount reads 5.
        /// </summary>
        private static void GameOvers(int count)
        {
            World.Play();
            World.Run("wait 6");
            for (int i = 1; i < count; i++) World.Run("click Replay\nwait 6");
        }

        [Fact]
        public void FiveGameOversOfferTheVideoThatPaysTenCoins()
        {
            World.Start();
            GameOvers(5);
            Assert.Equal(5, Game.Gameplay.PlayCount);
            Assert.True(Game.Advertising.IsRewardedVideoAvaliable());
            int money = Game.Money.Current;
            Assert.Equal("clicked Video", Commands.Click("Video"));
            Assert.Equal(money + 10, Game.Money.Current);
        }

        [Fact]
        public void TheSixthGameOverShowsAnInterstitial()
        {
            World.Start();
            GameOvers(5);
            StringWriter output = World.Capture();
            World.Run("click Replay\nwait 6");
            Assert.Contains("interstitial shown", output.ToString());
        }

        [Fact]
        public void WithAdsOffNoBannerNorInterstitial()
        {
            World.Start();
            UM_InAppPurchaseManager.Instance.AnswerPaid(MobileId.InAppNoAds);
            StringWriter output = World.Capture();
            GameOvers(6);
            Assert.Equal(6, Game.Gameplay.PlayCount);
            Assert.DoesNotContain("banner shown", output.ToString());
            Assert.DoesNotContain("interstitial", output.ToString());
        }
    }
}
