/*
 * Tells the user an item was not found and offers OK and Cancel, reporting through three static
 * events shared by every instance. Loaded merges the strings for MainWindow's language code, then
 * raises DialogShow. OK raises ItemDialogOkBtn and then closes, while Cancel only closes. Each
 * close reaches Window_Closed, which raises DialogDismiss, so after OK listeners get
 * ItemDialogOkBtn followed by DialogDismiss.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// ItemNotFoundDialog.xaml 的互動邏輯
    /// </summary>
    public partial class ItemNotFoundDialog : Window
    {
        /// <summary>
        /// These are static events, so subscribers hear from every instance. OK raises only
        /// ItemDialogOkBtn and not DialogDismiss.
        /// </summary>
        public delegate void DialogShow();
        public delegate void DialogDismiss();
        public delegate void ItemDialogOkBtn();

        /// <summary>
        /// All three are raised without a null check, so each must have a handler attached before
        /// the event can fire. A handler added once keeps receiving from later instances.
        /// </summary>
        public static event DialogShow DialogShow_delegate;
        public static event DialogDismiss DialogDismiss_delegate;
        public static event ItemDialogOkBtn ItemDialogOkBtn_delegate;

        public ItemNotFoundDialog()
        {
            this.InitializeComponent();
        }

        private void ItemNotFoundDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("ItemNotFoundDialog_Loaded");
            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();
        }

        /// <summary>
        /// After either button calls Close, this raises DialogDismiss, once for each close.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        public void SetLanguage(string language)
        {
            ResourceDictionary dict = new ResourceDictionary();
            // A case-sensitive exact match: "de" selects Strings.de-DE.xaml, while an unknown code
            // or null falls through to default and loads the same Strings.xaml as "en".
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
            // The dictionary is merged into this window's own resources, so only lookups within
            // this dialog see it. Calling again appends a further dictionary rather than replacing
            // the old one.
            this.Resources.MergedDictionaries.Add(dict);
        }


        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            ItemDialogOkBtn_delegate();
            this.Close();
        }
    }
}
