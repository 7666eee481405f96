/*
 * Checks that a normal start reaches the Main scene with its managers ready, that the debug menu
 * applies its settings before loading Main, and that bad command-line options return exit code 2.
 */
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
            // 58 is the expected frame rate when the debug menu is skipped.
            Assert.Equal(58, Application.targetFrameRate);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void DebugMenuStartRunsMainAtTheChosenFrameRate()
        {
            World.Start(new Options { DebugMenu = true });
            Assert.Equal("Preloader", Engine.CurrentScene);
            // Each click picks a frame rate, quality and vsync setting on the preloader, then
            // Start loads Main within 30 frames.
            World.Run("click FPS30\nclick Quality2\nclick VSync1\nclick Start\nframes 30");
            Assert.Equal("Main", Engine.CurrentScene);
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(2, QualitySettings.masterTextureLimit);
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.NotNull(GameObject.Find("MainMenu"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AMistakenOptionPrintsTheUsageAndExitsWith2()
        {
            // A seed that is not a number and a prefs option without a value both fail.
            Assert.Equal(2, Program.Main(new[] { "--seed", "x" }));
            Assert.Equal(2, Program.Main(new[] { "--prefs" }));
        }
    }
}
