// Stand-in for Master Audio (DarkTonic.MasterAudio): a plain audio device that records what plays and prints it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// A sound group counts as playing for its length; buses and the playlist mute, a bus stops its sounds. The device
    /// lives on a persistent object made on first use, so each launch starts silent.
    /// </summary>
    public class MasterAudio : MonoBehaviour
    {
        /// <summary>Lengths in seconds by sound group, as the host's clips give them; others last one second.</summary>
        public static readonly Dictionary<string, float> Lengths = new Dictionary<string, float>();

        private const float DefaultLength = 1f;
        private static MasterAudio _device;
        private readonly Dictionary<string, string> _busOfGroup = new Dictionary<string, string>();
        private readonly Dictionary<string, float> _endOfGroup = new Dictionary<string, float>();
        private readonly HashSet<string> _mutedBuses = new HashSet<string>();
        private bool _playlistMuted;

        private static MasterAudio Device
        {
            get
            {
                if (_device == null)
                {
                    GameObject go = new GameObject("MasterAudio");
                    DontDestroyOnLoad(go);
                    _device = go.AddComponent<MasterAudio>();
                }
                return _device;
            }
        }

        public static void RouteGroupToBus(string sType, string busName)
        {
            Device._busOfGroup[sType] = busName;
        }

        public static void PlaySound(string sType)
        {
            MasterAudio device = Device;
            float length;
            if (!Lengths.TryGetValue(sType, out length))
            {
                length = DefaultLength;
            }
            device._endOfGroup[sType] = Time.time + length;
            string bus;
            device._busOfGroup.TryGetValue(sType, out bus);
            Player.Print("MasterAudio: play " + sType + (bus != null ? " on " + bus : "")
                + (bus != null && device._mutedBuses.Contains(bus) ? " (muted)" : ""));
        }

        public static bool IsSoundGroupPlaying(string sType)
        {
            float end;
            return Device._endOfGroup.TryGetValue(sType, out end) && Time.time < end;
        }

        /// <summary>Ends every sound routed to the bus.</summary>
        public static void StopBus(string busName)
        {
            MasterAudio device = Device;
            foreach (KeyValuePair<string, string> route in device._busOfGroup)
            {
                if (route.Value == busName)
                {
                    device._endOfGroup.Remove(route.Key);
                }
            }
            Player.Print("MasterAudio: stop bus " + busName);
        }

        public static void MuteBus(string busName)
        {
            Device._mutedBuses.Add(busName);
            Player.Print("MasterAudio: mute bus " + busName);
        }

        public static void UnmuteBus(string busName)
        {
            Device._mutedBuses.Remove(busName);
            Player.Print("MasterAudio: unmute bus " + busName);
        }

        public static void StartPlaylist(string playlistName)
        {
            Player.Print("MasterAudio: playlist " + playlistName + (Device._playlistMuted ? " (muted)" : ""));
        }

        public static void StopAllPlaylists()
        {
            Player.Print("MasterAudio: playlists stopped");
        }

        public static void MutePlaylist()
        {
            Device._playlistMuted = true;
            Player.Print("MasterAudio: mute playlist");
        }

        public static void UnmutePlaylist()
        {
            Device._playlistMuted = false;
            Player.Print("MasterAudio: unmute playlist");
        }
    }
}
