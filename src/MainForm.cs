/*
 * Builds the trainer window, lists each known game in a dropdown and shows one checkbox per patch
 * of the chosen game, with each checkbox's Tag holding its GamePatch. Choosing a file reads its
 * bytes, checks their size against the game, and sets each checkbox from whether that patch is
 * already present. From the checkbox states the form either writes a patched copy of the file to
 * disk or finds or starts the game process and writes the same bytes into its memory. To find
 * those bytes in memory it maps each file offset through the section table of the executable on
 * disk. A timer redraws gold bubbles behind the form and its three panels, and the form also
 * drives background music and a borderless title bar that can be dragged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using KeksPatch.Properties;
using ManagedBass;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

namespace KeksPatch
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The log is appended to a single file in the user's temp folder, so entries from every
        /// run pile up in the same file.
        /// </summary>
        private readonly string _logPath = Path.Combine(Path.GetTempPath(), "KeksPatch.log");
        /// <summary>
        /// Each line is prefixed with the local time in round-trip format; any I/O failure is
        /// swallowed, so logging can never stop startup.
        /// </summary>
        private void Log(string msg)
        {
            try
            {
                File.AppendAllText(_logPath, $"{DateTime.Now:O} {msg}\r\n");
            }
            catch
            {
                // ignore logging errors
            }
        }
        /// <summary>
        /// Native calls used for two things: dragging the borderless window, and reading and
        /// writing single bytes in another process's memory.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, byte[] lpBuffer, int dwSize, out IntPtr lpNumberOfBytesRead);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, byte[] lpBuffer, int dwSize, out IntPtr lpNumberOfBytesWritten);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The three access rights are OR-ed together when the game process is opened, so that one
        /// handle can both read and write its memory.
        /// </summary>
        private const int PROCESS_VM_READ = 0x0010;
        private const int PROCESS_VM_WRITE = 0x0020;
        private const int PROCESS_VM_OPERATION = 0x0008;
        /// <summary>
        /// Shared by the timer tick, which adds and moves bubbles, and by every paint handler,
        /// which draws them; all of this runs on the UI thread.
        /// </summary>
        private readonly List<Bubble> _bubbles = new List<Bubble>();
        private readonly Random _rng = new Random();
        private System.Windows.Forms.Timer _bubbleTimer;

        /// <summary>
        /// InitializeComponent must run first, because ApplyTrainerTheme and the owner-draw setup
        /// change controls that it creates.
        /// </summary>
        public MainForm()
        {
            Log("MainForm ctor start");
            InitializeComponent();
            ApplyTrainerTheme();
            // With owner-drawn items of fixed height, each row is painted by
            // ComboBoxGames_DrawItem at 22 pixels; IntegralHeight is off so the list keeps that
            // row height.
            comboBoxGames.DrawMode = DrawMode.OwnerDrawFixed;
            comboBoxGames.DrawItem += ComboBoxGames_DrawItem;
            comboBoxGames.IntegralHeight = false;
            comboBoxGames.ItemHeight = 22;
            Log($"Games count: {Game.AllGames.Count}");
            // The Game objects themselves are added, so the dropdown text comes from their
            // ToString and the handlers get them back by casting SelectedItem.
            foreach (Game g in Game.AllGames)
                comboBoxGames.Items.Add(g);
            Log($"Combo items after load: {comboBoxGames.Items.Count}");
        }

        /// <summary>
        /// Restyles the controls set up by the designer and starts the bubble animation; the
        /// constructor calls it once.
        /// </summary>
        private void ApplyTrainerTheme()
        {
            // Classic trainer colors with a minimal console twist: yellow on black
            Font = new Font("Segoe UI", 12f, FontStyle.Regular);

            BackColor = Color.Black;
            ForeColor = Color.Gold;
            DoubleBuffered = true;
            
            // Bubbles are drawn in code
            BackgroundImage = null;
            BackgroundImageLayout = ImageLayout.None;

            comboBoxGames.BackColor = Color.Black;
            comboBoxGames.ForeColor = Color.WhiteSmoke;
            comboBoxGames.FlatStyle = FlatStyle.Flat;

            textBoxFileSource.BackColor = Color.Black;
            textBoxFileSource.ForeColor = Color.WhiteSmoke;
            textBoxFileSource.BorderStyle = BorderStyle.FixedSingle;

            // Default (dark) button style
            buttonPatch.BackColor = Color.FromArgb(40, 40, 40);
            buttonPatch.ForeColor = Color.WhiteSmoke;
            buttonPatch.FlatStyle = FlatStyle.Flat;
            buttonPatch.FlatAppearance.BorderColor = Color.Gold;

            buttonChooseFile.BackColor = Color.FromArgb(40, 40, 40);
            buttonChooseFile.ForeColor = Color.WhiteSmoke;
            buttonChooseFile.FlatStyle = FlatStyle.Flat;
            buttonChooseFile.FlatAppearance.BorderColor = Color.Gold;

            labelCredit.ForeColor = Color.White;
            labelChooseGame.ForeColor = Color.WhiteSmoke;
            labelChooseFile.ForeColor = Color.WhiteSmoke;
            comboBoxGames.BackColor = Color.Black;
            comboBoxGames.ForeColor = Color.WhiteSmoke;

            // Icon, border style and title are set again here and take over from the values the
            // designer set.
            Icon = Resources.ball_gold_ico;
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            Text = "Premier Manager / PCFutbol Trainer v0.16";

            // Remove end-of-form black strip: align container backgrounds to form back color
            flowLayoutPanel.BackColor = Color.Black;
            // All three panels get the form's black, so the bubbles painted on them blend with the
            // ones drawn on the form behind.
            panelTop.BackColor = Color.Black;
            panel1.BackColor = Color.Black;
            
            // Style the checkbox for NO theme (dark)
            checkBoxSound.BackColor = Color.FromArgb(60, 60, 60);
            checkBoxSound.FlatAppearance.MouseOverBackColor = Color.FromArgb(80, 80, 80);
            checkBoxSound.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 100, 100);
            checkBoxSound.FlatAppearance.CheckedBackColor = Color.FromArgb(60, 60, 60);

            // The panels repaint on every timer tick, so double buffering is turned on for each of
            // them to stop flicker.
            EnableDoubleBuffering(flowLayoutPanel);
            EnableDoubleBuffering(panelTop);
            EnableDoubleBuffering(panel1);
            flowLayoutPanel.Paint += Panel_PaintBubbles;
            panelTop.Paint += Panel_PaintBubbles;
            panel1.Paint += Panel_PaintBubbles;
            // Called by hand once so the Patch and Run buttons sit in place before any resize
            // happens.
            Panel1_SizeChanged(this, EventArgs.Empty);
            _bubbleTimer = new System.Windows.Forms.Timer();
            // An interval of 33 ms gives about 30 ticks per second; the fade and speed values in
            // the bubble code are counted per tick.
            _bubbleTimer.Interval = 33;
            _bubbleTimer.Tick += (s, ev) =>
            {
                // Spawning runs before moving, so new bubbles move one step before they are first
                // painted.
                SpawnBubbles();
                UpdateBubbles();
                // use Invalidate to avoid immediate repaint performance hit
                Invalidate();
                flowLayoutPanel.Invalidate();
                panelTop.Invalidate();
                panel1.Invalidate();
            };
            _bubbleTimer.Start();
           
        }
        /// <summary>
        /// Draws bubbles on a child panel using form coordinates, so a bubble that crosses from the
        /// form onto a panel keeps its place.
        /// </summary>
        private void Panel_PaintBubbles(object sender, PaintEventArgs e)
        {
            if (!(sender is Control ctrl) || _bubbles.Count == 0) return;
            // Turns the panel origin into form client coordinates; for panel1 at (0, 349), a
            // bubble at form y = 360 is drawn at panel y = 11.
            var screen = ctrl.PointToScreen(Point.Empty);
            screen = PointToClient(screen);
            DrawBubbles(e.Graphics, screen.X, screen.Y);
        }
        /// <summary>
        /// DoubleBuffered is a protected property on Control, so reflection is the only way to set
        /// it on a control from outside.
        /// </summary>
        private static void EnableDoubleBuffering(Control control)
        {
            var prop = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            prop.SetValue(control, true, null);
        }
        /// <summary>
        /// Lays the Run and Patch buttons out from the right edge of panel1, with neither allowed
        /// to go left of the margin.
        /// </summary>
        private void Panel1_SizeChanged(object sender, EventArgs e)
        {
            const int margin = 10;
            const int gap = 12;
            int w = panel1.ClientSize.Width;

            // Position right-to-left: Patch at far right, Run immediately left of it
            buttonPatch.Left = Math.Max(margin, w - buttonPatch.Width - margin);
            // Example with width 455: Patch.Left = 455 - 72 - 10 = 373, and Run.Left = 373 - 12 -
            // 72 = 289.
            buttonRun.Left = Math.Max(margin, buttonPatch.Left - gap - buttonRun.Width);
        }
        void comboBoxGames_SelectedIndexChanged(object sender, EventArgs e)
        {
            displaySelectedGameControl();
        }
        /// <summary>
        /// Rebuilds the list of patch checkboxes for the selected game and then clears the file
        /// path.
        /// </summary>
        private void displaySelectedGameControl()
        {
            // Layout is suspended while the panel is emptied and refilled, and the finally block
            // resumes it even on the early return for a null game.
            flowLayoutPanel.SuspendLayout();
            try
            {
                Game SelectedGame = comboBoxGames.SelectedItem as Game;
                if (SelectedGame == null)
                {
                    Log("displaySelectedGameControl: game is null");
                    return;
                }
                Log($"displaySelectedGameControl: game={SelectedGame.Name}, patches={SelectedGame.GamePatchs.Count}");
                // The controls are copied out before Clear so they can be disposed afterwards,
                // because Clear only detaches them from the panel.
                var removedCheckBoxes = new Control[flowLayoutPanel.Controls.Count];
                flowLayoutPanel.Controls.CopyTo(removedCheckBoxes, 0);
                flowLayoutPanel.Controls.Clear();
                foreach (Control removed in removedCheckBoxes)
                {
                    removed.Dispose();
                }

                foreach (GamePatch gp in SelectedGame.GamePatchs)
                {
                    CheckBox checkbox = new CheckBox();
                    checkbox.AutoSize = true;
                    checkbox.Name = gp.Name;
                    checkbox.Text = gp.Name;
                    // Every other method here reads the GamePatch from this Tag, and the casts
                    // there expect that the panel holds nothing but these checkboxes.
                    checkbox.Tag = gp;
                    checkbox.ForeColor = Color.Gold;
                    checkbox.FlatStyle = FlatStyle.Flat;
                    checkbox.BackColor = Color.Black;
                    checkbox.UseVisualStyleBackColor = false;
                    checkbox.FlatAppearance.BorderColor = Color.DarkGray;
                    checkbox.FlatAppearance.BorderSize = 1;
                    checkbox.FlatAppearance.CheckedBackColor = Color.Black;
                    checkbox.FlatAppearance.MouseOverBackColor = Color.FromArgb(40, 40, 40);
                    checkbox.FlatAppearance.MouseDownBackColor = Color.FromArgb(60, 60, 60);
                    flowLayoutPanel.Controls.Add(checkbox);
                }
                // Clearing the path makes the user pick a file again for the new game; the
                // TextChanged event fires only if the text really changed.
                textBoxFileSource.Text = "";
                // Called directly so the checkboxes get refreshed even when the path was already
                // empty and no TextChanged event fired.
                refreshCheckBoxes();
            }
            finally
            {
                flowLayoutPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// The form's own bubbles are drawn at offset 0,0 because they are already kept in form
        /// client coordinates.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            DrawBubbles(e.Graphics, 0, 0);
        }

        /// <summary>
        /// Each bubble is stored by its centre, so the ellipse rectangle starts one radius up and
        /// to the left of it.
        /// </summary>
        private void DrawBubbles(Graphics g, int offsetX, int offsetY)
        {
            if (_bubbles.Count == 0) return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (var b in _bubbles)
            {
                var x = b.X - offsetX;
                var y = b.Y - offsetY;
                // Alpha goes from 0–1 to 0–255; a new bubble with Alpha 0.4 gets 102. A brush is
                // made and disposed for each bubble.
                using (var brush = new SolidBrush(Color.FromArgb((int)(b.Alpha * 255), Color.Gold)))
                {
                    g.FillEllipse(brush, x - b.Radius, y - b.Radius, b.Radius * 2f, b.Radius * 2f);
                }
            }
        }

        /// <summary>
        /// Adds between 4 and 8 bubbles just below the bottom edge, since the upper bound of Next
        /// is exclusive.
        /// </summary>
        private void SpawnBubbles()
        {
            const int maxBubbles = 120;
            // The cap is checked only before a batch, so up to seven more bubbles can push the
            // count past 120.
            if (_bubbles.Count >= maxBubbles) return;
            int spawn = _rng.Next(4, 9);
            // The left-drift band is half the client width but never less than 140; at a width of
            // 420 it is 210 px, so x falls between 180 and 390.
            float regionWidth = Math.Max(140f, ClientSize.Width * 0.5f);
            for (int i = 0; i < spawn; i++)
            {
                // The radius falls between 6 and 12 pixels.
                float r = (float)_rng.NextDouble() * 6f + 6f;
                float x, vx, vy;
                // About 40% of bubbles rise almost straight up near the right edge, and the rest
                // drift up and to the left.
                bool useRightSide = _rng.NextDouble() < 0.4;
                if (useRightSide)
                {
                    // The start falls 20 to 100 px in from the right edge, with a sideways speed
                    // of ±0.25 and an upward speed of 2.8 to 6.0 px per tick.
                    x = ClientSize.Width - 20f - (float)_rng.NextDouble() * 80f;
                    vx = (float)(_rng.NextDouble() * 0.5 - 0.25);
                    vy = -(float)(_rng.NextDouble() * 3.2 + 2.8);
                }
                else
                {
                    // Starts from 30 px in from the right edge and moves left by 0.8 to 3.2 and up
                    // by 2.5 to 5.5 px per tick.
                    x = (ClientSize.Width - 30f) - (float)_rng.NextDouble() * regionWidth;
                    vx = -(float)(_rng.NextDouble() * 2.4 + 0.8);
                    vy = -(float)(_rng.NextDouble() * 3.0 + 2.5);
                }

                // Bubbles start a radius plus up to 12 px below the visible area, so they slide
                // into view instead of popping up.
                float y = ClientSize.Height + r + (float)_rng.NextDouble() * 12f;
                _bubbles.Add(new Bubble
                {
                    X = x,
                    Y = y,
                    Radius = r,
                    Vx = vx,
                    Vy = vy,
                    Alpha = 0.20f + (float)_rng.NextDouble() * 0.20f
                });
            }
        }

        /// <summary>
        /// Moves every bubble one step, fades it, and removes it once it has faded out or has left
        /// by the top or the left edge.
        /// </summary>
        private void UpdateBubbles()
        {
            // The loop runs backwards so that RemoveAt never shifts an item that has not been
            // visited yet.
            for (int i = _bubbles.Count - 1; i >= 0; i--)
            {
                var b = _bubbles[i];
                b.X += b.Vx;
                b.Y += b.Vy;
                // A bubble that starts at the highest alpha of 0.40 fades out after about 89
                // ticks, roughly three seconds at 33 ms per tick.
                b.Alpha -= 0.0045f;

                if (b.Y + b.Radius < 0f || b.X + b.Radius < 0f || b.Alpha <= 0f)
                {
                    _bubbles.RemoveAt(i);
                    continue;
                }

                // Bubble is a struct, so b is a copy; without this write-back the new position and
                // alpha would be lost.
                _bubbles[i] = b;
            }
        }

        /// <summary>
        /// A value type kept in a list, so every change must be written back by index.
        /// </summary>
        private struct Bubble
        {
            public float X;
            public float Y;
            public float Radius;
            public float Vx;
            public float Vy;
            public float Alpha;
        }

        /// <summary>
        /// Selects the first game, which fires SelectedIndexChanged and builds its checkboxes, and
        /// then starts the music.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                Log("Form1_Load start");
                // If the game list is empty, this line throws and the catch below reports the
                // error.
                this.comboBoxGames.SelectedIndex = 0;
                Log($"Form1_Load after set SelectedIndex, selected={comboBoxGames.SelectedItem}");
                // The loader is initialised before MusicRunner.Start is called.
                BassMODLoader.Initialize();
                Log("Form1_Load after BassMODLoader.Initialize");
                
                MusicRunner.Start();
                Log("Form1_Load after MusicRunner.Start");

                this.Text = "Premier Manager / PCFutbol Trainer v0.16";
                Log("Form1_Load done");
            }
            catch (Exception ex)
            {
                Log("Form1_Load error: " + ex);
                MessageBox.Show(this, "Error on startup: " + ex.Message, "KeksPatch",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After showing the message the exception is thrown again, so a startup failure
                // still ends the Load event with an error.
                throw;
            }
        }

        /// <summary>
        /// Shared by panelTop and labelTitle, so a left press on either one begins dragging the
        /// window.
        /// </summary>
        private void PanelTop_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releases the mouse capture held by the control, so the message sent to the
                // form's handle next can take over the drag.
                ReleaseCapture();
                SendMessage(Handle, 0xA1, new IntPtr(2), IntPtr.Zero);
            }
        }

        private void PanelTop_MouseMove(object sender, MouseEventArgs e)
        {
            // The move event is handled by the system via SendMessage;
            // no manual movement needed here.
        }

        private void PanelTop_MouseUp(object sender, MouseEventArgs e)
        {
            // no-op
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the checked patch states into the game process, closing the trainer when no error
        /// comes back; this holds even when no byte had to change.
        /// </summary>
        private void buttonRun_Click(object sender, EventArgs e)
        {
            try
            {
                RunLivePatches(out var error);
                if (error != null)
                {
                    MessageBox.Show(this, error, "KeksPatch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Close the trainer when a live patch is successfully applied
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error while running live patch: " + ex.Message);
            }
        }

        /// <summary>
        /// Paints each dropdown row dark gray, lighter when selected, in WhiteSmoke text.
        /// </summary>
        private void ComboBoxGames_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // An index of -1 is skipped, since there is no item to paint in that case; the focus
            // rectangle is drawn either way.
            if (e.Index >= 0)
            {
                bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                using (var bg = new SolidBrush(selected ? Color.FromArgb(60, 60, 60) : Color.FromArgb(30, 30, 30)))
                {
                    e.Graphics.FillRectangle(bg, e.Bounds);
                }

                string text = comboBoxGames.Items[e.Index].ToString();
                using (var fg = new SolidBrush(Color.WhiteSmoke))
                {
                    e.Graphics.DrawString(text, e.Font, fg, e.Bounds);
                }
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Builds the patched bytes from the file on disk and the checkbox states, then asks where
        /// to save them.
        /// </summary>
        private void buttonPatch_Click(object sender, EventArgs e)
        {
            Game game = comboBoxGames.SelectedItem as Game;
            if (game == null)
            {
                MessageBox.Show("No game selected");
                return;
            }

            string error;
            byte[] programToPatch = GetPatchedProgram(out error);
            if (error != null)
            {
                MessageBox.Show(this, "The selected file is invalid. " + error);
                return;
            }

            saveFileDialog.FileName = game.DefaultExecutableName;
            saveFileDialog.Title = "Save patched file " + game.DefaultExecutableName + " to :";
            // The filter uses the extension of the default name; for x.exe it becomes "(All
            // .exe)|*.exe".
            saveFileDialog.Filter = "(All " + Path.GetExtension(game.DefaultExecutableName) + ")|*" + Path.GetExtension(game.DefaultExecutableName);

            // Nothing is written if the dialog is cancelled; the bytes already patched in memory
            // are simply dropped.
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllBytes(saveFileDialog.FileName, programToPatch);
                MessageBox.Show(this, "Patched file created !");
            }
        }

        /// <summary>
        /// Each edit of the path re-reads the file and updates the checkboxes and the error mark.
        /// </summary>
        private void textBoxFileSource_TextChanged(object sender, EventArgs e)
        {
            refreshCheckBoxes();
        }

        /// <summary>
        /// Opens a file dialog filtered to the selected game's executable extension.
        /// </summary>
        private void buttonChooseFile_Click(object sender, EventArgs e)
        {
            Game game = comboBoxGames.SelectedItem as Game;
            // Unlike the other handlers, this one uses the selected game without checking it for
            // null first.
            openFileDialog.FileName = game.DefaultExecutableName;
            openFileDialog.Filter = "(All " + Path.GetExtension(game.DefaultExecutableName) + ")|*" + Path.GetExtension(game.DefaultExecutableName);

            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Setting the text already fires refreshCheckBoxes; the file is read a second time
                // below only to show a warning box.
                textBoxFileSource.Text = openFileDialog.FileName;

                string error;
                getChoosenFileBytes(out error);
                if (error != null)
                {
                    MessageBox.Show(this, error, "KeksPatch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        //Retourne le binaire du programme choisi, null si le progamme n'est pas valide -> sets error
        private byte[] getChoosenFileBytes(out string error)
        {
            // Returns the bytes of the chosen file when it exists and its length equals the game's
            // ExecutableSize; otherwise it returns null and sets error.
            Game game = comboBoxGames.SelectedItem as Game;
            if (game == null)
            {
                error = "No game selected";
                return null;
            }
            // A missing or empty path gives the "Please choose" message, not an exception.
            if (File.Exists(textBoxFileSource.Text))
            {
                byte[] os = File.ReadAllBytes(textBoxFileSource.Text);
                // Only the length is checked, so any file of exactly ExecutableSize bytes passes.
                if (os != null && os.Length != game.ExecutableSize)
                {
                    error = "Selected file has not the correct size. It cannot be patched.";
                    return null;
                }
                error = null;
                return os;
            }
            else
            {
                error = "Please choose the file to patch";
            }
            return null;
        }

        //Utilise le tag de l'objet comme paramêtre (le GamePatch à utiliser)
        //Retourne les bytes du programme patche; null si le programme n'est pas valide -> sets error
        public byte[] GetPatchedProgram(out string error)
        {
            // Each checkbox either applies or undoes its patch, so the result follows the
            // checkboxes whatever state the file on disk was in.
            byte[] bytes = getChoosenFileBytes(out error);
            if (error != null) return null;

            // The cast in the foreach needs every control in the panel to be a CheckBox;
            // displaySelectedGameControl adds nothing else.
            foreach (CheckBox checkbox in flowLayoutPanel.Controls)
            {
                GamePatch gamePatch = (GamePatch)checkbox.Tag;
                if (checkbox.Checked)
                {
                    // The patch works on the same array in place; no copy is made for it.
                    gamePatch.ApplyPatch(bytes);
                }
                else
                {
                    gamePatch.UndoPatch(bytes);
                }
            }

            return bytes;
        }

        //Affiche l'erreur sur le bouton de choix du fichier si le programme n'est pas valide
        private void refreshCheckBoxes()
        {
            // Sets each checkbox from the chosen file and marks the file button with any error
            // message.
            string error;
            byte[] choosenProgram = getChoosenFileBytes(out error);

            // Whether the file is valid decides if the checkboxes get overwritten; a missing or
            // wrong-size file leaves them as the user set them.
            bool isValid = error == null;
            // The error text is shown next to the choose-file button, not next to the path box.
            errorProvider.SetError(buttonChooseFile, error);

            foreach (CheckBox checkbox in flowLayoutPanel.Controls)
            {
                GamePatch gamePatch = (GamePatch)checkbox.Tag;
                // Always allow toggling the patch even if file isn't selected yet
                checkbox.Enabled = true;
                checkbox.AutoCheck = true;
                // For a valid file the checkbox shows whether the patch's bytes are already
                // present in that file.
                if (isValid)
                    checkbox.Checked = gamePatch.IsPatchApplied(choosenProgram);
                
                checkbox.ForeColor = Color.Gold;
                checkbox.BackColor = Color.Black;
            }
        }

        /// <summary>
        /// Swaps the speaker icon and pauses or resumes the music to match the toggle.
        /// </summary>
        private void checkBoxSound_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSound.Checked)
            {
                checkBoxSound.Image = Resources.SpeakerIconOn16;
                MusicRunner.Resume();
            }
            else
            {
                checkBoxSound.Image = Resources.SpeakerIconOff16;
                MusicRunner.Pause();
            }
        }

        private void labelCredit_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The music is closed on FormClosed, which follows either the X button or the close after
        /// a successful live run.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MusicRunner.Close();
        }
        #region Live Patch Helpers

        /// <summary>
        /// Pairs every patch with its checkbox state and sends them for live writing; returns how
        /// many bytes were actually changed.
        /// </summary>
        private int RunLivePatches(out string error)
        {
            error = null;
            var selectedGame = comboBoxGames.SelectedItem as Game;
            if (selectedGame == null)
            {
                error = "No game selected for live patch.";
                return 0;
            }

            var patchesWithDesiredState = new List<(GamePatch patch, bool desired)>();
            foreach (CheckBox checkbox in flowLayoutPanel.Controls)
            {
                // The pattern match skips any control whose Tag is not a GamePatch and does not
                // throw for it.
                if (checkbox.Tag is GamePatch patch)
                {
                    patchesWithDesiredState.Add((patch, checkbox.Checked));
                }
            }

            return ApplyLiveToProcess(selectedGame, patchesWithDesiredState, out error);
        }

        /// <summary>
        /// Writes each correction of each selected patch into the running game's memory, one byte
        /// at a time. On failure it returns the count written so far along with an error.
        /// </summary>
        private int ApplyLiveToProcess(Game game, List<(GamePatch patch, bool desired)> selections, out string error)
        {
            error = null;
            var process = FindOrStartProcess(game, out error);
            if (process == null)
            {
                return 0;
            }

            IntPtr hProcess = IntPtr.Zero;
            try
            {
                // The base address and file path both come from the process's main module; the
                // path is used to read the section table from disk.
                var moduleBase = process.MainModule.BaseAddress;
                var exePath = process.MainModule.FileName;
                var sections = LoadSections(exePath);
                if (sections == null || sections.Count == 0)
                {
                    error = "Failed to read PE sections for address mapping.";
                    return 0;
                }

                // If the handle cannot be opened, the finally block still disposes the Process
                // object.
                hProcess = OpenProcess(PROCESS_VM_READ | PROCESS_VM_WRITE | PROCESS_VM_OPERATION, false, process.Id);
                if (hProcess == IntPtr.Zero)
                {
                    error = $"Cannot open process (pid {process.Id}). Try running as admin.";
                    return 0;
                }

                // Counts only bytes that really changed; a byte that already holds the desired
                // value is left alone and not counted.
                int applied = 0;
                foreach (var selection in selections)
                {
                    foreach (HexaSingleCorrection corr in selection.patch.HexaSingleCorrections)
                    {
                        long fileOffset = corr.Location;
                        // Offsets that lie outside every section's raw data map to zero and stop
                        // the run.
                        IntPtr vaAddress = MapFileOffsetToVA(moduleBase, sections, fileOffset);
                        if (vaAddress == IntPtr.Zero)
                        {
                            error = $"Failed to map file offset 0x{fileOffset:X} to memory.";
                            return applied;
                        }

                        // Checked means the patched value, unchecked means the original one, so
                        // unticking a patch in a running game undoes it.
                        byte desiredByte = selection.desired ? corr.ReplacementValue : corr.InitialValue;
                        byte[] buffer = new byte[1];
                        IntPtr bytesRead;
                        // Each byte is read first so that the write can be skipped when it is not
                        // needed; a partial read counts as a failure.
                        if (!ReadProcessMemory(hProcess, vaAddress, buffer, 1, out bytesRead) || bytesRead.ToInt32() != 1)
                        {
                            error = $"Failed reading memory at 0x{fileOffset:X}.";
                            return applied;
                        }

                        if (buffer[0] != desiredByte)
                        {
                            byte[] data = new byte[] { desiredByte };
                            IntPtr bytesWritten;
                            if (!WriteProcessMemory(hProcess, vaAddress, data, 1, out bytesWritten) || bytesWritten.ToInt32() != 1)
                            {
                                error = $"Failed writing memory at 0x{fileOffset:X}.";
                                return applied;
                            }
                            applied++;
                        }
                    }
                }

                return applied;
            }
            catch (Exception ex)
            {
                error = "Live patch failed: " + ex.Message;
                return 0;
            }
            finally
            {
                // The handle is closed only if it was opened, while the Process object is disposed
                // on every path that reaches this try.
                if (hProcess != IntPtr.Zero)
                {
                    CloseHandle(hProcess);
                }
                process.Dispose();
            }
        }

        /// <summary>
        /// Returns the first running process with the executable's name, starting the game if none
        /// is running. On failure it returns null and sets error.
        /// </summary>
        private Process FindOrStartProcess(Game game, out string error)
        {
            error = null;
            // Process names have no extension, so the default executable name must lose its
            // extension before the search.
            string exeNameNoExt = Path.GetFileNameWithoutExtension(game.DefaultExecutableName);
            var running = Process.GetProcessesByName(exeNameNoExt);
            if (running.Length > 0)
            {
                return running[0];
            }

            // Try start from selected file path or default relative
            string exePath = null;
            // Start-up path order: the chosen file if it exists, then the default name in the
            // trainer's own folder, then a file dialog.
            if (!string.IsNullOrWhiteSpace(textBoxFileSource.Text) && File.Exists(textBoxFileSource.Text))
            {
                exePath = textBoxFileSource.Text;
            }
            else
            {
                string candidate = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, game.DefaultExecutableName);
                if (File.Exists(candidate))
                {
                    exePath = candidate;
                }
            }

            if (exePath == null)
            {
                using (var dlg = new OpenFileDialog())
                {
                    dlg.Title = "Select game executable to run live";
                    dlg.FileName = game.DefaultExecutableName;
                    // The first filter entry matches only the exact default file name, and the
                    // second one allows any .exe.
                    dlg.Filter = $"Executable|{game.DefaultExecutableName}|All exe|*.exe";
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        error = "Process not running and no executable selected.";
                        return null;
                    }
                    exePath = dlg.FileName;
                }
            }

            try
            {
                var si = new ProcessStartInfo
                {
                    FileName = exePath,
                    WorkingDirectory = Path.GetDirectoryName(exePath)
                };
                // The Process that Start returns is disposed at once, because the process is
                // looked up again by name below.
                Process.Start(si)?.Dispose();
            }
            catch (Exception ex)
            {
                error = "Failed to launch game: " + ex.Message;
                return null;
            }

            // Wait briefly for the process to start
            for (int i = 0; i < 20; i++)
            {
                // Polls 20 times at 150 ms, up to about 3 seconds, while blocking the UI thread.
                Thread.Sleep(150);
                running = Process.GetProcessesByName(exeNameNoExt);
                if (running.Length > 0)
                {
                    return running[0];
                }
            }

            error = $"Started '{exeNameNoExt}' but could not detect the process. Try again or run as admin.";
            return null;
        }

        /// <summary>
        /// Holds the three section header fields needed to map raw file offsets to relative virtual
        /// addresses.
        /// </summary>
        private class PeSection
        {
            public uint VirtualAddress;
            public uint PointerToRawData;
            public uint SizeOfRawData;
        }

        /// <summary>
        /// Reads the section table of a PE file; any read or format error, such as a short file or
        /// a bad offset, returns null.
        /// </summary>
        private List<PeSection> LoadSections(string exePath)
        {
            try
            {
                using (var fs = new FileStream(exePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var br = new BinaryReader(fs))
                {
                    // Offset 0x3C of the DOS header holds the file position of the PE signature.
                    fs.Seek(0x3C, SeekOrigin.Begin);
                    int peOffset = br.ReadInt32();
                    fs.Seek(peOffset, SeekOrigin.Begin);
                    uint peSig = br.ReadUInt32();
                    if (peSig != 0x4550) // "PE\0\0"
                    {
                        return null;
                    }

                    // COFF header
                    ushort machine = br.ReadUInt16();
                    ushort numberOfSections = br.ReadUInt16();
                    uint timeDateStamp = br.ReadUInt32();
                    uint ptrToSymbolTable = br.ReadUInt32();
                    uint numberOfSymbols = br.ReadUInt32();
                    // The section table starts right after the optional header, whose size comes
                    // from the COFF header, so the code jumps there without parsing the header.
                    ushort sizeOfOptionalHeader = br.ReadUInt16();
                    ushort characteristics = br.ReadUInt16();

                    // Optional header skip
                    long afterOptionalHeader = fs.Position + sizeOfOptionalHeader;
                    // Need to read magic at optional header start
                    ushort magic = br.ReadUInt16();
                    // Seek to end of optional header
                    fs.Seek(afterOptionalHeader, SeekOrigin.Begin);

                    var sections = new List<PeSection>();
                    // Each 40-byte section header is read as an 8-byte name plus four 4-byte
                    // fields (24 bytes); the seek skips the other 16.
                    for (int i = 0; i < numberOfSections; i++)
                    {
                        // Section header is 40 bytes
                        byte[] nameBytes = br.ReadBytes(8); // Name
                        uint virtualSize = br.ReadUInt32();
                        uint virtualAddress = br.ReadUInt32();
                        uint sizeOfRawData = br.ReadUInt32();
                        uint pointerToRawData = br.ReadUInt32();
                        // Skip remaining fields (relocs, line numbers, counts, characteristics)
                        fs.Seek(16, SeekOrigin.Current); // 16 bytes
                        sections.Add(new PeSection
                        {
                            VirtualAddress = virtualAddress,
                            PointerToRawData = pointerToRawData,
                            SizeOfRawData = sizeOfRawData
                        });
                    }
                    return sections;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the section whose raw data holds the offset, and adds the offset's distance into
        /// that section to its virtual address and the module base.
        /// </summary>
        private IntPtr MapFileOffsetToVA(IntPtr moduleBase, List<PeSection> sections, long fileOffset)
        {
            foreach (var s in sections)
            {
                long start = s.PointerToRawData;
                long end = s.PointerToRawData + s.SizeOfRawData;
                if (fileOffset >= start && fileOffset < end)
                {
                    // Example: raw pointer 0x400, raw size 0x1000, virtual address 0x1000; file
                    // offset 0x450 gives an RVA of 0x1050, so the result is base + 0x1050.
                    long rva = s.VirtualAddress + (fileOffset - start);
                    return IntPtr.Add(moduleBase, (int)rva);
                }
            }
            // Zero is the "not mapped" signal that ApplyLiveToProcess checks for.
            return IntPtr.Zero;
        }

        #endregion
    }
}
