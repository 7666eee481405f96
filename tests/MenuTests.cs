/*
 * Checks menu switching: a click while a switch runs is refused, only the new menu remains once
 * the switch ends, and the money panel slides out only when the two menus differ in kind.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void ASwitchBlocksClicksAndLeavesOnlyTheNewMenu()
        {
            World.Start();
            World.Run("wait 1");
            Assert.Equal("clicked Stars", Commands.Click("Stars"));
            Assert.Equal("click blocked: Shop", Commands.Click("Shop"));
            World.Run("wait 1");
            Assert.Equal(new[] { "StarShopMenu" }, Scenes.Menus.Where(m => GameObject.Find(m) != null).ToArray());
            Assert.Equal("clicked Back", Commands.Click("Back"));
        }

        [Fact]
        public void TheMoneyPanelSlidesOnlyBetweenMenusOfDifferentKinds()
        {
            World.Start();
            World.Run("wait 1");
            RectTransform panel = (RectTransform)GameObject.Find("MoneyPanel").transform;
            float hidden = panel.anchoredPosition.x;
            // A switch back while the panel still slides in ends it at its hidden spot all the same.
            World.Run("click Stars\nwait 0.5\nclick Back\nwait 1.5");
            Assert.Equal(hidden, panel.anchoredPosition.x, 1);
            // Play leaves the panel hidden while Tutorial moves it 300 units left of its hidden x,
            // so Play counts as the same kind as the start menu and Tutorial as another kind.
            World.Run("click Play\nwait 1.5");
            Assert.Equal(hidden, panel.anchoredPosition.x, 1);
            World.Run("click Tutorial\nwait 1.5");
            Assert.Equal(hidden - 300, panel.anchoredPosition.x, 1);
        }
    }
}
