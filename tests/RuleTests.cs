/*
 * Checks rules below the screens. These cover the circular field's polar conversions and
 * seam-aware distances, money clamping and its change event, tweens with delay, easing, loops,
 * stopping, time scale and axis masks, and delayed calls and random ranges. Each test starts a
 * fresh world and drives time with Engine.Run.
 */
using System.Collections.Generic;
using System.Linq;
using DorvoRa;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        #region Field and money
        [Fact]
        public void FieldConvertsPolarAndBackMeasuresAcrossTheSeamAndScalesASecondField()
        {
            World.Start();
            FieldManager field = Game.Field;
            // Distance 0 lands at the top of the circle, at x 0 and y 3000, and a positive
            // distance moves to the right.
            Vector3 top = field.ToCartesian(0);
            Assert.Equal(3000f, top.y, 2);
            Assert.Equal(0f, top.x, 2);
            Vector2 back = field.ToPolar(field.ToCartesian(1000, 50));
            Assert.Equal(1000f, back.x, 1);
            Assert.Equal(50f, back.y, 1);
            Assert.True(field.ToCartesian(1000).x > 0);
            // DeltaDistance(a, b) gives a minus b taken the short way round: (L - 100) - 100 = L -
            // 200 wraps to -200, and 100 - (L - 100) wraps to 200.
            Assert.Equal(-200f, field.DeltaDistance(field.WorldLength - 100, 100), 1);
            Assert.Equal(200f, field.DeltaDistance(100, field.WorldLength - 100), 1);
            FieldManager second = Engine.AllGameObjects().First(o => o.name == "TopFieldSurface").GetComponent<FieldManager>();
            Assert.Equal(1.5f, second.ScaleFromMainField, 3);
            Assert.Equal(1f, field.ScaleFromMainField, 3);
        }

        [Fact]
        public void MoneyClampsAtZeroAndTheSameValueRaisesNoEvent()
        {
            World.Start();
            int events = 0;
            Game.Money.MoneyChangedEvent += delegate { events++; };
            // Setting the same value twice raises one event; -5 then clamps to 0, is saved to
            // PlayerPrefs and raises the second event.
            Game.Money.Current = 30;
            Game.Money.Current = 30;
            Assert.Equal(1, events);
            Game.Money.Current = -5;
            Assert.Equal(0, Game.Money.Current);
            Assert.Equal(0, PlayerPrefs.GetInt("Money.Current", -1));
            Assert.Equal(2, events);
        }
        #endregion

        #region Tweens
        private static Transform Target(Vector3 position)
        {
            World.Start();
            Transform t = new GameObject("Tweened").transform;
            t.localPosition = position;
            return t;
        }

        private static TweenSettings<Vector3> ToTen()
        {
            return new TweenSettings<Vector3> { StartValue = Vector3.zero, EndValue = new Vector3(10, 0, 0), Duration = 1 };
        }

        [Fact]
        public void ATweenWaitsItsDelayEasesAndEndsAfterItsDuration()
        {
            Transform t = Target(new Vector3(-1, 0, 0));
            TweenSettings<Vector3> settings = ToTen();
            settings.Delay = 0.5f;
            settings.Easing = Ease.InQuad;
            int completed = 0;
            settings.OnComplete = delegate { completed++; };
            Tweener<Vector3> tween = t.TweenLocalPosition(settings);
            // Without Prepare the object keeps its own x of -1 until the delay ends.
            Assert.Equal(-1f, t.localPosition.x);
            Engine.Run(0.45f);
            Assert.Equal(-1f, t.localPosition.x);
            // After 1 s the 0.5 s delay is spent and half the duration is gone. InQuad gives 0.5
            // squared = 0.25 of the way, so x is near 2.5, and the tolerance covers frame steps.
            Engine.Run(0.55f);
            Assert.Equal(2.5f, t.localPosition.x, 0.4f);
            Assert.True(tween.IsPlaying);
            // At 1.6 s the tween is past its 1.5 s end, holds the end value and has completed
            // exactly once.
            Engine.Run(0.6f);
            Assert.Equal(10f, t.localPosition.x, 3);
            Assert.False(tween.IsPlaying);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void AnEndlessPingPongKeepsGoingBackAndForth()
        {
            Transform t = Target(Vector3.zero);
            TweenSettings<Vector3> settings = ToTen();
            settings.LoopCount = -1;
            settings.LoopType = LoopType.PingPong;
            Tweener<Vector3> tween = t.TweenLocalPosition(settings);
            // With a 1 s leg, 1.5 s is halfway back from 10, giving 5. At 10.25 s the 2 s cycle of
            // two legs is 0.25 s into the forward leg, giving 2.5.
            Engine.Run(1.5f);
            Assert.Equal(5f, t.localPosition.x, 0.4f);
            Engine.Run(8.75f);
            Assert.Equal(2.5f, t.localPosition.x, 0.4f);
            Assert.True(tween.IsPlaying);
        }

        [Theory]
        [InlineData(0f, 0f)]
        [InlineData(-1f, 5f)]
        public void StopPutsTheTweenAtAPositionOrLeavesIt(float position, float x)
        {
            Transform t = Target(Vector3.zero);
            Tweener<Vector3> tween = t.TweenLocalPosition(ToTen());
            Engine.Run(0.5f);
            // Stop(0) sets the start value, while Stop(-1) leaves x at 5, halfway; the further 0.3
            // s shows that nothing moves after stopping.
            tween.Stop(position);
            Engine.Run(0.3f);
            Assert.Equal(x, t.localPosition.x, 0.4f);
            Assert.False(tween.IsPlaying);
        }

        [Fact]
        public void ATimeScaleChangedWhileRunningTakesEffect()
        {
            Transform t = Target(Vector3.zero);
            Tweener<Vector3> tween = t.TweenLocalPosition(ToTen());
            Engine.Run(0.25f);
            // At 0.25 s x is 2.5; doubling the time scale makes the next 0.25 s count as 0.5,
            // reaching 0.75 of the way, so x is 7.5.
            tween.Settings.TimeScale = 2;
            Engine.Run(0.25f);
            Assert.Equal(7.5f, t.localPosition.x, 0.4f);
        }

        [Fact]
        public void PrepareAppliesTheStartAtOnceAndAffectAxisLeavesTheOthers()
        {
            Transform t = Target(new Vector3(-3, 7, 3));
            TweenSettings<Vector3> settings = ToTen();
            settings.StartValue = new Vector3(4, 4, 4);
            settings.Delay = 1;
            settings.Prepare = true;
            settings.AffectAxis = AffectAxis.X;
            t.TweenLocalPosition(settings);
            // Prepare writes the start value at once despite the 1 s delay, but only on x, leaving
            // y at 7 and z at 3; after the delay plus the duration, x ends at 10.
            Assert.Equal(new Vector3(4, 7, 3), t.localPosition);
            Engine.Run(2.1f);
            Assert.Equal(new Vector3(10, 7, 3), t.localPosition);
        }

        [Fact]
        public void ATweenEndsWithItsObject()
        {
            Transform t = Target(Vector3.zero);
            TweenSettings<Vector3> settings = ToTen();
            int completed = 0;
            settings.OnComplete = delegate { completed++; };
            Tweener<Vector3> tween = t.TweenLocalPosition(settings);
            Engine.Run(0.2f);
            // Destroying the object mid-tween stops the tween without calling OnComplete and
            // without logging errors.
            Object.Destroy(t.gameObject);
            Engine.Run(1.5f);
            Assert.False(tween.IsPlaying);
            Assert.Equal(0, completed);
            Assert.Empty(Engine.Errors);
        }
        #endregion

        #region Delayed calls and ranges
        [Fact]
        public void DelayedCallRunsAfterTheDelayOrRandomlyWithinIt()
        {
            World.Start();
            float start = Time.time;
            List<float> random = new List<float>();
            float exact = -1;
            // Passing false runs the call after exactly the delay. The ten default calls fall at
            // random times within the delay, so all of them have run by 1.1 s and their times
            // differ.
            Game.DelayedCall(delegate { exact = Time.time - start; }, 1, false);
            for (int i = 0; i < 10; i++) Game.DelayedCall(delegate { random.Add(Time.time - start); }, 1);
            Engine.Run(0.9f);
            Assert.Equal(-1f, exact);
            Engine.Run(0.2f);
            Assert.InRange(exact, 0.99f, 1.05f);
            Assert.Equal(10, random.Count);
            Assert.True(random.Distinct().Count() > 3);
        }

        [Fact]
        public void RangesKeepTheirBounds()
        {
            World.Start();
            HashSet<int> minMaxInt = new HashSet<int>(), rangeInt = new HashSet<int>(), rangeIntMax = new HashSet<int>();
            // RandomInclude and RandomIncludeMax reach the maximum, while Random on RangeInt stops
            // below it. NextRandomCumulative adds a step within the bounds to a running total kept
            // in CurrentRandom.
            MinMaxInt a = new MinMaxInt { Min = 2, Max = 4 };
            RangeInt b = new RangeInt { Min = 1, Max = 3 };
            MinMaxFloat c = new MinMaxFloat { Min = 1, Max = 2 };
            RangeFloat d = new RangeFloat { Min = -1, Max = 1 };
            float previous = 0;
            for (int i = 0; i < 500; i++)
            {
                minMaxInt.Add(a.RandomInclude());
                rangeInt.Add(b.Random());
                rangeIntMax.Add(b.RandomIncludeMax());
                Assert.InRange(c.Random(), 1f, 2f);
                Assert.InRange(d.Random(), -1f, 1f);
                float total = c.NextRandomCumulative();
                Assert.InRange(total - previous, 1f, 2f);
                Assert.Equal(total, c.CurrentRandom);
                previous = total;
            }
            Assert.Equal(new[] { 2, 3, 4 }, minMaxInt.OrderBy(v => v));
            Assert.Equal(new[] { 1, 2 }, rangeInt.OrderBy(v => v));
            Assert.Equal(new[] { 1, 2, 3 }, rangeIntMax.OrderBy(v => v));
        }
        #endregion
    }
}
