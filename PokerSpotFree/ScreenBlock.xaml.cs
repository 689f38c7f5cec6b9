/*
 * One monitor's tile: a title, images and an up-down control holding that screen's table count.
 * Edits made in the control reach the main window's debounce timer. The main window reads and
 * writes counts through GetTableCount and SetTableCount, and SetTableCount keeps them even and
 * non-negative.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PokerSpotFree
{
    public partial class ScreenBlock : UserControl
    {
        private int _screenIndex;
        /// <summary>
        /// Mirrors the up-down value, but GetTableCount reads the control directly.
        /// </summary>
        private int _tableCount;

        public ScreenBlock(int index)
        {
            InitializeComponent();
            _screenIndex = index;
            lblTitle.Content = $"Screen {index}";
            updown.ValueChanged += Updown_ValueChanged;
        }

        /// <summary>
        /// Finds the main window through the application rather than a stored reference; if that
        /// window is not a MainWindow, the value is kept but nothing is applied.
        /// </summary>
        private void Updown_ValueChanged(object sender, int newValue)
        {
            _tableCount = newValue;

            // On remonte à la fenêtre principale pour déclencher l’auto-apply
            if (Application.Current.MainWindow is MainWindow mw)
            {
                mw.TriggerAutoApply();
            }
        }

        public int GetTableCount()
        {
            return updown.ReadValue();
        }

        public void SetTableCount(int value)
        {
            // For example, 7 becomes 6, -3 becomes 0 and 4 stays 4.
            if (value < 0) value = 0;
            if (value % 2 != 0) value -= 1;

            _tableCount = value;
            updown.WriteValue(value);
        }

        public void SetAvailable(bool available)
        {
            if (available)
            {
                imgScreen.Opacity = 1.0;
                imgHabillage.Opacity = 0.0;
                lblTitle.Content = $"Screen {_screenIndex}";
                lblTitle.Foreground = Brushes.Black;
                lblTitle.ClearValue(FontSizeProperty);
                updown.IsEnabled = true;
                updown.Opacity = 1.0;
            }
            else
            {
                imgScreen.Opacity = 0.7;
                imgHabillage.Opacity = 1.0;
                lblTitle.Content = $"Screen {_screenIndex}\n(disabled)";
                lblTitle.Foreground = Brushes.Gray;
                lblTitle.FontSize = 11;
                updown.IsEnabled = false;
                // Hidden and also disabled, so it can't be changed while invisible.
                updown.Opacity = 0.0; // on cache le numérique
            }
        }
    }
}
