// Stand-in for UnityEngine.EventSystems' EventSystem (the current one, and the UI hit test under a screen point).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        /// <summary>The first active and enabled EventSystem in the scene, looked up when the last one is gone.</summary>
        public static EventSystem current
        {
            get
            {
                if (_current == null || !_current.isActiveAndEnabled)
                {
                    _current = null;
                    foreach (EventSystem system in FindObjectsOfType<EventSystem>())
                    {
                        if (system.isActiveAndEnabled)
                        {
                            _current = system;
                            break;
                        }
                    }
                }
                return _current;
            }
        }

        /// <summary>
        /// Fills results with every active Graphic under eventData.position, topmost first: higher canvas sortingOrder, then later in draw order (later sibling, deeper child).
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> results)
        {
            results.Clear();
            var hits = new List<Hit>();
            var corners = new Vector3[4];
            foreach (Graphic graphic in FindObjectsOfType<Graphic>())
            {
                if (!graphic.IsActive())
                {
                    continue;
                }
                Canvas canvas = NearestCanvas(graphic.transform, false);
                if (canvas == null || !canvas.isActiveAndEnabled)
                {
                    continue;
                }
                Vector2 point = PointOnCanvas(eventData.position, NearestCanvas(graphic.transform, true));
                graphic.rectTransform.GetWorldCorners(corners);
                if (Inside(point, corners))
                {
                    hits.Add(new Hit { graphic = graphic, sortingOrder = canvas.sortingOrder, path = DrawPath(graphic.transform) });
                }
            }
            hits.Sort(CompareTopmostFirst);
            foreach (Hit hit in hits)
            {
                results.Add(new RaycastResult { gameObject = hit.graphic.gameObject });
            }
        }

        private struct Hit
        {
            public Graphic graphic;
            public int sortingOrder;
            public List<int> path;
        }

        /// <summary>The closest Canvas above (or on) t, or with root the outermost one, which sets the render mode.</summary>
        internal static Canvas NearestCanvas(Transform t, bool root)
        {
            Canvas found = null;
            for (; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null)
                {
                    found = canvas;
                    if (!root)
                    {
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>Overlay canvases are laid out in screen pixels; the others are seen through their camera.</summary>
        internal static Vector2 PointOnCanvas(Vector2 screen, Canvas canvas)
        {
            if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                return screen;
            }
            Camera camera = canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            return camera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
        }

        /// <summary>True when p lies in the quad (in x/y); a quad squashed to no area holds nothing.</summary>
        private static bool Inside(Vector2 p, Vector3[] c)
        {
            bool anyPositive = false;
            bool anyNegative = false;
            float area = 0f;
            for (int i = 0; i < 4; i++)
            {
                Vector3 a = c[i];
                Vector3 b = c[(i + 1) % 4];
                float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
                anyPositive |= cross > 0f;
                anyNegative |= cross < 0f;
                area += a.x * b.y - b.x * a.y;
            }
            return area != 0f && !(anyPositive && anyNegative);
        }

        /// <summary>Sibling indices from the scene root down to t; comparing them gives the draw order.</summary>
        private static List<int> DrawPath(Transform t)
        {
            var path = new List<int>();
            for (; t != null; t = t.parent)
            {
                path.Insert(0, t.GetSiblingIndex());
            }
            return path;
        }

        private static int CompareTopmostFirst(Hit x, Hit y)
        {
            if (x.sortingOrder != y.sortingOrder)
            {
                return y.sortingOrder.CompareTo(x.sortingOrder);
            }
            // A parent draws before its children and an earlier sibling before a later one.
            for (int i = 0; i < Math.Min(x.path.Count, y.path.Count); i++)
            {
                if (x.path[i] != y.path[i])
                {
                    return y.path[i].CompareTo(x.path[i]);
                }
            }
            return y.path.Count.CompareTo(x.path.Count);
        }
    }
}
