using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace KeksPatch.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartListsEveryGameAndShowsTheFirstGamesPatches()
        {
            using (var t = new TrainerForm())
            {
                var games = t.Get<ComboBox>("comboBoxGames");
                // The combo box must list every game in Game.AllGames order, and the first game
                // must be selected.
                Assert.Equal(Game.AllGames, games.Items.Cast<Game>());
                Assert.Same(TrainerForm.FirstGame, games.SelectedItem);
                Assert.Equal(TrainerForm.FirstGame.GamePatchs.Select(p => p.Name), t.PatchBoxes.Select(b => b.Text));
            }
        }

        [Fact]
        public void ChoosingAGameSwapsThePatchBoxesAndClearsTheFile()
        {
            using (var t = new TrainerForm())
            {
                t.Choose(t.MakeGameFile());
                var games = t.Get<ComboBox>("comboBoxGames");

                // Game 2 has no patches, and changing the game must empty the chosen file. Game 1
                // then shows its single patch.
                games.SelectedIndex = 2;
                Assert.Empty(t.PatchBoxes);
                Assert.Equal("", t.Get<TextBox>("textBoxFileSource").Text);

                games.SelectedIndex = 1;
                Assert.Equal(new[] { "Remove free space error when saving" }, t.PatchBoxes.Select(b => b.Text));
            }
        }

        [Fact]
        public void ChoosingAFileTicksExactlyTheAppliedPatchesOrShowsWhyItCannot()
        {
            using (var t = new TrainerForm())
            {
                var chooseButton = t.Get<Button>("buttonChooseFile");
                var errors = t.Get<ErrorProvider>("errorProvider");
                string game = t.MakeGameFile(0, 2);
                // Half of the last patch is applied too: a patch counts only when all its bytes are.
                var halfApplied = File.ReadAllBytes(game);
                var lastPatchByte = TrainerForm.FirstGame.GamePatchs[3].HexaSingleCorrections[0];
                halfApplied[lastPatchByte.Location] = lastPatchByte.ReplacementValue;
                File.WriteAllBytes(game, halfApplied);

                t.Choose(game);
                // Patches 0 and 2 are fully applied, so they are ticked. Patch 3 has only one byte
                // matching its replacement, so it stays unticked.
                Assert.Equal(new[] { true, false, true, false }, t.PatchBoxes.Select(b => b.Checked));
                Assert.Equal("", errors.GetError(chooseButton));

                // A 10-byte file fails the size check, and a missing file gives a different
                // message. The two errors must stay distinct.
                string wrongSize = Path.Combine(t.Folder, "small.exe");
                File.WriteAllBytes(wrongSize, new byte[10]);
                t.Choose(wrongSize);
                Assert.Contains("correct size", errors.GetError(chooseButton));

                t.Choose(Path.Combine(t.Folder, "missing.exe"));
                Assert.Contains("choose the file", errors.GetError(chooseButton));
            }
        }

        [Fact]
        public void PatchedProgramAppliesTickedPatchesAndUndoesTheOthers()
        {
            using (var t = new TrainerForm())
            {
                string game = t.MakeGameFile(0, 1);
                t.Choose(game);
                // The file holds patches 0 and 1, and the ticks ask for 1 and 2. So 0 is undone, 1
                // kept and 2 applied, and the output differs from the file only at patches 0 and
                // 2.
                t.Tick(1, 2);

                var patched = t.Form.GetPatchedProgram(out var error);
                Assert.Null(error);
                Assert.Equal(TrainerForm.Locations(0, 2), TrainerForm.Differences(File.ReadAllBytes(game), patched));
                Assert.Equal(0x7D, patched[0x873B]);
                Assert.Equal(0xEB, patched[0x1DAC7E]);

                t.Choose(Path.Combine(t.Folder, "missing.exe"));
                // An unreadable file yields null plus an error message, not an exception.
                Assert.Null(t.Form.GetPatchedProgram(out error));
                Assert.NotNull(error);
            }
        }

        [Fact]
        public void CreateSplitsACorrectionIntoConsecutiveBytesAndRejectsALongerReplacement()
        {
            // The two-byte values at 0x26D9FF split into singles at 0x26D9FF and 0x26DA00. A
            // replacement longer than the initial value, as "EBEB" against "75", throws.
            var singles = HexaSingleCorrection.Create(new[] { new HexaCorrection("0026D9FF", "6400", "3791") });

            Assert.Equal(new long[] { 0x26D9FF, 0x26DA00 }, singles.Select(s => s.Location));
            Assert.Equal(new byte[] { 0x64, 0x00 }, singles.Select(s => s.InitialValue));
            Assert.Equal(new byte[] { 0x37, 0x91 }, singles.Select(s => s.ReplacementValue));
            Assert.ThrowsAny<ArgumentException>(() => HexaSingleCorrection.Create(new HexaCorrection("00", "75", "EBEB")));
        }
    }
}
