/*
 * Shows one monitor's number in a large, borderless, topmost window.
 */
using System.Windows;

namespace PokerSpotFree
{
    public partial class ScreenNumberWindow : Window
    {
        public ScreenNumberWindow(int number)
        {
            InitializeComponent();
            txtNumber.Text = number.ToString();
        }
    }
}
