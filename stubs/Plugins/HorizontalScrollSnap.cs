// Stand-in for the UI extension HorizontalScrollSnap: pages laid side by side, the content snapped to one page.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// This stub has no dragging or eased snapping, unlike the UI extension, where the user swipes
    /// between pages and the content moves to the nearest one.
    /// </summary>
    public class HorizontalScrollSnap : MonoBehaviour
    {
        [SerializeField] private Transform _screensContainer;
        [SerializeField] private float _screenWidth = 800f;

        public int ScreenCount;

        // The page the content is on, from its position.
        public int CurrentScreen
        {
            get
            {
                int page = _screenWidth > 0 ? (int)Math.Round(-GetX(Container) / _screenWidth) : 0;
                return Math.Max(0, Math.Min(page, ScreenCount - 1));
            }
        }

        private Transform Container
        {
            get { return _screensContainer != null ? _screensContainer : transform; }
        }

        public void UpdatePosition()
        {
            int current = CurrentScreen;
            Transform container = Container;
            for (int i = 0; i < container.childCount; i++)
            {
                SetX(container.GetChild(i), i * _screenWidth);
            }
            SetX(container, -current * _screenWidth);
        }

        private static float GetX(Transform t)
        {
            RectTransform rect = t.GetComponent<RectTransform>();
            return rect != null ? rect.anchoredPosition.x : t.localPosition.x;
        }

        private static void SetX(Transform t, float x)
        {
            RectTransform rect = t.GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y);
            }
            else
            {
                t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
            }
        }
    }
}
