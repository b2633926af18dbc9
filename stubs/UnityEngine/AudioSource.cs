// Stand-in for UnityEngine.AudioSource and AudioClip: keeps its settings and a playing flag that a non-loop clip clears after its length.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        [System.NonSerialized] bool _playing;
        [System.NonSerialized] float _time;
        public bool isPlaying { get { return _playing; } }

        public void Play() { _playing = true; _time = 0f; }
        public void Stop() { _playing = false; }
        /// <summary>
        /// Does nothing in this stub; Unity plays the clip once on this source at its volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }

        internal override void EngineUpdate()
        {
            if (!_playing || loop) return;
            _time += Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (_time >= (clip != null ? clip.length : 0f)) _playing = false;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
