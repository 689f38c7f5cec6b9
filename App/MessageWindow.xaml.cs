/*
 * A window that sets up its markup and closes when its button is clicked.
 */
using System.Windows;

namespace App
{
   public sealed partial class MessageWindow : Window
   {
      public MessageWindow()
      {
         InitializeComponent();
      }

      private void BtnOk_Click(object sender, RoutedEventArgs e)
      {
         Close();
      }
   }
}
