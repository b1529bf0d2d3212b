// Stand-in for Plugin.SimpleAudioPlayer: the phone's speaker is not here, so the player records each sound it is
// asked to play (the file loaded, at the volume set) and writes it to the trace log.
using System.Collections.Concurrent;
using System.Diagnostics;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        double Volume { get; set; }
        bool Load(string fileName);
        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new Player();

        /// <summary>Every sound played so far, as "file@volume", oldest first.</summary>
        public static ConcurrentQueue<string> Played { get; } = new ConcurrentQueue<string>();

        sealed class Player : ISimpleAudioPlayer
        {
            string loaded;

            public double Volume { get; set; } = 1;

            public bool Load(string fileName)
            {
                loaded = fileName;
                return !string.IsNullOrEmpty(fileName);
            }

            public void Play()
            {
                if (loaded == null) return;
                var sound = loaded + "@" + Volume.ToString(System.Globalization.CultureInfo.InvariantCulture);
                Played.Enqueue(sound);
                Trace.WriteLine("SimpleAudioPlayer: playing " + sound);
            }
        }
    }
}
