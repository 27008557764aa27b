// Stand-in for Unity's other built-in components the game touches: Animator, Animation,
// AudioSource, ParticleSystem, SpriteRenderer, Collider. They play nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1;
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void SetTrigger(string name) { }
        public void ResetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public bool GetBool(string name) { return false; }
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
        public void Rebind() { }
    }
    public class RuntimeAnimatorController : Object { }
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Stop() { }
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { }
        public void Stop() { }
        public void Pause() { }
        public void PlayOneShot(AudioClip clip) { }
    }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }
    public class Renderer : Component { public bool enabled { get; set; } = true; public Material material { get; set; } }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }
    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider2D : Collider { }
}
