/*
 * Shows a borderless progress bar that a dispatcher timer fills by 2 every 25 ms. It reaches 100
 * after 50 ticks, about 1.25 seconds, then stops the timer, raises Completed and closes itself.
 */
using System;
using System.Windows;

namespace App
{
    // simple progressbar window to show until main window is loaded...
    // mostly placebo
    public sealed partial class SplashWindow : Window
    {
        private System.Windows.Threading.DispatcherTimer timer;
        int timerTickCount = 0;

        public event Action? Completed;

        public SplashWindow()
        {
            InitializeComponent();

            // progressbar animation timer
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(25);
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object? sender, EventArgs e)
        {
            timerTickCount += 2;
            progressBar.Value = timerTickCount;

            // closes logo after progress completes
            if (timerTickCount >= 100)
            {
                timer.Stop();
                // Completed fires before Close, so handlers run while the window is still open.
                Completed?.Invoke();
                Close();
            }
        }
    }
}
