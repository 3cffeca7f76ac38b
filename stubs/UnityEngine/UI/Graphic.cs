// Stand-in for UnityEngine.UI's Graphic (a UI element drawn as one coloured quad over its RectTransform).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        private Color _color = Color.white;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public RectTransform rectTransform
        {
            get
            {
                var rt = transform as RectTransform;
                if (rt == null)
                {
                    throw new InvalidOperationException("'" + name + "' has a Graphic but no RectTransform; create it with new GameObject(name, typeof(RectTransform)).");
                }
                return rt;
            }
        }

        /// <summary>
        /// Stand-in entry point for the host when it draws or prints the element: the quad's corners (bottom-left,
        /// top-left, top-right, bottom-right, in the RectTransform's local space) in this colour, passed through
        /// every BaseVertexEffect on this object (each effect decides itself whether it is active).
        /// </summary>
        public List<UIVertex> BuildVertices()
        {
            Rect r = rectTransform.rect;
            Color32 c = _color;
            var verts = new List<UIVertex>
            {
                new UIVertex { position = new Vector3(r.xMin, r.yMin, 0f), color = c },
                new UIVertex { position = new Vector3(r.xMin, r.yMax, 0f), color = c },
                new UIVertex { position = new Vector3(r.xMax, r.yMax, 0f), color = c },
                new UIVertex { position = new Vector3(r.xMax, r.yMin, 0f), color = c }
            };
            foreach (BaseVertexEffect effect in GetComponents<BaseVertexEffect>())
            {
                effect.ModifyVertices(verts);
            }
            return verts;
        }
    }

    public class MaskableGraphic : Graphic
    {
    }
}
