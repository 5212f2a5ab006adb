using System;
using ManagedBass;

namespace KeksPatch
{
    /// <summary>
    /// Sets up the audio library that plays the trainer's tracker music.
    /// </summary>
    public static class BassMODLoader
    {
        public static void Initialize()
        {
            if (!Bass.Init())
            {
                throw new InvalidOperationException("Cannot initialize the sound: " + Bass.LastError);
            }
        }
    }
}
