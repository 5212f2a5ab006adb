using System.Reflection;
using System.Windows.Forms;
using ManagedBass;
using Xunit;

namespace KeksPatch.Tests
{
    public class MusicTests
    {
        [Fact]
        public void SpeakerButtonPausesAndResumesTheTuneAndClosingFreesIt()
        {
            using (var t = new TrainerForm())
            {
                // The handle is read from the private static field that Start set.
                int music = (int)typeof(MusicRunner).GetField("music", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                var sound = t.Get<CheckBox>("checkBoxSound");
                Assert.Equal(PlaybackState.Playing, Bass.ChannelIsActive(music));

                sound.Checked = false;
                Assert.Equal(PlaybackState.Paused, Bass.ChannelIsActive(music));
                sound.Checked = true;
                Assert.Equal(PlaybackState.Playing, Bass.ChannelIsActive(music));

                t.Get<Button>("buttonClose").PerformClick();
                // Both calls return false only because Close already freed the tune and the BASS
                // device.
                Assert.False(Bass.MusicFree(music));
                Assert.False(Bass.Free());
            }
        }
    }
}
