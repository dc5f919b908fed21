/*
 * Lets the user pick one of three content types with radio buttons and hands the choice back
 * through static events. The caller sets whichAddButton and whichZoneNum before showing the
 * window. On load the window merges the string dictionary for MainWindow.languageCode and raises
 * DialogShow_delegate, and closing it raises DialogDismiss_delegate. When Select is clicked, the
 * checked button's text is mapped to index 0, 1 or 2 and passed to selectButtonDelegate along with
 * the two caller values and the text.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// ContentTypeDialog.xaml 的互動邏輯
    /// </summary>
    public partial class ContentTypeDialog : Window
    {
        /// <summary>
        /// These events are static, so a subscriber hears them from every ContentTypeDialog
        /// instance, not just one.
        /// </summary>
        public delegate void DialogShow();
        public static event DialogShow DialogShow_delegate;

        public delegate void DialogDismiss();
        public static event DialogDismiss DialogDismiss_delegate;

        public delegate void SelectButtonCallback(int add, int zone, int contentType, string contentTitle);
        public static event SelectButtonCallback selectButtonDelegate;

        /// <summary>
        /// Set by the caller before the window is shown. The dialog only echoes them back unchanged
        /// as the first two callback arguments.
        /// </summary>
        public int whichAddButton = 0;
        public int whichZoneNum = 0;

        /// <summary>
        /// Holds the text of the last checked radio button. It stays empty if none was checked, and
        /// selectButton_Click treats that as option 1.
        /// </summary>
        private string chooseTypeText = "";

        

        public ContentTypeDialog()
        {
            InitializeComponent();
        }

        private void ContentTypeDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("ContentTypeDialog_Loaded");

            // Merged before any lookup, so the localized option strings that selectButton_Click
            // compares against resolve in this window.
            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton checkedRadioButton = (RadioButton)sender;

            // Keeps the displayed text rather than an index. The mapping to a number happens
            // later, by comparing this text with the localized resource strings.
            chooseTypeText = (string)checkedRadioButton.Content;

            Console.WriteLine("chooseTypeText = {0}", chooseTypeText);
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            int contentType = 0;

            // The comparison uses whichever language was loaded. For example, if the second
            // option's button is checked, chooseTypeText equals ContentTypeDialogOption2, so
            // contentType becomes 1.
            if (chooseTypeText == FindResource("ContentTypeDialogOption1") as string)
            {
                contentType = 0;

                selectButtonDelegate(whichAddButton, whichZoneNum, contentType, chooseTypeText);
            }
            else if (chooseTypeText == FindResource("ContentTypeDialogOption2") as string)
            {
                contentType = 1;

                selectButtonDelegate(whichAddButton, whichZoneNum, contentType, chooseTypeText);
            }
            else if (chooseTypeText == FindResource("ContentTypeDialogOption3") as string)
            {
                contentType = 2;

                selectButtonDelegate(whichAddButton, whichZoneNum, contentType, chooseTypeText);
            }
            else
            {
                // Reached when nothing was checked or the text matches none of the three options.
                // It reports type 0 with option 1's text, so the callback always receives one of
                // the three titles.
                contentType = 0;

                chooseTypeText = FindResource("ContentTypeDialogOption1") as string;
                selectButtonDelegate(whichAddButton, whichZoneNum, contentType, chooseTypeText);
            }
            
            // Closing raises Window_Closed, which fires DialogDismiss_delegate after the selection
            // callback has already run.
            Close();
        }

        /// <summary>
        /// Codes "en" and any unrecognized code both load Strings.xaml. Each call adds another
        /// dictionary and removes none; in WPF the dictionary added last takes precedence on a key
        /// clash.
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
