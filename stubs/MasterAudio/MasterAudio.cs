// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio): one playlist controller whose state
// StartPlaylist and StopAllPlaylists change, and sounds that print what they play. Not its code.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// One shared controller keeps the last playlist's name and a playing or stopped flag;
    /// PlaySound ignores its volume and pitch arguments.
    /// </summary>
    public class PlaylistController
    {
        public enum PlaylistStates { Stopped, Playing }
        public string PlaylistName = string.Empty;
        public PlaylistStates PlaylistState = PlaylistStates.Stopped;
    }

    public static class MasterAudio
    {
        static readonly PlaylistController controller = new PlaylistController();

        public static PlaylistController OnlyPlaylistController { get { return controller; } }

        public static void StartPlaylist(string playlistName)
        {
            controller.PlaylistName = playlistName;
            controller.PlaylistState = PlaylistController.PlaylistStates.Playing;
            Debug.Log("Playlist: " + playlistName);
        }

        public static void StopAllPlaylists()
        {
            controller.PlaylistState = PlaylistController.PlaylistStates.Stopped;
            Debug.Log("Playlist stopped: " + controller.PlaylistName);
        }

        public static void PlaySound(string sType, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0)
        {
            Debug.Log("Sound: " + sType + (delaySoundTime > 0 ? " after " + delaySoundTime + " s" : string.Empty));
        }
    }
}
