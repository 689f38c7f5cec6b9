/*
 * Posts a username to a service on localhost and reads back a JSON reply. When the reply carries a
 * non-blank email, it shows that email and then opens LoginWindow2 modally, prefilled with the
 * username and email. ResultText holds interim text during the request and is cleared on any
 * failure.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Windows;

namespace App
{
   public sealed partial class SearchWindow : Window
   {
      /// <summary>
      /// A null or blank username leaves the query box as the markup defines it.
      /// </summary>
      public SearchWindow(string? username = null)
      {
         InitializeComponent();
         if (!string.IsNullOrWhiteSpace(username))
         {
            QueryBox.Text = username;
         }
      }

      private async void BtnSearch_Click(object sender, RoutedEventArgs e)
      {
         string? username = QueryBox.Text?.Trim();
         if (string.IsNullOrWhiteSpace(username))
         {
            MessageDialog.Show(this, ResourceStrings.eg(408877969), ResourceStrings.eg(408877997));
            return;
         }

         // This is set before the await, so it shows while the request is pending.
         ResultText.Text = ResourceStrings.eg(408877890);

         try
         {
            using (var client = new HttpClient { BaseAddress = new Uri("http://localhost:5034/") })
            {
               var response = await client.PostAsJsonAsync(ResourceStrings.eg(408877925), new { username });
               response.EnsureSuccessStatusCode();

               var reply = await response.Content.ReadFromJsonAsync<SearchReply>();
               ResultText.Text = ResourceStrings.eg(408877829);

               // A null reply or missing email ends the search quietly, and the search window
               // stays open.
               if (!string.IsNullOrWhiteSpace(reply?.Email))
               {
                  MessageDialog.Show(this, ResourceStrings.eg(408877775), ResourceStrings.eg(408877786) + reply.Email);
                  // The owner falls back to this window when it has no owner of its own.
                  // ShowDialog blocks until LoginWindow2 closes.
                  new LoginWindow2(username, reply.Email) { Owner = Owner ?? this }.ShowDialog();
               }
            }
         }
         catch (Exception ex)
         {
            MessageDialog.Show(this, "Error", ResourceStrings.eg(408877704) + ex.Message);
            ResultText.Text = string.Empty;
         }
      }

      private void BtnClose_Click(object sender, RoutedEventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Matches the reply's JSON shape. Only Email is read.
      /// </summary>
      private sealed class SearchReply
      {
         public string? Message { get; set; }
         public string? Email { get; set; }
      }
   }
}
