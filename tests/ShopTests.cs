/*
 * Tests the character shop by clicking through it and checking coins, unlock state, the selected
 * bird and the saved choice. Each World.Start gives a fresh prefs file unless Options.Prefs names
 * an earlier one.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        [Fact]
        public void BuyingALockedBirdPaysUnlocksSelectsAndFliesIt()
        {
            World.Start();
            Game.Money.Current = 150;
            World.Run("click Shop\nwait 1.5");
            // SortedCharacters[1] is the second bird, and the button suffixed #2 is expected to
            // buy it.
            CharacterShopItem red = Game.CharacterShop.SortedCharacters[1];
            Assert.False(red.IsUnlocked);
            Assert.Equal("clicked CharacterButton(Clone)#2", Commands.Click("CharacterButton(Clone)#2"));
            // 150 coins drop to 50, so this bird costs 100; with 99 the next test buys nothing.
            Assert.Equal(50, Game.Money.Current);
            Assert.True(red.IsUnlocked);
            Assert.Same(red, Game.CharacterShop.CurrentCharacter);
            // Closes the shop and returns to the main menu so that World.Play starts the run with
            // the bird just bought.
            World.Run("click Close\nwait 0.5\nclick Back\nwait 1.5");
            World.Play();
            Assert.StartsWith("BirdRed", Game.Hero.Image.name);
        }

        [Fact]
        public void TooFewCoinsBuyNothing()
        {
            World.Start();
            Game.Money.Current = 99;
            World.Run("click Shop\nwait 1.5\nclick CharacterButton(Clone)#2");
            Assert.Equal(99, Game.Money.Current);
            Assert.False(Game.CharacterShop.SortedCharacters[1].IsUnlocked);
            Assert.Equal("BirdDefault", Game.CharacterShop.CurrentCharacter.name);
        }

        [Fact]
        public void AnUnknownSavedBirdFallsBackToTheFirst()
        {
            string prefs = World.Start();
            PlayerPrefs.SetString("CharacterShop.Current", "BirdNobody");
            PlayerPrefs.Save();
            World.Start(new Options { Prefs = prefs });
            // An unknown saved name falls back to index 0, not to null.
            Assert.Same(Game.CharacterShop.SortedCharacters[0], Game.CharacterShop.CurrentCharacter);
        }
    }
}
