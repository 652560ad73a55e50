// Stand-in for the Unity engine: plain audio. A clip is a blank placeholder with a name and a
// length; a source keeps what it played last and when, so the example and tests can read it.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool mute;
        public AudioClip played;
        public float played_at;
        public static AudioClip last_shot;

        public bool isPlaying { get { return !(played is null) && Time.time < played_at + played.length; } }

        public void Play() { Played(clip); }

        public void PlayOneShot(AudioClip shot)
        {
            Played(shot);
            last_shot = shot;
        }

        void Played(AudioClip c)
        {
            played = c;
            played_at = Time.time;
        }
    }
}
