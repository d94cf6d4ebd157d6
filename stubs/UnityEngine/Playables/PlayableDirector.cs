// Stand-in for UnityEngine.Playables.PlayableDirector and PlayState: holds its play state and time; no timeline runs.
namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1 }

    public class PlayableDirector : Behaviour
    {
        public double time;
        public double duration;
        [System.NonSerialized] private PlayState playState;

        public PlayState state { get { return playState; } }

        public void Play() { playState = PlayState.Playing; }
        public void Stop() { playState = PlayState.Paused; time = 0; }
    }
}
