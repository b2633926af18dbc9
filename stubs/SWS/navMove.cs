// Stand-in for SWS (Simple Waypoint System) navMove: keeps its moving/paused state only.
using UnityEngine;

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        internal bool moving = true, paused;

        public void Stop() { moving = false; paused = false; CancelInvoke("Resume"); }

        // Pauses; with seconds > 0 it resumes by itself after that time.
        public void Pause(float seconds = 0f)
        {
            paused = true;
            if (seconds > 0f) Invoke("Resume", seconds);
        }

        public void Resume() { paused = false; }
    }
}
