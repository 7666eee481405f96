/*
 * Loads the Samples scene and checks that after one second MoveSample sits between -2 and 0 on x,
 * with no errors logged.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SamplesTests
    {
        [Fact]
        public void TheMoveSampleMovesWithinTwoUnits()
        {
            World.Start(new Options { Scene = "Samples" });
            World.Run("wait 1");
            float x = GameObject.Find("MoveSample").transform.position.x;
            Assert.True(x > -2f && x <= 0f, "x " + x);
            Assert.Empty(Engine.Errors);
        }
    }
}
