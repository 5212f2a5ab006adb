// Stand-in for ManagedBass, the .NET wrapper of the BASS audio library, which no package
// registry reached here serves and whose sound device these machines lack. It keeps the state
// that the real library would (initialized or not, the music handles it gave out, playing,
// paused or stopped) and answers from it, under the real package's names, but makes no sound.
using System.Collections.Generic;

namespace ManagedBass
{
    public enum Errors
    {
        OK = 0,
        Handle = 5,
        Init = 8,
        Already = 14,
        NotPlaying = 24,
        FileFormat = 41
    }

    [System.Flags]
    public enum BassFlags
    {
        Default = 0,
        Loop = 4
    }

    public enum PlaybackState
    {
        Stopped = 0,
        Playing = 1,
        Stalled = 2,
        Paused = 3
    }

    public static class Bass
    {
        static bool initialized;
        static int lastHandle;
        static readonly Dictionary<int, PlaybackState> musics = new Dictionary<int, PlaybackState>();

        public static Errors LastError { get; private set; }

        static bool Fail(Errors error)
        {
            LastError = error;
            return false;
        }

        static bool Succeed()
        {
            LastError = Errors.OK;
            return true;
        }

        public static bool Init(int Device = -1, int Frequency = 44100)
        {
            if (initialized)
                return Fail(Errors.Already);
            initialized = true;
            return Succeed();
        }

        public static bool Free()
        {
            if (!initialized)
                return Fail(Errors.Init);
            musics.Clear();
            initialized = false;
            return Succeed();
        }

        /// <summary>Returns the new music's handle, or 0 with LastError set.</summary>
        public static int MusicLoad(byte[] Memory, long Offset, int Length, BassFlags Flags = BassFlags.Default, int Frequency = 0)
        {
            if (!initialized)
                LastError = Errors.Init;
            else if (Memory == null || Length <= 0 || Offset < 0 || Offset + Length > Memory.Length)
                LastError = Errors.FileFormat;
            else
            {
                musics[++lastHandle] = PlaybackState.Stopped;
                Succeed();
                return lastHandle;
            }
            return 0;
        }

        public static bool MusicFree(int Handle)
        {
            return musics.Remove(Handle) ? Succeed() : Fail(Errors.Handle);
        }

        public static bool ChannelPlay(int Handle, bool Restart = false)
        {
            return SetState(Handle, PlaybackState.Playing);
        }

        public static bool ChannelPause(int Handle)
        {
            if (musics.TryGetValue(Handle, out var state) && state != PlaybackState.Playing)
                return Fail(Errors.NotPlaying);
            return SetState(Handle, PlaybackState.Paused);
        }

        public static bool ChannelStop(int Handle)
        {
            return SetState(Handle, PlaybackState.Stopped);
        }

        public static PlaybackState ChannelIsActive(int Handle)
        {
            return musics.TryGetValue(Handle, out var state) ? state : PlaybackState.Stopped;
        }

        static bool SetState(int Handle, PlaybackState state)
        {
            if (!musics.ContainsKey(Handle))
                return Fail(Errors.Handle);
            musics[Handle] = state;
            return Succeed();
        }
    }
}
