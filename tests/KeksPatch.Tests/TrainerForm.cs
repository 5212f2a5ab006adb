using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KeksPatch.Tests
{
    /// <summary>The main form, shown as Program shows it, and game files made for it.</summary>
    public sealed class TrainerForm : IDisposable
    {
        /// <summary>
        /// Tests run one at a time because they share MusicRunner's static handle and the BASS
        /// device.
        /// </summary>
        public readonly MainForm Form = new MainForm();
        /// <summary>
        /// Each instance gets its own folder, so files never collide. Dispose deletes it.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "KeksPatch.Tests", Guid.NewGuid().ToString("N"));

        public TrainerForm()
        {
            Directory.CreateDirectory(Folder);
            Form.Show();
            // Processes queued messages so the form has finished showing before the tests read
            // controls.
            Application.DoEvents();
        }

        public static Game FirstGame => Game.AllGames[0];

        public T Get<T>(string field)
        {
            return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public CheckBox[] PatchBoxes => Get<FlowLayoutPanel>("flowLayoutPanel").Controls.Cast<CheckBox>().ToArray();

        public void Choose(string path)
        {
            Get<TextBox>("textBoxFileSource").Text = path;
        }

        /// <summary>Ticks exactly the boxes whose index is given.</summary>
        public void Tick(params int[] indexes)
        {
            var boxes = PatchBoxes;
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Checked = indexes.Contains(i);
        }

        /// <summary>A file of the first game's size holding the initial bytes of every patch but
        /// the applied ones.</summary>
        public string MakeGameFile(params int[] applied)
        {
            var bytes = new byte[FirstGame.ExecutableSize];
            for (int i = 0; i < FirstGame.GamePatchs.Count; i++)
            {
                // Every patch is written one way or the other, so each patch byte holds a known
                // value. All other bytes stay zero.
                if (applied.Contains(i))
                    FirstGame.GamePatchs[i].ApplyPatch(bytes);
                else
                    FirstGame.GamePatchs[i].UndoPatch(bytes);
            }
            // The name is fixed, so a second call overwrites the earlier file.
            string path = Path.Combine(Folder, "Manager.exe");
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>The bytes at which two buffers differ.</summary>
        public static long[] Differences(byte[] a, byte[] b)
        {
            // b must be at least as long as a. Only a.Length bytes are compared.
            return Enumerable.Range(0, a.Length).Where(i => a[i] != b[i]).Select(i => (long)i).ToArray();
        }

        public static long[] Locations(params int[] patches)
        {
            // Sorted to match the ascending order of Differences, whatever order the patches are
            // given in.
            return patches.SelectMany(p => FirstGame.GamePatchs[p].HexaSingleCorrections.Select(c => c.Location)).OrderBy(l => l).ToArray();
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
                Form.Close();
            Directory.Delete(Folder, true);
        }
    }
}
