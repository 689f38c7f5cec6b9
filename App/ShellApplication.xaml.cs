/*
 * Runs startup: shows a topmost splash window centred on the first monitor that ScreenHelper
 * reports, waits about 1.2 seconds, closes it, then creates MainWindow and shows it as the
 * application's main window. Shutdown stays explicit until the main window exists, so closing the
 * splash cannot end the application.
 */
using System.Windows;

namespace App
{
    public sealed partial class ShellApplication : System.Windows.Application
    {
        private async void Application_Startup(object sender, StartupEventArgs e)
        {
            // Under the default mode, closing the splash while no other window is open would end
            // the application.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            // 1. Create logo window
            var logo = new SplashWindow();

            // 2. Position logo on first screen
            var screens = PokerSpotFree.ScreenHelper.GetScreens();
            if (screens.Count == 0)
            {
                logo.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                var first = screens[0];
                logo.WindowStartupLocation = WindowStartupLocation.Manual;
                logo.Left = first.Left + (first.Width - logo.Width) / 2.0;
                logo.Top = first.Top + (first.Height - logo.Height) / 2.0;
            }

            // 3. Show logo
            logo.Topmost = true;
            logo.Show();

            // Allow logo to render (SLEEP via Task.Delay simulates Thread.Sleep asynchronously)
            await System.Threading.Tasks.Task.Yield();
            // Yield lets the dispatcher draw the splash first, and the splash's own timer keeps
            // ticking during the delay because the UI thread stays free.
            await System.Threading.Tasks.Task.Delay(1200);

            // 4. Close logo
            logo.Close();

            // ---- MAIN WINDOW STARTUP ----
            try
            {
                var main = new PokerSpotFree.MainWindow();
                MainWindow = main;
                ShutdownMode = ShutdownMode.OnMainWindowClose;
                main.Show();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Startup Error");
                // Needed because the mode is still explicit when the main window constructor
                // throws, so the process would otherwise keep running with no window.
                Shutdown();
            }
        }
    }
}
