using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesTheMainMenuWithTheManagersAwake()
        {
            World.Start();
            Assert.Equal("Main", Engine.CurrentScene);
            Assert.NotNull(GameObject.Find("MainMenu"));
            Assert.NotNull(Game.Instance);
            Assert.NotNull(Game.Difficulty.Settings);
            Assert.Equal(58, Application.targetFrameRate);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void DebugMenuStartRunsMainAtTheChosenFrameRate()
        {
            World.Start(new Options { DebugMenu = true });
            Assert.Equal("Preloader", Engine.CurrentScene);
            World.Run("click FPS30\nclick Start\nframes 1");
            Assert.Equal("Main", Engine.CurrentScene);
            Assert.Equal(30, Application.targetFrameRate);
        }
    }
}
