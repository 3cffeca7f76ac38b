// Stand-in for UnityEngine's Animator (takes triggers by hash; there is nothing here to animate).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>32-bit FNV-1a over the name's characters.</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = unchecked((hash ^ c) * 16777619);
            }
            return unchecked((int)hash);
        }

        public void SetTrigger(int id)
        {
        }
    }
}
