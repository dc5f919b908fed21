/*
 * Confirms a delete and carries it out in one of two ways, chosen by the name given to the
 * constructor. With an empty name, clicking Delete raises deleteButtonDelegate with whichAddButton
 * and whichZoneNum and lets the subscriber act. With a non-empty name, it deletes that name's .txt
 * file from the project folder itself and raises no delete event. Loading raises
 * DialogShow_delegate after the language strings are merged, and closing raises
 * DialogDismiss_delegate.
 */
using System;
using System.IO;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// DeleteProjectDialog.xaml 的互動邏輯
    /// </summary>
    public partial class DeleteProjectDialog : Window
    {
        /// <summary>
        /// Raised only on the empty-name path of deleteButton_Click.
        /// </summary>
        public delegate void DeleteButtonCallback(int addbBtn, int zone);
        public static event DeleteButtonCallback deleteButtonDelegate;

        public delegate void DialogShow();
        public static event DialogShow DialogShow_delegate;

        public delegate void DialogDismiss();
        public static event DialogDismiss DialogDismiss_delegate;

        /// <summary>
        /// Read only when name is empty. They are passed back unchanged to deleteButtonDelegate.
        /// </summary>
        public int whichAddButton = 0;
        public int whichZoneNum = 0;

        /// <summary>
        /// Set once in the constructor. string.Empty selects the callback path, and any other value
        /// is used as a file name.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// Expanded at delete time, so "%LOCALAPPDATA%\Northwind Displays" becomes the current user's
        /// local app data folder plus "Northwind Displays", the folder MainWindow creates.
        /// </summary>
        private readonly string projectFilePath = @"%LOCALAPPDATA%\Northwind Displays";

        public DeleteProjectDialog(string ProjectName)
        {
            InitializeComponent();

            name = ProjectName;

            Console.WriteLine("name = " + name);
        }

        private void DeleteProjectDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("DeleteProjectDialog_Loaded");

            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty name means there is no file to remove, so the choice is left to the
            // subscriber.
            if(name.Equals(string.Empty))
            {
                deleteButtonDelegate(whichAddButton, whichZoneNum);
            }
            else
            {
                string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
                Console.WriteLine("folderPath = {0}", folderPath);

                // The name is joined to the folder with a backslash and ".txt" is appended. For
                // example, "Demo" becomes the expanded folder plus "\Demo.txt".
                string projectFilePath_delete = folderPath + "\\" + name + ".txt";
                Console.WriteLine("projectfilepath = {0}", projectFilePath_delete);

                // File.Delete does not throw if the file is already gone.
                File.Delete(projectFilePath_delete);
            }

            // Both paths close the window, which raises DialogDismiss_delegate through
            // Window_Closed.
            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// "en" and any unrecognized code load Strings.xaml. Each call adds one merged dictionary
        /// to this window's resources.
        /// </summary>
        public void SetLanguage(string language)
        {
            ResourceDictionary dict = new ResourceDictionary();

            switch (language)
            {
                case "en":
                    dict.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;

                case "zh-tw":
                    dict.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                    break;

                case "zh-cn":
                    dict.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                    break;

                case "ja":
                    dict.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                    break;

                case "de":
                    dict.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                    break;

                case "es":
                    dict.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                    break;

                case "fr":
                    dict.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                    break;

                case "ru":
                    dict.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                    break;

                default:
                    dict.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }

            this.Resources.MergedDictionaries.Add(dict);
        }
    }
}
