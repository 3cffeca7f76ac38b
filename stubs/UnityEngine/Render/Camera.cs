// Stand-in for UnityEngine's Camera (orthographic only; its position is the centre of the screen).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active and enabled camera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Half the height of the view in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        /// <summary>Screen (0,0) is bottom-left; position.z is the distance along the camera's forward.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x / pixelWidth - 0.5f) * 2f * orthographicSize * aspect;
            float y = (position.y / pixelHeight - 0.5f) * 2f * orthographicSize;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = (local.x / (2f * orthographicSize * aspect) + 0.5f) * pixelWidth;
            float y = (local.y / (2f * orthographicSize) + 0.5f) * pixelHeight;
            return new Vector3(x, y, local.z);
        }

        /// <summary>Starts on the camera's plane and points along the camera's forward.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }
    }
}
