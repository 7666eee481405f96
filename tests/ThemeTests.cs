using Player;
using Xunit;

namespace Tests
{
    public class ThemeTests
    {
        [Fact]
        public void CrossingAStepSwapsTheThemeAndItsScenery()
        {
            World.Start(new Options { Cheats = true });
            World.Run("key I");
            World.Play();
            World.Run("hold\nwait 1");
            Decorator rainy = Game.Decoration.CurrentDecorator;
            Assert.Equal(DecorationType.Rainy, rainy.Type);
            Assert.NotEmpty(World.Spawned(rainy.Pool));
            for (int i = 0; i < 5; i++) Game.Score.IncrementScore();
            World.Run("frames 2");
            Assert.Equal(DecorationType.Rainy, Game.Decoration.CurrentDecorator.Type);
            World.Run("wait 1.2");
            Decorator night = Game.Decoration.CurrentDecorator;
            Assert.Equal(DecorationType.Night, night.Type);
            World.Run("wait 1");
            Assert.NotEmpty(World.Spawned(night.Pool));
            Assert.True(World.Spawned(night.Pool).TrueForAll(t => t.gameObject.activeInHierarchy));
            Assert.Empty(World.Spawned(rainy.Pool));
        }

        [Theory]
        [InlineData(1, 0, 1)]
        [InlineData(1, 10, 2)]
        [InlineData(2, 5, 0)]
        [InlineData(2, 15, 2)]
        public void StepZeroIsTheBirdsThemeAndTheOthersSkipIt(int bird, int score, int expected)
        {
            World.Start();
            Game.CharacterShop.CurrentCharacter = Game.CharacterShop.SortedCharacters[bird];
            World.SetScore(score);
            Assert.Equal(expected, World.Call(Game.Decoration, "DecorationFormula"));
        }
    }
}
