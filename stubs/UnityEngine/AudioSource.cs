// Stands in for UnityEngine.AudioSource: a sound player. There is no sound device: Play and Stop
// change nothing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
