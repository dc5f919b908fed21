/*
 * Shows a localized note with a single OK button that closes the window. The constructor stores a
 * mode number. On load the window merges the strings for MainWindow.languageCode, raises
 * DialogShow_delegate, and for mode 2 replaces the text with NoteDialogNote12. Closing raises
 * DialogDismiss_delegate.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// NoteDialog.xaml 的互動邏輯
    /// </summary>
    public partial class NoteDialog : Window
    {
        public delegate void DialogShow();
        public static event DialogShow DialogShow_delegate;

        public delegate void DialogDismiss();
        public static event DialogDismiss DialogDismiss_delegate;

        /// <summary>
        /// Only the value 2 changes behavior. Any other value keeps the text set in the XAML.
        /// </summary>
        private int typeMode;

        public NoteDialog(int type)
        {
            InitializeComponent();

            typeMode = type;
        }

        private void NoteDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("NoteDialog_Loaded");

            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();

            // Must run after SetLanguage so FindResource finds the localized string in the merged
            // dictionary. FindResource throws if the key is found nowhere.
            if(typeMode == 2)
            {
                contentTextBlock.Text = FindResource("NoteDialogNote12") as string;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Same language switch as the other dialogs: "en" and unknown codes load Strings.xaml.
        /// Each call adds one more merged dictionary, and the one added last wins on duplicate
        /// keys.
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
