// Stand-in for UnityEngine's Texture (the base of in-memory and camera textures).
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width
        {
            get { return 0; }
        }

        public virtual int height
        {
            get { return 0; }
        }
    }
}
