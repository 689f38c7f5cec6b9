/*
 * Collects a user name, a password and a remember choice in a modal dialog. The values are copied
 * into fields only when OK is pressed, so after Cancel or closing the window the getters return
 * empty strings and false.
 */
using System.Windows;

namespace App
{
    // asks the user for credentials
    public sealed partial class LoginWindow : Window
    {
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private bool _rememberMe = false;

        public LoginWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prefills the form, and a null user name becomes empty.
        /// </summary>
        public LoginWindow(string userName, bool rememberMe) : this()
        {
            userNameBox.Text = userName ?? string.Empty;
            rememberCheckBox.IsChecked = rememberMe;
        }

        public string GetUserName() => _userName;
        private void SetUserName(string value) => _userName = value;

        public string GetPassword() => _password;
        private void SetPassword(string value) => _password = value;

        public bool GetRememberMe() => _rememberMe;
        private void SetRememberMe(bool value) => _rememberMe = value;

        private void OK_Click(object? sender, RoutedEventArgs e)
        {
            // Only the user name is trimmed, and the password is kept exactly as typed.
            SetUserName(userNameBox.Text.Trim());
            SetPassword(passwordBox.Password);
            SetRememberMe(rememberCheckBox.IsChecked == true);

            this.DialogResult = true;
            Close();
        }

        private void Cancel_Click(object? sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }

        private void GetStarted_Click(object? sender, RoutedEventArgs e)
        {
            var win = new SearchWindow(userNameBox.Text.Trim()) { Owner = this };
            win.ShowDialog();
        }
    }
}
