/*
 * Shows a form prefilled with a username and email and, on save, trims the text fields, requires
 * all three fields to be non-blank and a password of at least 6 characters, then posts them as
 * JSON to a service on localhost. The window closes only after a success status. Validation
 * failures, error statuses and exceptions are all reported through MessageDialog, and the window
 * stays open.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Windows;

namespace App
{
   public sealed partial class LoginWindow2 : Window
   {
      public LoginWindow2(string username, string email)
      {
         InitializeComponent();
         UsernameBox.Text = username;
         EmailBox.Text = email;
      }

      private async void BtnSave_Click(object sender, RoutedEventArgs e)
      {
         // Trimming before the blank check makes whitespace-only names fail it. The password is
         // read as typed and never trimmed.
         string? username = UsernameBox.Text?.Trim();
         string? email = EmailBox.Text?.Trim();
         string password = PasswordInput.Password;

         if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace(password))
         {
            MessageDialog.Show(this, ResourceStrings.eg(408875611), ResourceStrings.eg(408875645));
            return;
         }

         // The check counts characters, so "abc12" (5) is rejected and "abc123" (6) passes.
         if (password.Length < 6)
         {
            MessageDialog.Show(this, ResourceStrings.eg(408875539), ResourceStrings.eg(408875567));
            return;
         }

         try
         {
            using (var client = new HttpClient { BaseAddress = new Uri("http://localhost:5034/") })
            {
               var response = await client.PostAsJsonAsync(ResourceStrings.eg(408876509), new { username, email, password });
               // A non-2xx status throws here, so the success dialog and Close are skipped and the
               // catch reports it.
               response.EnsureSuccessStatusCode();

               MessageDialog.Show(this, ResourceStrings.eg(408876530), ResourceStrings.eg(408876423));
               Close();
            }
         }
         catch (Exception ex)
         {
            MessageDialog.Show(this, "Error", ResourceStrings.eg(408876461) + ex.Message);
         }
      }

      private void BtnCancel_Click(object sender, RoutedEventArgs e)
      {
         Close();
      }
   }
}
