// Stand-in for Dark Tonic's Master Audio: there is no sound here, so it plays nothing.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio : UnityEngine.MonoBehaviour
    {
        public static void PlaySound(string sType) { }
        public static void PlaySoundAndForget(string sType) { }
        public static void StopAllOfSound(string sType) { }
        public static bool MixerMuted { get; set; }
        public static bool PlaylistsMuted { get; set; }
    }
}
