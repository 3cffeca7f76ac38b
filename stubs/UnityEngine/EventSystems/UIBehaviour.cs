// Stand-in for UnityEngine.EventSystems' UIBehaviour (the base of the UI components).
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        /// <summary>The object is active in the hierarchy and this component is enabled.</summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
