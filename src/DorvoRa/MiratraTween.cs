// The tween library's entry points: extension methods that build a Tweener for a target and play it.
using UnityEngine;
using UnityEngine.UI;

namespace DorvoRa
{
    public static class MiratraTween
    {
        #region Generic
        /// <summary>
        /// Runs time and callbacks only; the value goes to OnExecute.
        /// </summary>
        public static Tweener<T> Tween<T>(this Component target, TweenSettings<T> settings)
        {
            return Create(target, settings, null);
        }

        public static Tweener<T> Tween<TC, T>(this TC target, TweenSettings<T> settings) where TC : Component
        {
            return Create(target, settings, null);
        }
        #endregion

        #region Transforms
        public static Tweener<Vector3> TweenLocalPosition(this Transform target, TweenSettings<Vector3> settings)
        {
            return Create(target, settings, delegate(Vector3 value)
            {
                target.localPosition = settings.AffectAxis.Apply(target.localPosition, value);
            });
        }

        public static Tweener<Vector3> TweenLocalScale(this Transform target, TweenSettings<Vector3> settings)
        {
            return Create(target, settings, delegate(Vector3 value)
            {
                target.localScale = settings.AffectAxis.Apply(target.localScale, value);
            });
        }

        /// <summary>
        /// Euler angles interpolated as vectors, so 0..360 on z is a full turn.
        /// </summary>
        public static Tweener<Vector3> TweenLocalRotation(this Transform target, TweenSettings<Vector3> settings)
        {
            return Create(target, settings, delegate(Vector3 value)
            {
                target.localRotation = Quaternion.Euler(settings.AffectAxis.Apply(target.localEulerAngles, value));
            });
        }

        /// <summary>
        /// Tweens the anchored position.
        /// </summary>
        public static Tweener<Vector2> TweenRectPosition(this RectTransform target, TweenSettings<Vector2> settings)
        {
            return Create(target, settings, delegate(Vector2 value)
            {
                target.anchoredPosition = settings.AffectAxis.Apply(target.anchoredPosition, value);
            });
        }

        /// <summary>
        /// The value eases from StartValue to EndValue; each frame the transform sits at its rest position
        /// (taken when it plays) plus a random offset on the affected axes, of length Magnitude * value /
        /// StartValue when Magnitude is set, else of length value. At the end it goes back to rest.
        /// </summary>
        public static Tweener<float> TweenShakeLocalPosition(this Transform target, TweenSettings<float> settings)
        {
            Tweener<float> tweener = new Tweener<float>(settings, target, delegate(float value)
            {
                Vector3 rest = settings.Storage is Vector3 ? (Vector3)settings.Storage : target.localPosition;
                float length = settings.Magnitude != 0f && settings.StartValue != 0f ? settings.Magnitude * value / settings.StartValue : value;
                AffectAxis axis = settings.AffectAxis;
                Vector3 direction = new Vector3(axis.HasX() ? Random.Range(-1f, 1f) : 0f, axis.HasY() ? Random.Range(-1f, 1f) : 0f, axis.HasZ() ? Random.Range(-1f, 1f) : 0f);
                target.localPosition = rest + direction.normalized * length;
            });
            tweener.OnStart = delegate(bool wasPlaying)
            {
                // A replay keeps the rest position of the run it interrupts.
                if (!wasPlaying || !(settings.Storage is Vector3)) settings.Storage = target.localPosition;
            };
            tweener.OnEnd = delegate
            {
                if (target != null && settings.Storage is Vector3) target.localPosition = (Vector3)settings.Storage;
            };
            return Play(tweener);
        }
        #endregion

        #region Alpha
        /// <summary>
        /// The object's CanvasGroup if it has one, else every SpriteRenderer and Graphic in it and its children.
        /// </summary>
        public static Tweener<float> TweenAlpha(this GameObject target, TweenSettings<float> settings)
        {
            return Create(target.transform, settings, delegate(float value) { SetAlpha(target, value); });
        }

        /// <summary>
        /// A CanvasGroup, SpriteRenderer or Graphic; any other component stands for its object.
        /// </summary>
        public static Tweener<float> TweenAlpha(this Component target, TweenSettings<float> settings)
        {
            if (!(target is CanvasGroup) && !(target is SpriteRenderer) && !(target is Graphic))
            {
                return TweenAlpha(target.gameObject, settings);
            }
            return Create(target, settings, delegate(float value) { SetAlpha(target, value); });
        }

        private static void SetAlpha(GameObject target, float alpha)
        {
            CanvasGroup group = target.GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.alpha = alpha;
                return;
            }
            foreach (SpriteRenderer sprite in target.GetComponentsInChildren<SpriteRenderer>()) SetAlpha(sprite, alpha);
            foreach (Graphic graphic in target.GetComponentsInChildren<Graphic>()) SetAlpha(graphic, alpha);
        }

        private static void SetAlpha(Component target, float alpha)
        {
            CanvasGroup group = target as CanvasGroup;
            SpriteRenderer sprite = target as SpriteRenderer;
            Graphic graphic = target as Graphic;
            if (group != null)
            {
                group.alpha = alpha;
            }
            else if (sprite != null)
            {
                Color color = sprite.color;
                color.a = alpha;
                sprite.color = color;
            }
            else if (graphic != null)
            {
                Color color = graphic.color;
                color.a = alpha;
                graphic.color = color;
            }
        }
        #endregion

        private static Tweener<T> Create<T>(Component target, TweenSettings<T> settings, TweenExecuteAction<T> setter)
        {
            return Play(new Tweener<T>(settings, target, setter));
        }

        private static Tweener<T> Play<T>(Tweener<T> tweener)
        {
            if (tweener.Settings.AutoPlay) tweener.Play();
            return tweener;
        }
    }
}
