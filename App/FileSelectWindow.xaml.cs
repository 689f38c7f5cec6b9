/*
 * Lists files from a folder under the application base directory that match a search pattern from
 * ResourceStrings and whose names start with "frontpage", showing each without its extension. Open
 * rebuilds the full path from the shown name and a ResourceStrings value, stores it and closes
 * with DialogResult true. Delete asks for confirmation, deletes the file and reloads the list.
 * Callers read GetSelectedFilePath after the dialog returns true.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace App
{
    // Handles config load / choose / delete...
    public sealed partial class FileSelectWindow : Window
    {
        // holds file path
        private string _configPath;
        private string _configName;

        /// <summary>
        /// The constructor overwrites this, so this value applies only until then.
        /// </summary>
        private string _configsDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        public FileSelectWindow()
        {
            InitializeComponent();
            // Must be set before LoadAvailableConfigs, which reads it.
            _configsDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ResourceStrings.eg(408877630));
            LoadAvailableConfigs();
        }

        /// <summary>
        /// Null until Open succeeds with a selected item.
        /// </summary>
        public string GetSelectedFilePath() => _configPath;

        public string GetSelectedFileName() => _configName;

        private void LoadAvailableConfigs()
        {

            fileList.Items.Clear();

            // Creating the folder lets GetFiles run on first launch instead of throwing because
            // the directory is missing.
            if (!Directory.Exists(_configsDir))
                Directory.CreateDirectory(_configsDir);

            var files = Directory.GetFiles(_configsDir, ResourceStrings.eg(408878540))
                                 .Where(f => Path.GetFileName(f).StartsWith("frontpage")).ToList();

            foreach (var file in files)
                fileList.Items.Add(Path.GetFileNameWithoutExtension(file));
        }

        private void Choose_Click(object sender, RoutedEventArgs e)
        {
            if (fileList.SelectedItem == null)
            {
                MessageBox.Show(ResourceStrings.eg(408878544));
                return;
            }

            // The list holds names without their extension, so the path is rebuilt by appending
            // the ResourceStrings value to the shown name.
            string fileName = fileList.SelectedItem.ToString() + ResourceStrings.eg(408878469);
            _configPath = Path.Combine(_configsDir, fileName);

            DialogResult = true;
            Close();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            if (fileList.SelectedItem == null)
            {
                MessageBox.Show(ResourceStrings.eg(408878478));
                return;
            }

            string selection = fileList.SelectedItem.ToString();
            string fileName = selection + ResourceStrings.eg(408878469);
            string full = Path.Combine(_configsDir, fileName);

            if (MessageBox.Show(
                ResourceStrings.eg(408878505) + selection + ResourceStrings.eg(408878526),
                ResourceStrings.eg(408878400),
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                // Any exception, such as a locked or protected file, shows a message and leaves
                // the list unchanged.
                try
                {
                    File.Delete(full);
                    // Reloading removes the deleted entry and clears the selection.
                    LoadAvailableConfigs();
                }
                catch
                {
                    MessageBox.Show(ResourceStrings.eg(408878422));
                }
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
