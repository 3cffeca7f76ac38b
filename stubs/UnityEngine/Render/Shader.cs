// Stand-in for UnityEngine's Shader (only a name).
namespace UnityEngine
{
    public class Shader : Object
    {
        private Shader()
        {
        }

        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }
}
