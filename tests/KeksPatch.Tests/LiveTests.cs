using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace KeksPatch.Tests
{
    /// <summary>
    /// Run (live) against the game stand-in stubs/bin/Manager, with stubs/bin/libkernel32.so
    /// preloaded as the README's test command does.
    /// </summary>
    public class LiveTests
    {
        static string RunLivePatches(TrainerForm t)
        {
            var args = new object[1];
            // RunLivePatches is private and returns its error through an out argument, read back
            // from args[0]. Null means success.
            typeof(MainForm).GetMethod("RunLivePatches", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(t.Form, args);
            return (string)args[0];
        }

        static string GameStandIn()
        {
            var folder = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            // This walks up from the build output. If no ancestor holds stubs/bin/Manager, Parent
            // becomes null at the root and this throws.
            while (!File.Exists(Path.Combine(folder.FullName, "stubs", "bin", "Manager")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "stubs", "bin", "Manager");
        }

        [Fact]
        public void RunLiveWritesTheTickedPatchesIntoTheRunningGame()
        {
            using (var t = new TrainerForm())
            {
                string game = t.MakeGameFile(0, 1);
                string memory = Path.Combine(t.Folder, "memory.bin");
                var standIn = Process.Start(GameStandIn(), $"\"{game}\" \"{memory}\"");
                try
                {
                    // A fixed wait so the process is running before patching begins.
                    Thread.Sleep(500);
                    t.Choose(game);
                    t.Tick(1, 2);
                    Assert.Null(RunLivePatches(t));
                }
                finally
                {
                    // memory.bin is compared only after the process has exited.
                    Process.Start("kill", "-TERM " + standIn.Id).WaitForExit();
                    standIn.WaitForExit();
                }
                Assert.Equal(TrainerForm.Locations(0, 2), TrainerForm.Differences(File.ReadAllBytes(game), File.ReadAllBytes(memory)));
            }
        }

        [Fact]
        public void RunLiveWithNoGameRunningAndAFileThatCannotStartGivesTheError()
        {
            using (var t = new TrainerForm())
            {
                t.Choose(t.MakeGameFile());
                // A failed launch must report the error and leave the form open.
                Assert.StartsWith("Failed to launch game", RunLivePatches(t));
                Assert.False(t.Form.IsDisposed);
            }
        }
    }
}
