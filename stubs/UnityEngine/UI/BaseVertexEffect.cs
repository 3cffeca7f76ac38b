// Stand-in for UnityEngine.UI's BaseVertexEffect (a component that rewrites the vertices of the Graphic beside it).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseVertexEffect : UIBehaviour
    {
        /// <summary>Called by Graphic.BuildVertices with the quad's vertices; change them in place.</summary>
        public abstract void ModifyVertices(List<UIVertex> verts);
    }
}
