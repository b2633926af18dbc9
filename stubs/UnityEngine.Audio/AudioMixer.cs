// Stand-in for UnityEngine.Audio: AudioMixer, AudioMixerGroup, and AudioMixerSnapshot whose TransitionTo records the active snapshot.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
    public class AudioMixerGroup : Object { }

    public class AudioMixerSnapshot : Object
    {
        // Stand-in only: the snapshot last transitioned to.
        public static AudioMixerSnapshot active { get; private set; }
        public void TransitionTo(float timeToReach) { active = this; }
    }
}
