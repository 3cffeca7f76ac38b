// Stand-in for UnityEngine.UI's HorizontalLayoutGroup (active children in a row, centred on the group's rect).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : UIBehaviour
    {
        private float _spacing;

        /// <summary>The gap between neighbouring children.</summary>
        public float spacing
        {
            get { return _spacing; }
            set { _spacing = value; }
        }

        // Sets each child's width and its x and y (centre on the group's middle line); heights stay. Unity rebuilds
        // a dirty layout before drawing, so the game sees positions from the next frame on (ScrollCentered waits a
        // frame for it). The game derives nothing from this class, so it may have Update.
        private void Update()
        {
            var children = new List<RectTransform>();
            var widths = new List<float>();
            float total = 0f;
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeSelf)
                {
                    continue;
                }
                LayoutElement element = child.GetComponent<LayoutElement>();
                float width = element != null && element.preferredWidth >= 0f ? element.preferredWidth : child.rect.width;
                children.Add(child);
                widths.Add(width);
                total += width;
            }
            if (children.Count == 0)
            {
                return;
            }
            total += _spacing * (children.Count - 1);

            Rect area = ((RectTransform)transform).rect;
            float left = area.center.x - total / 2f;
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform child = children[i];
                child.sizeDelta = new Vector2(widths[i], child.sizeDelta.y);
                float height = child.sizeDelta.y;
                child.localPosition = new Vector3(left + child.pivot.x * widths[i], area.center.y + (child.pivot.y - 0.5f) * height, child.localPosition.z);
                left += widths[i] + _spacing;
            }
        }
    }
}
