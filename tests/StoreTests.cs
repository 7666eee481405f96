/*
 * Checks in-app purchases: paid answers add coins or turn ads off, while unpaid clicks and an
 * empty restore change nothing.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        [Fact]
        public void APaidStarPackAddsItsCoins()
        {
            World.Start();
            World.Run("click Stars\nwait 1.5");
            // Answers the purchase as paid directly, without clicking a pack.
            UM_InAppPurchaseManager.Instance.AnswerPaid(MobileId.InAppStars500);
            Assert.Equal(500, Game.Money.Current);
        }

        [Fact]
        public void AnUnpaidAnswerAddsNothing()
        {
            World.Start();
            World.Run("click Stars\nwait 1.5");
            // The click alone, with no paid answer, must leave the coins at 0 after a second.
            Assert.Equal("clicked Stars500", Commands.Click("Stars500"));
            World.Run("wait 1");
            Assert.Equal(0, Game.Money.Current);
        }

        [Fact]
        public void APaidNoAdsTurnsAdsOff()
        {
            World.Start();
            Assert.False(HeyzapManager.IsAdsDisabled);
            UM_InAppPurchaseManager.Instance.AnswerPaid(MobileId.InAppNoAds);
            Assert.True(HeyzapManager.IsAdsDisabled);
        }

        [Fact]
        public void AndroidRestoreWithNoPurchaseAnnouncesNothing()
        {
            World.Start();
            int announced = 0;
            // Counts purchase success events so the restore can be shown to raise none.
            Game.InApp.PurchaseSuccsessEvent += delegate { announced++; };
            World.Run("click Stars\nwait 1.5\nclick Restore\nwait 0.5");
            Assert.Equal(0, announced);
            Assert.False(HeyzapManager.IsAdsDisabled);
        }
    }
}
