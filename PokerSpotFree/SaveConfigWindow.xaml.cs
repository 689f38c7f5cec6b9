/*
 * Modal dialog that asks for a layout name, checks it and, when DialogResult is true, hands back
 * through FileName only a file name ending in .ini; the caller adds the folder.
 */
using System.IO;
using System.Windows;

namespace PokerSpotFree
{
    public partial class SaveConfigWindow : Window
    {
        public string FileName { get; private set; }

        public SaveConfigWindow()
        {
            InitializeComponent();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // Hides any earlier error so that only the current problem shows.
            lblError.Visibility = Visibility.Collapsed;
            string name = txtConfigName.Text.Trim();

            if (string.IsNullOrWhiteSpace(name))
            {
                lblError.Text = "Please enter a name.";
                lblError.Visibility = Visibility.Visible;
                return;
            }

            // Rejects any character the file system forbids in a file name, such as the colon in
            // "a:b".
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                if (name.Contains(c))
                {
                    lblError.Text = "Invalid characters in file name.";
                    lblError.Visibility = Visibility.Visible;
                    return;
                }
            }

            // "deep" becomes "deep.ini", while a name already ending in .ini is kept.
            if (!name.EndsWith(".ini", StringComparison.OrdinalIgnoreCase))
                name += ".ini";

            // On renvoie juste le NOM (avec .ini), pas le chemin complet
            FileName = name;
            this.DialogResult = true;
            this.Close();
        }


        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
