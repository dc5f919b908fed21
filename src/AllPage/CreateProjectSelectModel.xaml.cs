/*
 * Lets the user pick a layout template for a new project, on one screen or on two, and reports
 * each pick to the main window through two static events. On load the page resets every stored
 * choice to "", reports that to both events, then shows the single-screen or dual-screen grid
 * according to screenType and opens the matching note dialog. Radio button Checked handlers copy
 * the button's Tag into the stored choice and raise the event again at once. The main window
 * drives the page back through its own static events, one to clear all selections and one to
 * resize the page.
 */
using DSCreatorDuo.Dialog;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace DSCreatorDuo.AllPage
{
    public partial class CreateProjectSelectModel : System.Windows.Controls.Page
    {
        /// <summary>
        /// 1 selects single-screen mode and 2 selects dual-screen mode; any other value changes no
        /// grid and opens no note. Loaded reads it, so it must be set before the page loads.
        /// </summary>
        public int screenType = 0;
        /// <summary>
        /// These events are static, so they are shared by every instance. They are invoked without
        /// a null check, so a handler must be attached before the page loads or any button is
        /// checked.
        /// </summary>
        public static event SelectModelToMainWindow selectLayoutTemplateDelegate;
        public static event SelectModelToMainWindow2 dualSelectLayoutTemplateDelegate;

        /// <summary>
        /// The last single-screen template code; "" means nothing is chosen.
        /// </summary>
        private string chooseLayoutTemplate = "";
        /// <summary>
        /// Template codes for the main screen (1) and the sub-screen (2) in dual mode.
        /// </summary>
        private string dualChooseLayoutTemplate1 = "";
        private string dualChooseLayoutTemplate2 = "";

        public CreateProjectSelectModel()
        {
            this.InitializeComponent();
            // From here on, this instance runs these handlers whenever MainWindow raises the
            // events; nothing in this class detaches them.
            MainWindow.clearSelectTemplateDelegate += ClearSelectTemplateDelegate;
            MainWindow.windowSizedDelegate += WindowSizedDelegate;
        }

        private void CreateProjectSelectModel_Loaded(object sender, RoutedEventArgs e)
        {
            System.Console.WriteLine("CreateProjectSelectModel_Loaded");
            SetLanguage(MainWindow.languageCode);
            chooseLayoutTemplate = "";
            // Loaded runs each time the page enters the visual tree, so returning to the page
            // reports "" again. Radio buttons are not unchecked here; only
            // ClearSelectTemplateDelegate does that.
            selectLayoutTemplateDelegate(chooseLayoutTemplate);  //初始化Template為""

            dualChooseLayoutTemplate1 = "";
            dualChooseLayoutTemplate2 = "";
            dualSelectLayoutTemplateDelegate(dualChooseLayoutTemplate1, dualChooseLayoutTemplate2);
            // For example, with screenType 2 the dual grid and HDMI_1_4_Grid become visible and
            // NoteDialog(2) opens.
            if (screenType == 1)
            {
                singleModeGrid.Visibility = Visibility.Visible;
                dualModeGrid.Visibility = Visibility.Hidden;
                NoteDialog noteDialog1 = new NoteDialog(1);
                // Show is not modal, so the page stays usable while the note is open.
                noteDialog1.Show();
            }
            else if (screenType == 2)
            {
                singleModeGrid.Visibility = Visibility.Hidden;
                dualModeGrid.Visibility = Visibility.Visible;
                HDMI_1_4_Grid.Visibility = Visibility.Visible;
                //dual screen的mode的 Note
                NoteDialog noteDialog2 = new NoteDialog(2);
                noteDialog2.Show();
            }
        }

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Reopens the same note that Loaded shows for the current mode.
        /// </summary>
        private void infoButton_Click(object sender, RoutedEventArgs e)
        {
            if (screenType == 1)
            {
                NoteDialog noteDialog = new NoteDialog(1);
                noteDialog.Show();
            }
            else if (screenType == 2)
            {
                //dual screen的mode的 Note
                NoteDialog noteDialog = new NoteDialog(2);
                noteDialog.Show();
            }
        }

        private void screenTypeRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // The handler expects a RadioButton whose Tag is a string; any other sender or Tag
            // type makes the read below throw.
            RadioButton selectButton = sender as RadioButton;

                // Tag holds the template code written in the XAML, such as "16_9_H_0" for the
                // "V_16_9" button, and that code is what the main window receives. Checked fires
                // only when a button becomes checked, so unchecking never reports an empty value here.
                chooseLayoutTemplate = (string)selectButton.Tag;
            System.Console.WriteLine("single_screen layout_template = {0}", chooseLayoutTemplate);
            // Each new check overwrites the previous code, so the main window always holds the
            // latest pick.
            selectLayoutTemplateDelegate(chooseLayoutTemplate);
        }

        /// <summary>
        /// Switches which of the two sub-screen grids is shown. Any exception is only logged, and
        /// visibility then stays as it was.
        /// </summary>
        private void hdmi1RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                HDMI_1_4_Grid.Visibility = Visibility.Visible;
                HDMI_2_0_Grid.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("hdmi1RadioButton_Checked Message = {0}", ex.Message);
            }
        }

        /// <summary>
        /// Mirror of the handler above, with no exception guard.
        /// </summary>
        private void hdmi2RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            HDMI_1_4_Grid.Visibility = Visibility.Hidden;
            HDMI_2_0_Grid.Visibility = Visibility.Visible;
        }

        private void screenType14RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton selectButton = sender as RadioButton;
            
                // Only the main-screen side changes; the sub-screen code keeps its last value.
                dualChooseLayoutTemplate1 = (string)selectButton.Tag;
            System.Console.WriteLine("main_screen layout_template = {0}", dualChooseLayoutTemplate1);
            // The pair is always sent together. The side not yet picked is still "", for example
            // ("9_16_V_1", "") before any sub-screen choice.
            dualSelectLayoutTemplateDelegate(dualChooseLayoutTemplate1, dualChooseLayoutTemplate2);
        }

        private void screenType20RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton selectButton = sender as RadioButton;
            
                // Only the sub-screen side changes, and the stored main-screen code is sent with
                // it.
                dualChooseLayoutTemplate2 = (string)selectButton.Tag;
            System.Console.WriteLine("sub_screen layout_template = {0}", dualChooseLayoutTemplate2);
            dualSelectLayoutTemplateDelegate(dualChooseLayoutTemplate1, dualChooseLayoutTemplate2);
        }

        /// <summary>
        /// Maps a language code to a strings dictionary. Codes not listed, and null, fall to the
        /// default, which loads the same file as "en".
        /// </summary>
        public void SetLanguage(string language)
        {
            //選擇語系
            ResourceDictionary _LanguageResource_CreateProject = new ResourceDictionary();

            switch (language)
            {
                case "en":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.de-DE.xaml", UriKind.Relative);
                    break;

                case "es":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.es-ES.xaml", UriKind.Relative);
                    break;

                case "fr":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.fr-FR.xaml", UriKind.Relative);
                    break;

                case "ru":
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                default:
                    _LanguageResource_CreateProject.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
            }
            // Each call replaces the dictionary of the last call.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(_LanguageResource_CreateProject);
        }
        /// <summary>
        /// Unchecks all 33 template buttons: 11 single-screen, 11 main-screen and 11 sub-screen.
        /// Unchecking raises no Checked event, so no event is sent to the main window and the
        /// stored template strings keep their values.
        /// </summary>
        private void ClearSelectTemplateDelegate()
        {
            System.Console.WriteLine("ClearSelectTemplateDelegate");
            screen_V_16_9RadioButton.IsChecked = false;
            screen_VTL_16_9RadioButton.IsChecked = false;
            screen_VTR_16_9RadioButton.IsChecked = false;
            screen_VBL_16_9RadioButton.IsChecked = false;
            screen_VBR_16_9RadioButton.IsChecked = false;
            screen_HRadioButton.IsChecked = false;
            screen_H3RadioButton.IsChecked = false;
            screen_HT_4_3RadioButton.IsChecked = false;
            screen_HB_4_3RadioButton.IsChecked = false;
            screen_V_4_3RadioButton.IsChecked = false;
            screen_VL_4_3RadioButton.IsChecked = false;

            screen_V_16_9_dual_RadioButton.IsChecked = false;
            screen_VTL_16_9_dual_RadioButton.IsChecked = false;
            screen_VTR_16_9_dual_RadioButton.IsChecked = false;
            screen_VBL_16_9_dual_RadioButton.IsChecked = false;
            screen_VBR_16_9_dual_RadioButton.IsChecked = false;
            screen_H_dual_RadioButton.IsChecked = false;
            screen_H3_dual_RadioButton.IsChecked = false;
            screen_HT_4_3_dual_RadioButton.IsChecked = false;
            screen_HB_4_3_dual_RadioButton.IsChecked = false;
            screen_V_4_3_dual_RadioButton.IsChecked = false;
            screen_VL_4_3_dual_RadioButton.IsChecked = false;

            screen_V_16_9_dual_2RadioButton.IsChecked = false;
            screen_VTL_16_9_dual_2RadioButton.IsChecked = false;
            screen_VTR_16_9_dual_2RadioButton.IsChecked = false;
            screen_VBL_16_9_dual_2RadioButton.IsChecked = false;
            screen_VBR_16_9_dual_2RadioButton.IsChecked = false;
            screen_H_dual_2RadioButton.IsChecked = false;
            screen_H3_dual_2RadioButton.IsChecked = false;
            screen_HT_4_3_dual_2RadioButton.IsChecked = false;
            screen_HB_4_3_dual_2RadioButton.IsChecked = false;
            screen_V_4_3_dual_2RadioButton.IsChecked = false;
            screen_VL_4_3_dual_2RadioButton.IsChecked = false;

            // Restores the grid visibility that Loaded sets, without reopening the note dialog.
            if (screenType == 1)
            {
                singleModeGrid.Visibility = Visibility.Visible;
                dualModeGrid.Visibility = Visibility.Hidden;
            }
            else if (screenType == 2)
            {
                singleModeGrid.Visibility = Visibility.Hidden;
                dualModeGrid.Visibility = Visibility.Visible;
                // Returns dual mode to its first HDMI grid. Checked is raised only if the button
                // was not already checked.
                hdmi1RadioButton.IsChecked = true;
            }
        }
        /// <summary>
        /// The main window pushes its size, and the page takes that size as it is.
        /// </summary>
        private void WindowSizedDelegate(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }
        /// <summary>
        /// Carries a single-screen template code. The two-argument form below carries the
        /// main-screen code, then the sub-screen code.
        /// </summary>
        public delegate void SelectModelToMainWindow(string modelType);
        public delegate void SelectModelToMainWindow2(string modelType, string modelType2);
    }
}
