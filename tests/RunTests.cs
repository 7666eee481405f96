using UnityEngine;
using Xunit;

namespace Tests
{
    public class RunTests
    {
        [Fact]
        public void ARunPassesAnObstacleCollectsACoinAndEnds()
        {
            World.Start();
            World.Play();
            World.Run("hold\nwait 6");
            Assert.True(Game.Score.Current >= 1);
            Assert.True(Game.Money.Current >= 1);
            Assert.False(Game.Gameplay.IsPlaying);
            Assert.NotNull(GameObject.Find("ResultsMenu"));
            Assert.Equal(Game.Score.Current, PlayerPrefs.GetInt("Score.Best", 0));
            Assert.Empty(Engine.Errors);
        }
    }
}
