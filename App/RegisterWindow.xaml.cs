/*
 * Dialog that changes the password of the account whose user name it is given. It reads three text
 * boxes and checks that two of them are filled in. It then sends the user name with the current
 * and new password as a JSON POST to the auth/change-password route, and closes with DialogResult
 * true only when the server answers with a success status.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Windows;

namespace App
{
   public sealed partial class RegisterWindow : Window
   {
      private readonly string _username;

      /// <summary>
      /// Static, so every instance of the window shares one client, and the relative route passed
      /// to PostAsJsonAsync resolves against BaseAddress.
      /// </summary>
      static readonly HttpClient _http = new HttpClient
      {
         BaseAddress = new Uri("http://localhost:5034/")
      };

      public RegisterWindow(string username)
      {
         InitializeComponent();
         _username = username;
      }

      private async void BtnConfirm_Click(object sender, RoutedEventArgs e)
      {
         // The ?? covers a null Text, and Trim turns input made only of spaces into an empty
         // string, which the checks below then reject.
         string oldPass = (CurrentPasswordBox.Text ?? string.Empty).Trim();
         string newPass = (NewPasswordBox.Text ?? string.Empty).Trim();
         string confirm = (ConfirmPasswordBox.Text ?? string.Empty).Trim();

         if (string.IsNullOrWhiteSpace(oldPass))
         {
            MessageBox.Show("Please enter your current password.", "Required", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
         }
         if (string.IsNullOrWhiteSpace(confirm))
         {
            MessageBox.Show("Please enter a new password.", "Required", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
         }

         // Both buttons stay disabled while the request runs, so a second click cannot send
         // another request or close the dialog mid-call; the finally block turns them back on
         // whatever the outcome.
         SubmitButton.IsEnabled = false;
         CancelButton.IsEnabled = false;

         try
         {
            var response = await _http.PostAsJsonAsync("auth/change-password",
                new { username = _username, currentPassword = oldPass, newPassword = newPass });

            if (response.IsSuccessStatusCode)
            {
               MessageBox.Show("Password changed successfully!", "Done", MessageBoxButton.OK, MessageBoxImage.Information);
               DialogResult = true;
               Close();
            }
            else
            {
               // A non-success status throws nothing here, so the response body is shown as it is
               // and the server's own message reaches the user.
               string msg = await response.Content.ReadAsStringAsync();
               MessageBox.Show("Connection error: " + msg, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
         }
         catch (Exception ex)
         {
            // Failures of the request itself, such as a server that cannot be reached, end up here
            // and leave the dialog open for another try.
            MessageBox.Show("Connection error: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
         }
         finally
         {
            SubmitButton.IsEnabled = true;
            CancelButton.IsEnabled = true;
         }
      }

      private void BtnCancel_Click(object sender, RoutedEventArgs e)
      {
         DialogResult = false;
         Close();
      }
   }
}
