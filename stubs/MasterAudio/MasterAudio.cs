// Stand-in for Dark Tonic's Master Audio: there is no sound here, so it plays nothing.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Plays nothing, unlike Master Audio, which plays the named sound.
        /// </summary>
        public static void PlaySound(string sType) { }
    }
}
