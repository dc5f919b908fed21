/*
 * Lets the user pick a display language in a dialog window and saves the choice. On load it merges
 * the string resources for the current MainWindow.languageCode and raises the static show event.
 * Each checked radio button records its label text. OK turns that text into a short code, stores
 * it in MainWindow and the database, raises the settings-ok event and closes. Every close raises
 * the dismiss event, so listeners see show, then optionally settings-ok, then dismiss.
 */
using System;
using System.Windows;

namespace DSCreatorDuo.Dialog
{
    public partial class SelectLanguageDialog : Window
    {
        public delegate void DialogDismiss();

        public delegate void DialogShow();

        public delegate void TellConfigSettingOk();

        /// <summary>
        /// Holds the Content text of the last checked radio button. It stays null until one is
        /// checked, which sends OK to the default case.
        /// </summary>
        private string languageChoice;

        public SelectLanguageDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The three events are static and invoked without a null check, so a handler must be
        /// attached before the window loads, before OK is pressed and before it closes, or the call
        /// throws.
        /// </summary>
        public static event DialogShow DialogShow_delegate;

        public static event DialogDismiss DialogDismiss_delegate;

        public static event TellConfigSettingOk TellConfigSettingOk_delegate;

        private void SelectLanguageDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("SelectLanguageDialog");
            // Resources are merged before the show event is raised, so the dialog's text is
            // already in the current language.
            SetLanguage(MainWindow.languageCode);
            DialogShow_delegate();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Runs on every close, including closes from the Cancel and OK handlers.
            DialogDismiss_delegate();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as System.Windows.Controls.RadioButton;
            // The label text must match a case in okButton_Click exactly. An unmatched label
            // leaves the language unchanged.
            languageChoice = (string)rb.Content;
            Console.WriteLine("languageChoice = {0}, {1}", languageChoice, sender.ToString());
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Maps the chosen label to a language code, e.g. "日本語" gives "ja", and writes it to
            // both the MainWindow static field and the database. An unknown or null choice hits
            // default and changes nothing, yet the settings-ok event still fires below.
            switch (languageChoice)
            {
                case "English":
                    MainWindow.languageCode = "en";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                case "繁體中文":
                    MainWindow.languageCode = "zh-tw";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                case "简体中文":
                    MainWindow.languageCode = "zh-cn";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                case "日本語":
                    MainWindow.languageCode = "ja";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                case "Deutsche":
                    MainWindow.languageCode = "de";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                case "Español":
                    MainWindow.languageCode = "es";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                case "Français":
                    MainWindow.languageCode = "fr";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                case "Русский":
                    MainWindow.languageCode = "ru";
                    MainWindow.mSQLiteDataBase.UpdateLanguageCode(MainWindow.languageCode);
                    break;

                default:

                    break;
            }

            // Raised before Close, so listeners see the new code before the dismiss event from
            // Window_Closed.
            TellConfigSettingOk_delegate();
            this.Close();
        }

        /// <summary>
        /// Loads the matching string file by a path relative to this window, e.g. "de" loads
        /// Strings.de-DE.xaml. Any unknown code falls back to Strings.xaml, the same file as "en".
        /// </summary>
        public void SetLanguage(string language)
        {
            ResourceDictionary stringDictionary = new ResourceDictionary();
            switch (language)
            {
                case "en":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;

                case "zh-tw":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                    break;

                case "zh-cn":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                    break;

                case "ja":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                    break;

                case "de":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                    break;

                case "es":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                    break;

                case "fr":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                    break;

                case "ru":
                    stringDictionary.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                    break;

                default:
                    stringDictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }
            // Each call adds another dictionary without removing earlier ones. Among merged
            // dictionaries, the one added last wins for duplicate keys.
            this.Resources.MergedDictionaries.Add(stringDictionary);
        }
    }
}
