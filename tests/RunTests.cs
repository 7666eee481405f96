/*
 * Plays two runs end to end. Holding until game over must pass an obstacle, collect a coin and
 * store the best score. After Replay, the bird must be the Jumper's single child, at its position,
 * with its collider on.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RunTests
    {
        [Fact]
        public void ARunPassesAnObstacleCollectsACoinAndEndsAndTheNextRunFliesABirdThatCanBeHit()
        {
            World.Start();
            World.Play();
            World.Run("hold");
            World.UntilGameOver();
            int best = Game.Score.Current;
            Assert.True(best >= 1);
            Assert.True(Game.Money.Current >= 1);
            Assert.False(Game.Gameplay.IsPlaying);
            Assert.NotNull(GameObject.Find("ResultsMenu"));
            Assert.Equal(best, PlayerPrefs.GetInt("Score.Best", 0));

            // The second run holds after one second and flies for two before the bird is
            // inspected.
            World.Run("click Replay\nwait 1\nhold\nwait 2");
            Transform jumper = GameObject.Find("Jumper").transform;
            Assert.Equal(1, jumper.childCount);
            Assert.Equal(jumper.position, jumper.GetChild(0).position);
            Assert.True(jumper.GetChild(0).GetComponent<Collider2D>().enabled);
            World.UntilGameOver();
            Assert.True(Game.Score.Current >= 1);
            Assert.False(Game.Gameplay.IsPlaying);
            Assert.NotNull(GameObject.Find("ResultsMenu"));
            Assert.Empty(Engine.Errors);
        }
    }
}
