/*
 * Shows a modal dialog owned by the given window and fills its two text blocks. The static Show
 * call blocks until the OK handler sets DialogResult and closes the dialog.
 */
using System.Windows;

namespace App;

public sealed partial class MessageDialog : Window
{
    public MessageDialog(string title, string message, Window owner)
    {
        InitializeComponent();
        Owner = owner;
        TitleBlock.Text = title;
        MessageBlock.Text = message;
    }
    
    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }

    public static void Show(Window owner, string title, string message)
    {
        var dialog = new MessageDialog(title, message, owner);
        dialog.ShowDialog();
    }
}
