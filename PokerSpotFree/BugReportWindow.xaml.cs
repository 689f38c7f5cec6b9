/*
 * Modal dialog that takes a bug description and hands it to the user's mail program as a mailto:
 * link to the given recipient, with the subject and the description as the body, both escaped.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace PokerSpotFree
{
    public partial class BugReportWindow : Window
    {
        private readonly string _recipient;

        public BugReportWindow(string recipient)
        {
            InitializeComponent();
            _recipient = recipient;
        }

        private void BtnSend_Click(object sender, RoutedEventArgs e)
        {
            lblError.Visibility = Visibility.Collapsed;
            string description = txtDescription.Text.Trim();

            if (string.IsNullOrWhiteSpace(description))
            {
                lblError.Text = "Please describe the problem.";
                lblError.Visibility = Visibility.Visible;
                return;
            }

            string link = $"mailto:{_recipient}?subject={Uri.EscapeDataString("Bug report")}" +
                          $"&body={Uri.EscapeDataString(description)}";
            try
            {
                Process.Start(new ProcessStartInfo { FileName = link, UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            DialogResult = true;
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
