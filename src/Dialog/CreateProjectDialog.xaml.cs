/*
 * Asks for a project name, checks it while the user types, and re-checks it when OK is pressed.
 * The caller fills originalProjectName and wherePageNow before showing the window. Loaded prefills
 * the text box and picks one of two title labels. TextChanged enables or disables OK and shows one
 * error hint at a time. okButton_Click rejects an empty name, a name already used by a .txt file
 * in the project folder, or forbidden punctuation. Only when all checks pass does it raise
 * okButtonDelegate and close.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// CreateProjectDialog.xaml 的互動邏輯
    /// </summary>
    public partial class CreateProjectDialog : Window
    {
        public delegate void OkButtonCallback(string originalProjectName, string projectName, int wherePageNow);
        public static event OkButtonCallback okButtonDelegate;

        public delegate void DialogShow();
        public static event DialogShow DialogShow_delegate;

        public delegate void DialogDismiss();
        public static event DialogDismiss DialogDismiss_delegate;

        /// <summary>
        /// Stays true until the box is first emptied while wherePageNow is nonzero. That first
        /// emptying leaves OK enabled instead of disabling it.
        /// </summary>
        private bool fistTimeModify = true;
        /// <summary>
        /// Expanded by Environment.ExpandEnvironmentVariables in CheckFileNameIsExist, which then
        /// lists the project .txt files in that folder.
        /// </summary>
        private readonly string projectFilePath = @"%LOCALAPPDATA%\Northwind Displays";

        public string originalProjectName;
        public int screenType = 0;
        /// <summary>
        /// 0 shows TitleLabel1. A nonzero value shows TitleLabel2 and relaxes the empty-name rule
        /// once. The value is passed back unchanged to okButtonDelegate.
        /// </summary>
        public int wherePageNow = 0;
        public CreateProjectDialog()
        {
            InitializeComponent();
        }

        private void CreateProjectDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("CreateProjectDialog_Loaded");

            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();

            // Setting Text here raises TextChanged, so a prefilled name is validated and
            // okButton's state is set before the user types anything.
            if(originalProjectName != "")
            {
                projectNameTextBox.Text = originalProjectName;
            }

            // Loaded runs before any user edit, so fistTimeModify is still true here. The title
            // therefore depends only on wherePageNow.
            if(wherePageNow != 0 && fistTimeModify)
            {
                TitleLabel1.Visibility = Visibility.Hidden;
                TitleLabel2.Visibility = Visibility.Visible;
            }
            else
            {
                TitleLabel1.Visibility = Visibility.Visible;
                TitleLabel2.Visibility = Visibility.Hidden;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            DialogDismiss_delegate();
        }

        /// <summary>
        /// Checks only the newly typed characters in e.Text, not the whole box, and does not cancel
        /// the input. TextChanged runs afterwards on the full text, and its result wins. For
        /// example, typing "a" after "ab!" hides the hint here, but TextChanged shows it again
        /// because "!" is still present.
        /// </summary>
        private void projectNameTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A character class that matches any single listed character: space, ASCII
            // punctuation, or full-width punctuation. The double quote is doubled because this is
            // a verbatim string. The same set appears as a regular string in TextChanged and
            // okButton_Click.
            Regex regularExpression = new Regex(@"[ `~!@#$%^&*()+=|{}':;,\[\].<>/?！￥…（）—【】‘；：”“’。，、？""]");

            if(regularExpression.IsMatch(e.Text))
            {
                errorBorder.Visibility = Visibility.Visible;
                hintLabel1.Visibility = Visibility.Visible;
            }
            else
            {
                errorBorder.Visibility = Visibility.Hidden;
                hintLabel1.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Checks run in order (empty, longer than 20, forbidden character, valid) and the first
        /// match wins. A 25-character name containing "!" therefore shows the length hint
        /// (hintLabel4), not the punctuation hint.
        /// </summary>
        private void projectNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string expression = "[ `~!@#$%^&*()+=|{}':;,\\[\\].<>/?！￥…（）—【】‘；：”“’。，、？\"]";


            if (projectNameTextBox.Text == "")
            {
                errorBorder.Visibility = Visibility.Hidden;
                hintLabel1.Visibility = Visibility.Hidden;
                hintLabel4.Visibility = Visibility.Hidden;

                // The first emptying with a nonzero wherePageNow keeps OK enabled and clears the
                // flag. Any later emptying disables OK. okButton_Click still blocks an empty name
                // with hintLabel2.
                if(wherePageNow != 0 && fistTimeModify)
                {
                    okButton.IsEnabled = true;

                    fistTimeModify = false;
                }
                else
                {
                    okButton.IsEnabled = false;
                }
                
            }
            else if(projectNameTextBox.Text.Length > 20)
            {
                errorBorder.Visibility = Visibility.Visible;
                hintLabel1.Visibility = Visibility.Hidden;
                hintLabel4.Visibility = Visibility.Visible;

                okButton.IsEnabled = false;
            }
            else if(Regex.IsMatch(projectNameTextBox.Text, expression))
            {
                errorBorder.Visibility = Visibility.Visible;
                hintLabel1.Visibility = Visibility.Visible;
                hintLabel4.Visibility = Visibility.Hidden;

                okButton.IsEnabled = false;
            }
            else if( (projectNameTextBox.Text != "") && (projectNameTextBox.Text.Length <= 20)  && !Regex.IsMatch(projectNameTextBox.Text, expression))
            {
                errorBorder.Visibility = Visibility.Hidden;
                hintLabel1.Visibility = Visibility.Hidden;
                hintLabel4.Visibility = Visibility.Hidden;

                okButton.IsEnabled = true;
            }

            // Any edit clears the empty-name and name-taken errors that okButton_Click shows,
            // because those refer to the text as it was when OK was pressed.
            if(errorBorder3.Visibility == Visibility.Visible)
            {
                errorBorder3.Visibility = Visibility.Hidden;
                hintLabel3.Visibility = Visibility.Hidden;
            }

            if (errorBorder2.Visibility == Visibility.Visible)
            {
                errorBorder2.Visibility = Visibility.Hidden;
                hintLabel2.Visibility = Visibility.Hidden;
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            string expression = "[ `~!@#$%^&*()+=|{}':;,\\[\\].<>/?！￥…（）—【】‘；：”“’。，、？\"]";

            // Re-checks the name on OK, in order: empty, then an existing file, then forbidden
            // characters. The 20-character limit is not re-checked here, because TextChanged
            // disables OK above it.
            if (projectNameTextBox.Text == "")
            {
                errorBorder2.Visibility = Visibility.Visible;
                hintLabel2.Visibility = Visibility.Visible;
                return;
            }
            
            // The match ignores case, so "Demo" is rejected when "demo.txt" exists.
            if (CheckFileNameIsExist())
            {
                errorBorder3.Visibility = Visibility.Visible;
                hintLabel3.Visibility = Visibility.Visible;

                return;
            }

            if (Regex.IsMatch(projectNameTextBox.Text, expression))
            {
                errorBorder.Visibility = Visibility.Visible;
                hintLabel1.Visibility = Visibility.Visible;
                return;
            }

            // The window closes only on success. Each failed check returns early and leaves the
            // window open with its hint showing.
            okButtonDelegate(originalProjectName, projectNameTextBox.Text, wherePageNow);

            Close();
        }


        /// <summary>
        /// Same language switch as the other dialogs: "en" and unknown codes load Strings.xaml.
        /// Every call adds one more merged dictionary.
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

        /// <summary>
        /// Looks for a file named after the typed name plus ".txt" in the project folder. Case is
        /// ignored, as on the Windows file system, so "Demo" clashes with "demo.txt". GetFiles throws if
        /// the folder does not exist.
        /// </summary>
        private bool CheckFileNameIsExist()
        {
            DirectoryInfo directory = new DirectoryInfo(Environment.ExpandEnvironmentVariables(projectFilePath));

            foreach (FileInfo file in directory.GetFiles("*.txt"))
            {
                Console.WriteLine("file.Name = {0}", file.Name);

                if (file.Name.Equals(projectNameTextBox.Text + ".txt", StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }
    }
}
