// Stand-in for Unity's other built-in components the game touches: Animator, AudioSource and
// ParticleSystem. They play nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Clear() { }
    }
}
