// Stand-in for Master Audio's PlaylistController: the scene object that plays the playlists MasterAudio starts.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController : MonoBehaviour
    {
    }
}
