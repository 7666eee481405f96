using Player;
using Xunit;

namespace Tests
{
    public class CheatTests
    {
        [Fact]
        public void InvincibleBirdFliesThroughObstacles()
        {
            World.Start(new Options { Cheats = true });
            World.Run("key I");
            World.Play();
            World.Run("hold\nwait 15"); // without the cheat this run dies by 6 s (RunTests)
            Assert.True(Game.Gameplay.IsPlaying);
            Assert.True(Game.Score.Current >= 3);
        }
    }
}
