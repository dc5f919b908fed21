/*
 * Reports that a connection could not be made and offers a single OK, communicating through static
 * events that every instance shares. Loaded merges the strings for MainWindow's language code,
 * then raises DialogShow. OK raises TellConfigSettingOk and closes. Closing, whether by OK or
 * otherwise, runs Window_Closed, which raises DialogDismiss.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// UnableConnectDialog.xaml 的互動邏輯
    /// </summary>
    public partial class UnableConnectDialog : Window
    {
        public delegate void DialogShow();
        public delegate void DialogDismiss();
        public delegate void TellConfigSettingOk();

        public static event DialogShow DialogShow_delegate;
        public static event DialogDismiss DialogDismiss_delegate;
        /// <summary>
        /// Raised only by OK; closing the window another way leaves it unraised. None of these
        /// events is checked for null before it is invoked, so each needs a subscriber in place.
        /// </summary>
        public static event TellConfigSettingOk TellConfigSettingOk_delegate;

        public UnableConnectDialog()
        {
            this.InitializeComponent();
        }

        private void UnableConnectDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("ItemNotFoundDialog_Loaded");
            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();
        }

        /// <summary>
        /// Runs after every close, so after OK listeners receive TellConfigSettingOk first and
        /// DialogDismiss second.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        public void SetLanguage(string language)
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Matching is exact: "fr" loads Strings.fr-FR.xaml, whereas "fr-FR" or an empty code
            // is unmatched and falls to default, Strings.xaml.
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

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            TellConfigSettingOk_delegate();
            this.Close();
        }
    }
}
