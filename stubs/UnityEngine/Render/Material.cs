// Stand-in for UnityEngine's Material (a named asset holding its shader).
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
        }

        public Shader shader { get; set; }
    }
}
