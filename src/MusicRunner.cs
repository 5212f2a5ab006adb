using System;
using System.IO;
using ManagedBass;

namespace KeksPatch
{
    /// <summary>
    /// Plays the trainer's tune, a tracker module embedded in the program, in a loop.
    /// </summary>
    public static class MusicRunner
    {
        /// <summary>
        /// The name must match the embedded resource's manifest name exactly; if it does not, the
        /// stream is null and CopyTo throws.
        /// </summary>
        private const string TuneResource = "KeksPatch.Resources.music.mod";
        private static int music;

        public static void Start()
        {
            byte[] tune;
            using (var stream = typeof(MusicRunner).Assembly.GetManifestResourceStream(TuneResource))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                tune = memory.ToArray();
            }

            // MusicLoad returns 0 on failure. The Loop flag repeats the module without end.
            music = Bass.MusicLoad(tune, 0, tune.Length, BassFlags.Loop);
            if (music == 0 || !Bass.ChannelPlay(music))
            {
                throw new InvalidOperationException("Cannot play the music: " + Bass.LastError);
            }
        }

        public static void Pause()
        {
            Bass.ChannelPause(music);
        }

        public static void Resume()
        {
            Bass.ChannelPlay(music);
        }

        public static void Close()
        {
            Bass.ChannelStop(music);
            Bass.MusicFree(music);
            // This also frees the BASS device, which Start never initialises, so Start after Close
            // needs a fresh Init elsewhere.
            Bass.Free();
            music = 0;
        }
    }
}
