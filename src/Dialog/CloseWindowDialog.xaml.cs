/*
 * Asks the user to confirm closing and reports the choice through a static bool callback,
 * alongside show and dismiss notices shared by every instance. Loaded merges the string dictionary
 * for MainWindow's language code and then raises DialogShow. Each button first raises
 * closeWindowDelegate and then closes, and the Closed handler then raises DialogDismiss. After a
 * button press, listeners therefore see the choice before the dismiss.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// CloseWindowDialog.xaml 的互動邏輯
    /// </summary>
    public partial class CloseWindowDialog : Window
    {
        public delegate void DialogShow();
        public delegate void DialogDismiss();
        public delegate void CloseWindowDialogCallback(bool closed);

        public static event DialogShow DialogShow_delegate;
        public static event DialogDismiss DialogDismiss_delegate;
        /// <summary>
        /// Carries false from OK and true from Cancel; closing the window any other way raises only
        /// DialogDismiss and not this callback. Like the other events it is invoked without a null
        /// check, so a handler must be attached first.
        /// </summary>
        public static event CloseWindowDialogCallback closeWindowDelegate;

        public CloseWindowDialog()
        {
            this.InitializeComponent();
        }


        private void CloseWindowDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("CloseWindowDialog_Loaded");
            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();
        }

        /// <summary>
        /// This also runs after the button handlers call Close, so listeners receive DialogDismiss
        /// once however the window is closed.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            closeWindowDelegate(false);
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            closeWindowDelegate(true);
            this.Close();
        }

        public void SetLanguage(string language)
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Unmatched codes, null included, reach default and load Strings.xaml. For example,
            // "zh-tw" loads Strings.zh-TW.xaml, but "zh-TW" does not match and falls back.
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
            // Each call appends one more dictionary rather than replacing the previous one. When
            // keys repeat, WPF resolves them from the most recently added merged dictionary, so a
            // second call with another code overrides the first.
            this.Resources.MergedDictionaries.Add(dict);
        }
    }
}
