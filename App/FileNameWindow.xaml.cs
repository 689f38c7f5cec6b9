using System.IO;
using System.Windows;

namespace App
{
   public sealed partial class FileNameWindow : Window
   {
      // Αυτή η ιδιότητα (Property) θα κρατά το όνομα που θα γράψει ο χρήστης
      public string? FileName { get; private set; }

      public FileNameWindow()
      {
         InitializeComponent();
      }

      private void BtnConfirm_Click(object sender, RoutedEventArgs e)
      {
         ErrorText.Visibility = Visibility.Collapsed;
         string name = FileNameBox.Text.Trim(); // .Trim() αφαιρεί τυχόν κενά στην αρχή ή στο τέλος

         // 1. Έλεγχος για άδειο πεδίο
         if (string.IsNullOrWhiteSpace(name))
         {
            ErrorText.Text = "Name cannot be empty!";
            ErrorText.Visibility = Visibility.Visible;
            return;
         }

         // 2. Έλεγχος για χαρακτήρες που δεν επιτρέπονται σε όνομα αρχείου
         foreach (char c in Path.GetInvalidFileNameChars())
         {
            if (name.Contains(c))
            {
               ErrorText.Text = ResourceStrings.eg(408876302);
               ErrorText.Visibility = Visibility.Visible;
               return;
            }
         }

         // 3. Προσθήκη της κατάληξης αν λείπει
         if (!name.EndsWith(ResourceStrings.eg(408878469), StringComparison.OrdinalIgnoreCase))
         {
            name += ResourceStrings.eg(408878469);
         }

         // 4. Αν όλα είναι OK, αποθηκεύουμε το όνομα και κλείνουμε το παράθυρο με επιτυχία (DialogResult = true)
         FileName = name;
         this.DialogResult = true;
         this.Close();
      }

      private void BtnCancel_Click(object sender, RoutedEventArgs e)
      {
         // Κλείνει το παράθυρο επιστρέφοντας "False" (ακυρώθηκε)
         this.DialogResult = false;
         this.Close();
      }
   }
}
