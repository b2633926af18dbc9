// Stand-in for UnityEngine.ParticleSystem: a playing flag and a list of particles that Emit adds and that age away.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startLifetime { get; set; } = 5f;
        internal int maxParticles = 1000;
        internal MinMaxCurve rateOverTime = 10f;

        [System.NonSerialized] bool _playing;
        [System.NonSerialized] List<Particle> _parts;
        List<Particle> Parts { get { return _parts ?? (_parts = new List<Particle>()); } }

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        /// <summary>
        /// Play only sets a flag, so no particles appear over time; they come only from Emit or
        /// SetParticles, and EngineUpdate ages them whether the system is playing or not. Unity
        /// emits at the emission rate while playing.
        /// </summary>
        public void Play(bool withChildren = true) { foreach (var ps in Systems(withChildren)) ps._playing = true; }
        public void Stop(bool withChildren = true) { foreach (var ps in Systems(withChildren)) ps._playing = false; }

        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            foreach (var ps in Systems(withChildren)) { if (restart) ps.Parts.Clear(); ps.Age(t); }
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count && Parts.Count < maxParticles; i++)
                Parts.Add(new Particle { position = transform.position, remainingLifetime = startLifetime });
        }

        public int GetParticles(Particle[] particles)
        {
            int n = System.Math.Min(particles.Length, Parts.Count);
            Parts.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            Parts.Clear();
            for (int i = 0; i < size; i++) Parts.Add(particles[i]);
        }

        void Age(float t)
        {
            if (_parts == null || _parts.Count == 0) return;
            for (int i = 0; i < _parts.Count; i++) { var p = _parts[i]; p.remainingLifetime -= t; _parts[i] = p; }
            _parts.RemoveAll(p => p.remainingLifetime <= 0f);
        }

        internal override void EngineUpdate() { Age(Time.deltaTime); }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public float remainingLifetime { get; set; }
        }

        public struct MainModule
        {
            readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }
            public int maxParticles { get { return _ps.maxParticles; } set { _ps.maxParticles = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem _ps;
            internal EmissionModule(ParticleSystem ps) { _ps = ps; }
            public MinMaxCurve rateOverTime { get { return _ps.rateOverTime; } set { _ps.rateOverTime = value; } }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }
}
