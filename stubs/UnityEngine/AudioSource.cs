// Stands in for UnityEngine.AudioSource: a sound player. There is no sound device: a clip counts as
// playing from Play until Stop, and a one-shot ends at once.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool m_Playing;

        public float volume = 1f;
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play()
        {
            m_Playing = clip != null;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}
