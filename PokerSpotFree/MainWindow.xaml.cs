/*
 * Keeps one control per possible monitor (ten in all), greys out those beyond the monitors found,
 * and turns the margin slider and per-screen table counts into INI text: a General section
 * followed by sections Screen1 to ScreenN. Every edit goes through a debounce timer. When it
 * fires, config.ini next to the executable is rewritten, every PokerSpot process is killed and
 * PokerSpot.exe is started again. Named layouts live in the configs folder and are read back by
 * position, so section ScreenK always feeds the K-th block. Sign-in state is held only in memory
 * and is cleared on logout.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace PokerSpotFree
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Debounce timer that is restarted on each change and fires once, so a burst of edits
        /// leads to a single save and restart. It is created after the startup load, so it is still
        /// null while defaults are being pushed into the controls.
        /// </summary>
        private DispatcherTimer autoApplyTimer;
        /// <summary>
        /// Quiet period in milliseconds: with 350, three clicks 100 ms apart give one apply 350 ms
        /// after the third.
        /// </summary>
        private int autoApplyDelayMs = 350; // délai avant application automatique
        /// <summary>
        /// Folder for named layouts, built from AppContext.BaseDirectory and created in the
        /// constructor if it is absent.
        /// </summary>
        string configsFolder;

        /// <summary>
        /// Toggled only by btn_auth_Click.
        /// </summary>
        private bool _isLoggedIn = false;

        private const string BUG_RECIPIENT_EMAIL = "bugreport@mail.example";

        // éléments liés à l'auth
        private string _currentUserEmail = "";
        /// <summary>
        /// Kept with the e-mail only to prefill the next sign-in dialog; no password is held after
        /// that dialog closes.
        /// </summary>
        private bool _stayConnected = false;

        public MainWindow()
        {
            InitializeComponent();

            // Order matters: the blocks must exist before availability and default counts can be
            // applied to them, and the INI write below reads those same blocks.
            GenerateScreenBlocks(10);
            ApplyScreenAvailability();
            LoadDefaultConfig();

            // Appliquer automatiquement la config par défaut au démarrage
            SaveConfigToIni();
            // Startup always rewrites config.ini and restarts PokerSpot, even when default.ini is
            // absent, in which case the controls' initial values are written.
            RestartPokerSpot();
            Directory.CreateDirectory(
               Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configs")
);
            // Timer d'auto-application
            autoApplyTimer = new DispatcherTimer();
            autoApplyTimer.Interval = TimeSpan.FromMilliseconds(autoApplyDelayMs);
            autoApplyTimer.Tick += AutoApplyTimer_Tick;
            Closing += MainWindow_Closing;
            configsFolder = Path.Combine(AppContext.BaseDirectory, "Configs");

            if (!Directory.Exists(configsFolder))
            {
                Directory.CreateDirectory(configsFolder);
            }

        }

        // ======================================================
        // LOAD / SAVE CONFIG
        // ======================================================
        private void LoadDefaultConfig()
        {
            // Parses default.ini into section, then key, then value maps; a missing file leaves
            // the controls at their current values.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configs", "default.ini");
            if (!File.Exists(path)) return;

            var lines = File.ReadAllLines(path);
            var sections = new Dictionary<string, Dictionary<string, string>>();
            string current = "";

            foreach (var l in lines)
            {
                string line = l.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // For "[Screen2]" this gives "Screen2"; a repeated header reuses its
                    // dictionary, so later keys overwrite earlier ones.
                    current = line.Substring(1, line.Length - 2);
                    if (!sections.ContainsKey(current))
                        sections[current] = new Dictionary<string, string>();
                }
                else if (line.Contains("=") && current != "")
                {
                    // Only the text before the first '=' and between the first and second '=' is
                    // used, so "Margin=10" gives key "Margin" and value "10"; keys and values are
                    // not trimmed here.
                    var parts = line.Split('=');
                    sections[current][parts[0]] = parts[1];
                }
            }

            // Setting the slider raises Margin_Cursor_ValueChanged; during construction the timer
            // does not exist yet, so no auto-apply is queued.
            if (sections.ContainsKey("General") && sections["General"].ContainsKey("Margin")
                && int.TryParse(sections["General"]["Margin"], out int margin))
                Margin_Cursor.Value = margin;

            // Sections are matched by position among ScreenBlock children: the first block reads
            // Screen1, and sections beyond the number of blocks are ignored; a missing section
            // leaves that block unchanged.
            int index = 1;
            foreach (var child in screensPanel.Children)
            {
                if (child is ScreenBlock s)
                {
                    string sec = $"Screen{index}";
                    if (sections.ContainsKey(sec) && sections[sec].ContainsKey("Tables")
                        && int.TryParse(sections[sec]["Tables"], out int tables))
                        s.SetTableCount(tables);
                    index++;
                }
            }
        }
        /// <summary>
        /// Reads a chosen layout the way LoadDefaultConfig does, but trims keys and values.
        /// </summary>
        private void LoadConfigFromFile(string path)
        {
            if (!File.Exists(path))
                return;

            // Lecture basique style LoadDefaultConfig
            string[] lines = File.ReadAllLines(path);
            var sections = new Dictionary<string, Dictionary<string, string>>();
            string current = "";

            foreach (var l in lines)
            {
                string line = l.Trim();

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2);
                    if (!sections.ContainsKey(current))
                        sections[current] = new Dictionary<string, string>();
                }
                else if (line.Contains("=") && current != "")
                {
                    var parts = line.Split('=');
                    string key = parts[0].Trim();
                    string value = parts[1].Trim();
                    sections[current][key] = value;
                }
            }

            // ----- Général -----
            if (sections.ContainsKey("General") &&
                sections["General"].ContainsKey("Margin"))
            {
                if (int.TryParse(sections["General"]["Margin"], out int margin))
                    Margin_Cursor.Value = margin;
            }

            // ----- Screens -----
            int index = 1;
            foreach (var child in screensPanel.Children)
            {
                if (child is ScreenBlock s)
                {
                    string sec = $"Screen{index}";
                    if (sections.ContainsKey(sec) &&
                        sections[sec].ContainsKey("Tables"))
                    {
                        if (int.TryParse(sections[sec]["Tables"], out int tables))
                            s.SetTableCount(tables);
                    }
                    index++;
                }
            }

            // Appliquer tout de suite PokerSpot
            SaveConfigToIni();
            // The loaded layout is applied at once: config.ini is rewritten from the updated
            // controls and PokerSpot is restarted.
            RestartPokerSpot();
        }
        private void Margin_Cursor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider snaps to whole ticks from 0 to 50, so the cast only drops the .0 for
            // display.
            MarginValue.Text = ((int)e.NewValue).ToString();
            TriggerAutoApply();
        }

        private void AutoApplyTimer_Tick(object? sender, EventArgs? e)
        {
            // Stopping first makes the tick run once per burst of changes; the timer runs again
            // only when TriggerAutoApply is called.
            autoApplyTimer.Stop();
            SaveConfigToIni();
            RestartPokerSpot();
        }



        /// <summary>
        /// Public so that ScreenBlock can reach it. Stopping and then starting resets the
        /// countdown, so the apply waits for the last change; it returns early while the
        /// constructor is still loading values and the timer is null.
        /// </summary>
        public void TriggerAutoApply()
        {
            if (autoApplyTimer == null) return;
            autoApplyTimer.Stop();
            autoApplyTimer.Start();
        }

        // ======================================================
        // SCREENS MANAGEMENT
        // ======================================================
        private void GenerateScreenBlocks(int count)
        {
            // Clearing first keeps exactly count blocks, numbered 1 to count, which is what the
            // Screen sections are matched against.
            screensPanel.Children.Clear();

            for (int i = 1; i <= count; i++)
            {
                ScreenBlock block = new ScreenBlock(i);
                screensPanel.Children.Add(block);
            }
        }

        private int GetNumberOfScreens()
        {
            // The count follows ScreenHelper's enumeration, the same order used to number the
            // screens.
            return ScreenHelper.GetScreens().Count;
        }

        private void ApplyScreenAvailability()
        {
            int availableScreens = GetNumberOfScreens();

            for (int i = 0; i < screensPanel.Children.Count; i++)
            {
                if (screensPanel.Children[i] is ScreenBlock block)
                {
                    // Panel position i maps to monitor i+1: with two monitors, blocks 1 and 2 are
                    // enabled and 3 to 10 disabled. Disabled blocks keep their counts and are
                    // still written to the INI.
                    bool available = (i + 1) <= availableScreens;
                    block.SetAvailable(available);
                }
            }
        }

        /// <summary>
        /// Writes the whole layout and overwrites any existing file; every block gets a section,
        /// including disabled ones.
        /// </summary>
        private void WriteConfigIni(string path)
        {
            using (StreamWriter sw = new StreamWriter(path, false))
            {
                sw.WriteLine("[General]");
                sw.WriteLine($"Margin={(int)Margin_Cursor.Value}");
                sw.WriteLine();

                for (int i = 0; i < screensPanel.Children.Count; i++)
                {
                    if (screensPanel.Children[i] is ScreenBlock block)
                    {
                        // Negatives become 0 and odd values drop by one, so 5 is written as 4 and
                        // -3 as 0, matching ScreenBlock.SetTableCount.
                        int value = block.GetTableCount();
                        if (value < 0) value = 0;
                        if (value % 2 != 0) value -= 1;

                        // Section numbers follow panel position; they match the block titles
                        // because GenerateScreenBlocks creates the blocks in order.
                        sw.WriteLine($"[Screen{i + 1}]");
                        sw.WriteLine($"Tables={value}");
                        sw.WriteLine();
                    }
                }
            }
        }

        private void SaveConfigToIni()
        {
            // This is the file every apply rewrites before PokerSpot is restarted.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            WriteConfigIni(path);
        }

        private void RestartPokerSpot()
        {
            // Existing instances are stopped before the check below, so a missing executable
            // leaves none running.
            KillPokerSpotIfRunning();

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PokerSpot.exe");
            if (!File.Exists(exe))
            {
                MessageBox.Show("PokerSpot.exe introuvable.", "Erreur",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            Process.Start(new ProcessStartInfo
            {
                FileName = exe,
                UseShellExecute = true,
                CreateNoWindow = true
            });
        }

        private void KillPokerSpotIfRunning()
        {
            // Matches every process with that name, not only ones started here. Each gets up to
            // one second to exit, and failures such as a process that has already exited are
            // ignored.
            foreach (var p in Process.GetProcessesByName("PokerSpot"))
            {
                try { p.Kill(); p.WaitForExit(1000); } catch { }
            }
        }

        // ======================================================
        // BUTTONS
        // ======================================================
        private void Btn_SetDefault(object sender, RoutedEventArgs e)
        {
            // Writes default.ini in the same layout as WriteConfigIni, but with counts as read
            // from the controls and no even rounding; the rounding happens when LoadDefaultConfig
            // passes them to SetTableCount.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configs");
            Directory.CreateDirectory(dir);

            string path = Path.Combine(dir, "default.ini");

            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.WriteLine("[General]");
                sw.WriteLine($"Margin={(int)Margin_Cursor.Value}");
                sw.WriteLine();

                int index = 1;
                foreach (var child in screensPanel.Children)
                {
                    if (child is ScreenBlock block)
                    {
                        sw.WriteLine($"[Screen{index}]");
                        sw.WriteLine($"Tables={block.GetTableCount()}");
                        sw.WriteLine();
                        index++;
                    }
                }
            }

            MessageBox.Show("Default configuration saved successfully.", "Saved",
                MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void btn_exit_Click(object sender, RoutedEventArgs e)
        {
            // Stops PokerSpot before the window goes away.
            KillPokerSpotIfRunning();
            Close();
        }

        private void btn_reduc_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void btn_help_Click(object sender, RoutedEventArgs e)
        {
            var help = new App.MessageWindow
            {
                Owner = this
            };
            help.ShowDialog();
        }


        private void Btn_Apply(object sender, RoutedEventArgs e)
        {
            // Applies immediately, without waiting for the debounce timer.
            SaveConfigToIni();
            RestartPokerSpot();
        }

        private void Btn_SaveConfig(object sender, RoutedEventArgs e)
        {
            try
            {
                // Created again here in case the folder was removed after startup.
                if (!Directory.Exists(configsFolder))
                    Directory.CreateDirectory(configsFolder);

                var win = new SaveConfigWindow();
                win.Owner = this;

                if (win.ShowDialog() == true)
                {
                    // nom choisi par l’utilisateur (avec .ini)
                    string userName = win.FileName;   // ex: "exempleName.ini"
                    // Guarantees the .ini suffix whatever the dialog returns, so "deep" becomes
                    // "deep.ini".
                    string finalName = userName.EndsWith(".ini", StringComparison.OrdinalIgnoreCase) ? userName : userName + ".ini";

                    string path = Path.Combine(configsFolder, finalName);

                    // An existing file with the same name is overwritten without asking.
                    WriteConfigIni(path);
                    MessageBox.Show("Configuration enregistrée.", "OK",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                // Any failure while creating the folder or writing the file is reported only by
                // its message.
                MessageBox.Show(ex.Message);
            }
        }


        private void WriteConfigToFile(string path)
        {
            // Same layout as WriteConfigIni, but the counts come from GetTablesPerScreen and are
            // written as they are, without the even rounding.
            int[] tables = GetTablesPerScreen();
            int margin = (int)Margin_Cursor.Value;

            using (var sw = new StreamWriter(path, false))
            {
                sw.WriteLine("[General]");
                sw.WriteLine($"Margin={margin}");
                sw.WriteLine();

                for (int i = 0; i < tables.Length; i++)
                {
                    sw.WriteLine($"[Screen{i + 1}]");
                    sw.WriteLine($"Tables={tables[i]}");
                    sw.WriteLine();
                }
            }
        }



        public int[] GetTablesPerScreen()
        {
            // Counts come back in panel order, with index 0 being Screen1, and include disabled
            // blocks.
            List<int> result = new List<int>();
            foreach (var child in screensPanel.Children)
            {
                if (child is ScreenBlock block)
                {
                    result.Add(block.GetTableCount()); // valeur de l'UpDown
                }
            }
            return result.ToArray();
        }
        private void WindowDrag(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is down, hence the check; it lets the
            // borderless window be moved by its title image.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        private async void Btn_ShowScreenNumbers(object sender, RoutedEventArgs e)
        {
            // Uses the same enumeration order as ApplyScreenAvailability, so the numbers shown
            // match the block titles.
            var screens = ScreenHelper.GetScreens();
            var windows = new List<ScreenNumberWindow>();

            int index = 1;
            foreach (var screen in screens)
            {
                var win = new ScreenNumberWindow(index);

                // Centres the 200 by 200 window: for a monitor at Left 1920 with Width 1920 this
                // gives 1920 + (1920 - 200) / 2 = 2780.
                win.Left = screen.Left + (screen.Width - win.Width) / 2;
                win.Top = screen.Top + (screen.Height - win.Height) / 2;

                win.Show();
                windows.Add(win);
                index++;
            }

            // Awaiting keeps the UI responsive; each click opens its own set of windows, and each
            // set is closed three seconds later.
            await Task.Delay(3000);

            foreach (var w in windows)
                w.Close();
        }

        private void MainWindow_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops every PokerSpot process whenever the window closes, including through Alt+F4.
            KillPokerSpotIfRunning();
        }
        private void Btn_LoadConfig(object sender, RoutedEventArgs e)
        {
            var winLoad = new App.FileSelectWindow();
            winLoad.Owner = this;

            // A true result with a null path loads nothing.
            if (winLoad.ShowDialog() == true && winLoad.GetSelectedFilePath() != null)
            {
                LoadConfigFromFile(winLoad.GetSelectedFilePath());
            }
        }

        private void btn_auth_Click(object sender, RoutedEventArgs e)
        {
            // Déjà connecté -> action différente (Logout)
            if (_isLoggedIn)
            {
                // Logging out only clears these fields and relabels the button.
                _isLoggedIn = false;
                _currentUserEmail = "";
                _stayConnected = false;
                btn_auth.Content = "Login";

                MessageBox.Show(
                    "Déconnecté.",
                    "Info",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information
                );
                return;
            }

            // on ouvre la fenêtre d'auth, en la préremplissant
            var winAuth = new App.LoginWindow(_currentUserEmail, _stayConnected);
            winAuth.Owner = this;

            bool? dialogResult = winAuth.ShowDialog();

            if (dialogResult == true)
            {
                // Blank fields are rejected after the dialog closes and the state stays logged
                // out; this method checks the credentials against nothing else.
                if (string.IsNullOrWhiteSpace(winAuth.GetUserName()) ||
                    string.IsNullOrWhiteSpace(winAuth.GetPassword()))
                {
                    MessageBox.Show(
                        "Email et mot de passe requis.",
                        "Erreur",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning
                    );
                    return;
                }

                // Signing in here only records the e-mail and the choice; the password is not
                // kept.
                _isLoggedIn = true;
                _currentUserEmail = winAuth.GetUserName();
                _stayConnected = winAuth.GetRememberMe();

                btn_auth.Content = "Logout";

                MessageBox.Show(
                    "Connecté en tant que " + _currentUserEmail,
                    "OK",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information
                );
            }
        }


        private void btn_bug_Click(object sender, RoutedEventArgs e)
        {
            // Passes the fixed recipient to the report dialog, which is shown modally over this
            // window.
            var winBug = new BugReportWindow(BUG_RECIPIENT_EMAIL);
            winBug.Owner = this;
            winBug.ShowDialog();
        }




    }
}
