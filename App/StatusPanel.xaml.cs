/*
 * Shows a status row for one numbered item: a label, two overlaid icons and a CounterControl. When
 * the user changes the counter, the panel calls TriggerAutoApply on MainWindow. SetCounterValue
 * writes values with UpdatingFromLoad raised, so loaded values do not trigger that call.
 * SetEnabledState and SetPendingState change the icon opacity, the label text and colour, and show
 * or hide the counter.
 */
using System.Windows;
using System.Windows.Controls;

namespace App
{
    public sealed partial class StatusPanel : UserControl
    {

        private int _idx;
        /// <summary>
        /// True only during SetCounterValue's write. WriteValue raises ValueChanged synchronously,
        /// so the handler sees the flag while it is set.
        /// </summary>
        private bool UpdatingFromLoad;

        public StatusPanel(int index)
        {
            InitializeComponent();

            _idx = index;

            // set initial button text
            statusLabel.Content = $"{ResourceStrings.eg(408876260)}{index}";

            // Subscribed after InitializeComponent, because the counter exists only from then on.
            counter.ValueChanged += Counter_ValueChanged;
        }

        //
        // • - - - - - - - - - - - - - - - Misc - - - - - - - - - - - - - - - •
        //

        // used when loading config... for button value
        public int GetCounterValue()
        {
            return counter.ReadValue();
        }

        // user loading/saving/changing button value
        public void SetCounterValue(int v)
        {
            // Example: 7 becomes 6 and -3 becomes 0, so values match the counter's step of 2.
            // WriteValue still caps at its maximum, so 50 becomes 40.
            if (v < 0) v = 0;
            if (v % 2 != 0) v -= 1;

            UpdatingFromLoad = true;

            // The finally block clears the flag even if WriteValue or a handler throws, so later
            // user clicks still reach the main window.
            try
            {
                counter.WriteValue(v);
            }
            finally
            {
                UpdatingFromLoad = false;
            }
        }


        // handler for the counter's value changes
        private void Counter_ValueChanged(object? sender, int value)
        {
            // Block if we're updating from load/reset
            if (UpdatingFromLoad)
                return;

            // Restart the main window's debounce
            if (Application.Current.MainWindow is PokerSpotFree.MainWindow win)
                win.TriggerAutoApply();
        }

        //
        // • - - - - - - - - - - - - - - Visio/estethics - - - - - - - - - - - - - - - •
        //

        public void SetEnabledState(bool enabled)
        {

            if (enabled)
            {
                enabledIcon.Opacity = 1.0;
                disabledIcon.Opacity = 0.0;
                // The label is rebuilt here because the dimmed and pending states add a suffix to
                // it.
                statusLabel.Content = $"{ResourceStrings.eg(408876260)}{_idx}"; // set button label
                statusLabel.Foreground = System.Windows.Media.Brushes.Black;
                statusLabel.FontSize = 14;
                counter.IsEnabled = true;
                counter.Opacity = 1.0;
            }
            else  // go dimmed 70%
            {
                enabledIcon.Opacity = 0.7;
                disabledIcon.Opacity = 1.0;
                statusLabel.Content = $"{ResourceStrings.eg(408876260)}{_idx}{ResourceStrings.eg(408876266)}";
                statusLabel.Foreground = System.Windows.Media.Brushes.Gray;
                statusLabel.FontSize = 11;
                counter.IsEnabled = false;
                // Opacity 0 with IsEnabled false hides the counter and blocks input, but it stays
                // in place on the canvas.
                counter.Opacity = 0.0;
            }
        }

        //
        // • - - - - - - - - - - - - - - Add/remove - - - - - - - - - - - - - - - •
        //

        public void SetPendingState(bool pending)
        {

            // Only true changes anything, and false keeps the current look, so leaving this state
            // takes a call to SetEnabledState.
            if (pending)
            {
                enabledIcon.Opacity = 0.35;   // go dimmed 35%
                disabledIcon.Opacity = 1.0;
                statusLabel.Content = $"{ResourceStrings.eg(408876260)}{_idx}{ResourceStrings.eg(408876164)}";
                statusLabel.Foreground = System.Windows.Media.Brushes.Gray;
                statusLabel.FontSize = 11;
                counter.IsEnabled = false;
                counter.Opacity = 0.0;
            }
        }
    }
}
