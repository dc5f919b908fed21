/*
 * Shows a notice window with a single OK button, localizes it from the language code held by
 * MainWindow, and reports its lifetime through two static events. Loaded merges the matching
 * string dictionary and then raises DialogShow. Closed raises DialogDismiss, and OK does nothing
 * but close the window, so every way out ends in that one Closed step.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// AudioOutputNoteDialog.xaml 的互動邏輯
    /// </summary>
    public partial class AudioOutputNoteDialog : Window
    {
        public delegate void DialogShow();
        public delegate void DialogDismiss();

        /// <summary>
        /// Static, so a handler added here hears from every instance and stays attached after this
        /// window closes. Both events are raised without a null check, so each needs a subscriber
        /// before the window loads or closes.
        /// </summary>
        public static event DialogShow DialogShow_delegate;
        public static event DialogDismiss DialogDismiss_delegate;

        public AudioOutputNoteDialog()
        {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("AudioOutputNoteDialog");
            SetLanguage(MainWindow.languageCode);

            // Raised after SetLanguage, so the merged strings are already in place when listeners
            // react to the show.
            DialogShow_delegate();
        }

        /// <summary>
        /// OK only calls Close, so this handler sends the one dismiss on that path too.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void SetLanguage(string language)
        {
            ResourceDictionary dict = new ResourceDictionary();
            // The match is exact and case-sensitive: "ja" picks Strings.ja-JP.xaml, while "JA" or
            // null falls to default and gets Strings.xaml, the same file as "en".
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
