/*
 * Runs an invincible bird through the level and checks the spawned scenery and obstacles. Rainy
 * clouds take varied depths, floating obstacles bob in height at a fixed spot near the camera, and
 * mover obstacles shift their local position.
 */
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SceneryTests
    {
        [Fact]
        public void MoversMoveTheirObstaclesAndSceneryTakesRandomPlacement()
        {
            World.Start(new Options { Cheats = true });
            World.Run("key I");
            World.Play();
            World.Run("hold\nwait 2");
            List<float> z = World.Spawned(PoolManager.Pools["Rainy"]).Where(t => t.name.StartsWith("Cloud")).Select(t => t.position.z).ToList();
            Assert.True(z.Count >= 2);
            Assert.All(z, v => Assert.InRange(v, 10f, 50f));
            Assert.True(z.Distinct().Count() > 1);
            // After twenty score points, the loop scans the obstacle pool every 0.5 s, for at most
            // 60 steps or 30 s, until one spawned obstacle has a Jumper and one has an
            // ObstacleMover child.
            for (int i = 0; i < 20; i++) Game.Score.IncrementScore();
            Transform floating = null, mover = null;
            for (int i = 0; i < 60 && (floating == null || mover == null); i++)
            {
                World.Run("wait 0.5");
                // Both are cleared on each pass, so they come from the same, latest scan.
                floating = mover = null;
                foreach (Transform t in World.Spawned(PoolManager.Pools["Obstacles"]))
                {
                    if (t.GetComponent<Jumper>() != null) floating = t;
                    if (t.GetComponentInChildren<ObstacleMover>() != null) mover = t.GetComponentInChildren<ObstacleMover>().transform;
                }
            }
            Assert.True(Game.Gameplay.IsPlaying);
            Vector2 floatingAt = Game.Field.ToPolar(floating.position);
            Vector3 moverAt = mover.localPosition;
            // A floating obstacle bobs where the generator placed it, within the spawned stretch
            // around the camera.
            Assert.InRange(Game.Field.DeltaDistance(floatingAt.x, Game.Field.CameraPosition), -1700f, 1700f);
            World.Run("wait 0.3");
            // Over 0.3 s the floating obstacle keeps its distance within 0.5 while its height
            // changes, staying between 149 and 381.
            Assert.Equal(floatingAt.x, Game.Field.ToPolar(floating.position).x, 0.5f);
            Assert.NotEqual(floatingAt.y, Game.Field.ToPolar(floating.position).y);
            Assert.NotEqual(moverAt, mover.localPosition);
            Assert.InRange(Game.Field.ToPolar(floating.position).y, 149f, 381f);
            Assert.InRange(mover.localPosition.x, -250.1f, 250.1f);
        }
    }
}
