/*
 * Plays through theme steps with a cheat and checks that each swap spawns the new scenery and
 * clears the old. It also checks where the ground, moon and fireflies end up, and which step
 * DecorationFormula gives for each bird and score.
 */
using System.Collections.Generic;
using System.IO;
using Player;
using UnityEngine;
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
            // Five points reach the next step, but two frames later the theme is still rainy; the
            // swap only shows after the 1.2 second wait.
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
            // The new ground has risen in the old one's place, turned with the camera.
            Transform ground = Game.Decoration.Ground.transform;
            Assert.True(ground.localRotation == Quaternion.identity);
            Assert.Equal(new Vector2(0, -300), (Vector2)ground.localPosition);
            Assert.Single(ground.parent.GetComponentsInChildren<Transform>(), t => t.name == "Ground");
            // The moon must lie between 100 and 1000 units from the camera in the x-y plane.
            Vector3 moon = GameObject.Find("Moon(Clone)").transform.position - Camera.main.transform.position;
            Assert.InRange(new Vector2(moon.x, moon.y).magnitude, 100f, 1000f);
            // The night's fireflies are turned off, not despawned, and its events list only what is still spawned.
            StringWriter output = World.Capture();
            World.Run("wait 3");
            // Tops the score up to 10 from wherever it reached, to cross into lava.
            for (int i = Game.Score.Current; i < 10; i++) Game.Score.IncrementScore();
            World.Run("wait 3");
            Assert.Equal(DecorationType.Lava, Game.Decoration.CurrentDecorator.Type);
            Assert.Null(GameObject.Find("Fireflies"));
            Assert.DoesNotContain("not despawned", output.ToString());
            // Reads each night spawner's private list by reflection and requires every entry to
            // still be spawned in the night pool.
            foreach (EventObjectSpawner events in night.GetComponentsInChildren<EventObjectSpawner>())
                Assert.All((List<GameObject>)SceneKit.Get(events, "_spawnedList"), o => Assert.True(night.Pool.IsSpawned(o.transform)));
        }

        /// <summary>
        /// Rows give bird index, score and expected step: bird 1 gets step 1 at score 0 and 2 at
        /// 10; bird 2 gets 0 at 5 and 2 at 15.
        /// </summary>
        [Theory]
        [InlineData(1, 0, 1)]
        [InlineData(1, 10, 2)]
        [InlineData(2, 5, 0)]
        [InlineData(2, 15, 2)]
        public void StepZeroIsTheBirdsThemeAndTheOthersSkipIt(int bird, int score, int expected)
        {
            World.Start();
            Game.CharacterShop.CurrentCharacter = Game.CharacterShop.SortedCharacters[bird];
            // Sets the score through reflection, without going through IncrementScore.
            World.SetScore(score);
            // DecorationFormula is called by name through reflection, so it may be non-public.
            Assert.Equal(expected, World.Call(Game.Decoration, "DecorationFormula"));
        }
    }
}
