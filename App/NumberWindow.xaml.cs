/*
 * Shows the given integer as large centred text in a window sized to its content.
 */
using System.Windows;

namespace App
{
    public sealed partial class NumberWindow : Window
    {
        public NumberWindow(int number)
        {
            InitializeComponent();

            numberText.Text = number.ToString();
        }
    }
}
