/*
 * Reports that settings could not be saved and lets the user choose Save or Cancel, each announced
 * by its own static event shared across instances. Loaded merges the strings for MainWindow's
 * language code, then raises DialogShow. Both buttons raise their event and then close, and the
 * Closed handler raises DialogDismiss. A button choice therefore reaches listeners before the
 * dismiss.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// UnableSaveDialog.xaml 的互動邏輯
    /// </summary>
    public partial class UnableSaveDialog : Window
    {
        public delegate void DialogShow();
        public delegate void DialogDismiss();
        public delegate void TellConfigSettingCancel();
        public delegate void TellConfigSettingSave();

        public static event DialogShow DialogShow_delegate;
        public static event DialogDismiss DialogDismiss_delegate;
        /// <summary>
        /// Cancel raises TellConfigSettingCancel and Save raises TellConfigSettingSave. Closing the
        /// window without either button raises neither, only DialogDismiss. Each event is invoked
        /// with no null check, so it needs a handler attached beforehand.
        /// </summary>
        public static event TellConfigSettingCancel TellConfigSettingCancel_delegate;
        public static event TellConfigSettingSave TellConfigSettingSave_delegate;

        public UnableSaveDialog()
        {
            this.InitializeComponent();
        }

        private void UnableSaveDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("ItemNotFoundDialog_Loaded");
            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();
        }
    
        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        public void SetLanguage(string language)
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Codes must match exactly: "es" gives Strings.es-ES.xaml and "ru" gives
            // Strings.ru-RU.xaml. Any other value, null included, reaches default and loads
            // Strings.xaml.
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
            // Appended, not replacing, so calling SetLanguage again adds another dictionary whose
            // keys take precedence over earlier ones.
            this.Resources.MergedDictionaries.Add(dict);
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            TellConfigSettingCancel_delegate();
            this.Close();
        }

        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            TellConfigSettingSave_delegate();
            this.Close();
        }
    }
}
