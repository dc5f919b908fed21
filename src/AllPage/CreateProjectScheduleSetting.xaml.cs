/*
 * Builds the page where a project's play schedule is chosen: either all day, or a set of weekdays
 * with a 12-hour start and end time. MainWindow drives it through static events: it passes the
 * project name and an edit flag that the next load uses, asks for the current settings and passes
 * window sizes. The page answers through its own static events: it reports whether the current
 * choice is complete, asks for the schedule calendar, and sends the settings as JSON. On load the
 * controls are reset to all day and, in edit mode, filled from the project's saved file; returning
 * from the calendar skips this. The checkbox and combo box handlers keep the weekday flags and
 * display texts current, and those values become minutes since midnight when the settings are
 * sent.
 */
using DSCreatorDuo.EntityItem;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// CreateProjectScheduleSetting.xaml 的互動邏輯
    /// </summary>
    public partial class CreateProjectScheduleSetting : Page
    {
        /// <summary>
        /// Raised with true when the current choice can be confirmed and false when it cannot;
        /// checkTimeClockConditions, the all-day handlers and the reset confirmation raise it.
        /// </summary>
        public delegate void MainWindowScheduleConfirmButton(bool check);
        public static event MainWindowScheduleConfirmButton mainWindowConfirmButtonDelegate;
        /// <summary>
        /// Raised by the calendar button with 1, just as the page is left for the calendar.
        /// </summary>
        public delegate void ShowAllSchedule(int whichBtn);
        public static event ShowAllSchedule showAllScheduleDelegate;
        /// <summary>
        /// Carries the settings that SendParameterDelegate builds.
        /// </summary>
        public delegate void SendParameterToMainWindow(JObject item);
        public static event SendParameterToMainWindow sendParameterToMainWindowDelegate;
        /// <summary>
        /// These seven flags follow their checkboxes through the Checked and Unchecked handlers,
        /// and SendParameterDelegate sends them in Sunday-to-Saturday order; they are never read
        /// back from the controls.
        /// </summary>
        private bool sunday;
        private bool monday;
        private bool tuesday;
        private bool wednesday;
        private bool thursday;
        private bool friday;
        private bool saturday;

        /// <summary>
        /// Starts true to match the all-day box that initFrame checks; only the all-day handlers
        /// change it afterwards.
        /// </summary>
        private bool allday = true;
        /// <summary>
        /// getProjectContent expands the environment variable here and then appends the project
        /// name and ".txt".
        /// </summary>
        private readonly string projectFilePath = "%LOCALAPPDATA%\\Northwind Displays";
        /// <summary>
        /// Minutes since midnight, written only by changeStartTimeFormat and changeEndTimeFormat
        /// just before the settings are sent.
        /// </summary>
        private int start_time;
        private int end_time;
        /// <summary>
        /// Set by ReceiveProjectNameDelegate; setTxtValue uses it to find the saved project file.
        /// </summary>
        private string projectNameForTxt;
        /// <summary>
        /// Read on the next load to decide whether saved settings are filled in after the reset.
        /// </summary>
        private bool isEditButton;
        // Set while the calendar is open from this page, so coming back keeps what was chosen.
        private bool calendarBack;
        /// <summary>
        /// Parsed from the display texts only so that checkTimeClockConditions can compare start
        /// and end; the minutes that are sent come from start_time and end_time instead.
        /// </summary>
        private DateTime startTime;
        private DateTime endTime;

        public CreateProjectScheduleSetting()
        {
            InitializeComponent();
            // The handlers are added to MainWindow's static events, so each page instance answers
            // them once it exists. Through them MainWindow asks for the settings, passes the
            // project name, says whether it is editing and passes the window size.
            MainWindow.noticeScheduleSendParameterDelegate += new MainWindow.NoticeScheduleSendParameter(SendParameterDelegate);
            MainWindow.noticeAddContentSendParameterDelegate += new MainWindow.NoticeAddContentSendParameter(ReceiveProjectNameDelegate);
            MainWindow.tellScheduleEditBtnDelegate += new MainWindow.ScheduleEditBtn(IsEditModeDelegate);
            MainWindow.windowSizedDelegate += new MainWindow.WindowSize(WindowSizedDelegate);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("CreateProjectScheduleSetting");
            // The dictionary is loaded before the early return, so the text follows the current
            // language even when the page returns from the calendar.
            SetLanguage(MainWindow.languageCode);
            // Coming back from the calendar leaves every control as the user left it; the flag is
            // cleared so that a later load resets normally.
            if (calendarBack)
            {
                calendarBack = false;
                return;
            }
            // The reset runs before setTxtValue so that days not stored as chosen stay unchecked,
            // because setTxtValue only ever turns boxes on.
            initFrame();
            if (isEditButton)
            {
                setTxtValue();
            }
        }

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScheduleGrid.Width = Width;
            // Example: with a work area 1040 high and a page 800 high, the grid is 648 high. A
            // page at least as tall as the work area loses only 132.
            double screenHeight = SystemParameters.WorkArea.Height;
            if (Height < screenHeight)
            {
                ScheduleGrid.Height = Height - 152;
            }
            else
            {
                ScheduleGrid.Height = Height - 132;
            }
        }

        // 編輯設置
        private void setTxtValue()
        {
            Console.WriteLine("setTxtValue");
            // A missing file, a file that fails to parse, no "play_time" key or an empty
            // "play_time" value all leave the reset state from initFrame in place.
            JObject projectContent = getProjectContent(projectNameForTxt);
            if (projectContent != null && projectContent.ContainsKey("play_time"))
            {
                if (projectContent["play_time"].ToString() == "")
                {
                    Console.WriteLine("projectContent == null");
                    return;
                }

                // "play_time" holds JSON text inside the project JSON, so it is parsed a second
                // time.
                JObject playTimeContent = JObject.Parse(projectContent["play_time"].ToString());

                bool play24h = playTimeContent["724_mode"].Value<bool>();
                JObject weekdayContent = playTimeContent["weekday"].Value<JObject>();
                bool Sunday = weekdayContent["sun"].Value<bool>();
                bool Monday = weekdayContent["mon"].Value<bool>();
                bool Tuesday = weekdayContent["tue"].Value<bool>();
                bool Wednesday = weekdayContent["wed"].Value<bool>();
                bool Thursday = weekdayContent["thu"].Value<bool>();
                bool Friday = weekdayContent["fri"].Value<bool>();
                bool Saturday = weekdayContent["sat"].Value<bool>();
                // Both values are minutes since midnight, in the form that changeStartTimeFormat
                // and changeEndTimeFormat produce.
                int startTime = playTimeContent["start_time"].Value<int>();
                int endTime = playTimeContent["end_time"].Value<int>();
                if (play24h)
                {
                    // In all-day mode the saved weekdays and times are not loaded into the
                    // controls.
                    allDayCheckBox.IsChecked = true;
                }
                else
                {
                    // Unchecking all day runs allDayCheckBox_Unchecked, which shows the time grid
                    // and reports the setting as not yet complete.
                    allDayCheckBox.IsChecked = false;

                    // Each box set here runs its Checked handler, which sets the matching day flag
                    // and rechecks the state.
                    if (Sunday)
                    {
                        sunCheckBox.IsChecked = true;
                    }

                    if (Monday)
                    {
                        monCheckBox.IsChecked = true;
                    }

                    if (Tuesday)
                    {
                        tueCheckBox.IsChecked = true;
                    }

                    if (Wednesday)
                    {
                        wedCheckBox.IsChecked = true;
                    }

                    if (Thursday)
                    {
                        thrCheckBox.IsChecked = true;
                    }

                    if (Friday)
                    {
                        friCheckBox.IsChecked = true;
                    }

                    if (Saturday)
                    {
                        satCheckBox.IsChecked = true;
                    }

                    // Example: 810 minutes gives hour 13 and minute 30.
                    int i_StartHour = Convert.ToInt16(Math.Floor(Convert.ToDouble(startTime) / 60));
                    int i_StartMin = startTime % 60;
                    int i_EndHour = Convert.ToInt16(Math.Floor(Convert.ToDouble(endTime) / 60));
                    int i_EndMin = endTime % 60;

                    // The hour combo shows its index plus one, so indices 0 to 10 stand for hours
                    // 1 to 11 and index 11 for 12. Hour 0 becomes index 11 with AM and shows as 12
                    // AM. Hour 12 becomes index 11 with PM. Hour 13 from the example becomes index
                    // 0 with PM and shows as 01 PM.
                    if (i_StartHour <= 11)
                    {
                        startTypeComboBox.SelectedIndex = 0;
                        startHourComboBox.SelectedIndex = i_StartHour == 0 ? 11 : i_StartHour - 1;
                        // The minute index equals the minute, because the minute handler shows the
                        // index itself.
                        startMinuteComboBox.SelectedIndex = i_StartMin;
                    }
                    else
                    {
                        startTypeComboBox.SelectedIndex = 1;
                        startHourComboBox.SelectedIndex = i_StartHour == 12 ? 11 : i_StartHour - 13;
                        startMinuteComboBox.SelectedIndex = i_StartMin;
                    }

                    // The end time uses the same mapping as the start time.
                    if (i_EndHour <= 11)
                    {
                        endTypeComboBox.SelectedIndex = 0;
                        endHourComboBox.SelectedIndex = i_EndHour == 0 ? 11 : i_EndHour - 1;
                        endMinuteComboBox.SelectedIndex = i_EndMin;
                    }
                    else
                    {
                        endTypeComboBox.SelectedIndex = 1;
                        endHourComboBox.SelectedIndex = i_EndHour == 12 ? 11 : i_EndHour - 13;
                        endMinuteComboBox.SelectedIndex = i_EndMin;
                    }
                }
            }
        }

        // 取得專案內容
        private JObject getProjectContent(string projectName)
        {
            // Example: a project named "Lobby" resolves to the expanded local application data
            // folder, followed by "Northwind Displays\Lobby.txt".
            string projectPath = Environment.ExpandEnvironmentVariables(projectFilePath) + "\\" + projectName + ".txt";
            try
            {
                // Returns null when the file does not exist or when reading or parsing throws; the
                // exception is only written to the console.
                if (File.Exists(projectPath))
                {
                    return JObject.Parse(File.ReadAllText(projectPath));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("exception = {0}", e);
            }
            return null;
        }

        // 設定語言
        public void SetLanguage(string language)
        {
            // Every call replaces the last dictionary with a new one. The AM and PM strings
            // compared in changeStartTimeFormat come from it, so this must run before initFrame.
            ResourceDictionary dict = new ResourceDictionary();
            // Any code not listed here gets the same English strings as "en".
            switch (language)
            {
                case "en":
                    dict.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;

                case "zh-tw":
                    dict.Source = new Uri(@"..\Language\Strings.zh-TW.xaml", UriKind.Relative);
                    break;

                case "zh-cn":
                    dict.Source = new Uri(@"..\Language\Strings.zh-CN.xaml", UriKind.Relative);
                    break;

                case "ja":
                    dict.Source = new Uri(@"..\Language\Strings.ja-JP.xaml", UriKind.Relative);
                    break;

                case "de":
                    dict.Source = new Uri(@"..\Language\Strings.de-DE.xaml", UriKind.Relative);
                    break;

                case "es":
                    dict.Source = new Uri(@"..\Language\Strings.es-ES.xaml", UriKind.Relative);
                    break;

                case "fr":
                    dict.Source = new Uri(@"..\Language\Strings.fr-FR.xaml", UriKind.Relative);
                    break;

                case "ru":
                    dict.Source = new Uri(@"..\Language\Strings.ru-RU.xaml", UriKind.Relative);
                    break;

                default:
                    dict.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
            }
            // Clearing first leaves exactly one language dictionary merged, so lookups such as AM
            // and PM resolve against the chosen language.
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(dict);
        }

        // 日曆(顯示排程)按鈕事件
        private void calendarButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before the event so that the next Page_Loaded, on return, skips the
            // reset.
            calendarBack = true;
            showAllScheduleDelegate(1);
        }

        // 日期Checkbox事件
        private void sunCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The seven days share one pattern: the flag is set, the two layout checks are queued
            // on the dispatcher, and the completeness check runs at once. Because the queued
            // checks run later, checking a day while all day is on first finds all day still
            // checked, so checkTimeClockConditions reports nothing. The queued check then unchecks
            // all day, and allDayCheckBox_Unchecked reports false until a day or time changes
            // again.
            sunday = true;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void sunCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // If this was the last checked day and all day is off, checkTimeClockConditions
            // reports false because nothing is chosen, and the queued check hides the reset bar.
            sunday = false;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void monCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            monday = true;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void monCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            monday = false;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void tueCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            tuesday = true;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void tueCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            tuesday = false;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void wedCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            wednesday = true;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void wedCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            wednesday = false;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void thrCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            thursday = true;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void thrCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            thursday = false;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void friCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            friday = true;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void friCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            friday = false;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void satCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            saturday = true;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        private void satCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            saturday = false;
            check_allDayCheckBox_timeClockGridConditions();
            resetBarGridConditions();
            checkTimeClockConditions();
        }

        // 全天Checkbox事件
        private void allDayCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The try also covers the event call, so an exception from it or from the control
            // updates is only written to the console.
            try
            {
                // Unchecking the days runs each Unchecked handler. Those handlers clear the day
                // flags and report nothing, because all day is already checked. The true raised
                // below is therefore the last report MainWindow receives.
                allday = true;
                sunCheckBox.IsChecked = false;
                monCheckBox.IsChecked = false;
                tueCheckBox.IsChecked = false;
                wedCheckBox.IsChecked = false;
                thrCheckBox.IsChecked = false;
                friCheckBox.IsChecked = false;
                satCheckBox.IsChecked = false;
                resetBarGrid.Visibility = Visibility.Visible;
                timeClockGrid.Visibility = Visibility.Hidden;
                // 告訴MainWindow目前時間播放設定已經完成
                mainWindowConfirmButtonDelegate(true);
            }
            catch (Exception err)
            {
                Console.WriteLine("allDayCheckBox_Checked Message = {0}", err.Message);
            }
        }

        private void allDayCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the flag and the visible grid change here; the day boxes and times keep
                // their values.
                allday = false;
                resetBarGrid.Visibility = Visibility.Hidden;
                timeClockGrid.Visibility = Visibility.Visible;
                // 告訴MainWindow目前時間播放設定尚未完成
                mainWindowConfirmButtonDelegate(false);
            }
            catch (Exception err)
            {
                Console.WriteLine("allDayCheckBox_Unchecked Message = {0}", err.Message);
            }
        }

        // 時鐘選項的ComboBox
        private void startHourComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 shows "01" and index 11 shows "12". A cleared box at index -1 shows "00",
            // which checkTimeClockConditions treats as no hour chosen.
            var selectText = startHourComboBox.SelectedIndex + 1;
            startHourChoiceText.Text = selectText.ToString("00");
            checkTimeClockConditions();
        }

        private void startMinuteComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The minute text is the index itself, so index 5 shows "05".
            startMinuteChoiceText.Text = startMinuteComboBox.SelectedIndex.ToString("00");
            checkTimeClockConditions();
        }

        private void startTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The AM or PM word shown is the item's content in the current language;
            // changeStartTimeFormat later compares this text with the AM and PM resources.
            var selectedItem = (ComboBoxItem)startTypeComboBox.SelectedItem;
            startTypeChoiceText.Text = selectedItem.Content.ToString();
            checkTimeClockConditions();
        }

        private void endHourComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectText = endHourComboBox.SelectedIndex + 1;
            endHourChoiceText.Text = selectText.ToString("00");
            checkTimeClockConditions();
        }

        private void endMinuteComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            endMinuteChoiceText.Text = endMinuteComboBox.SelectedIndex.ToString("00");
            checkTimeClockConditions();
        }

        private void endTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = (ComboBoxItem)endTypeComboBox.SelectedItem;
            endTypeChoiceText.Text = selectedItem.Content.ToString();
            checkTimeClockConditions();
        }

        private void resetButton_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("resetButton_Click");
            // The reset bar is swapped for the yes/no confirmation; noButton_Click swaps it back
            // and yesButton_Click carries out the reset.
            resetBarGrid.Visibility = Visibility.Hidden;
            checkResetBarGrid.Visibility = Visibility.Visible;
        }

        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("noButton_Click");
            resetBarGrid.Visibility = Visibility.Visible;
            checkResetBarGrid.Visibility = Visibility.Hidden;
        }

        private void yesButton_Click(object sender, RoutedEventArgs e)
        {
            // A confirmed reset, unlike a load, leaves all day unchecked and the time grid open,
            // so the user starts from an empty weekday choice and the setting is reported as
            // incomplete.
            Console.WriteLine("yesButton_Click");
            // 執行重設
            resetFrame();

            // 告訴MainWindow目前時間播放設定尚未完成
            mainWindowConfirmButtonDelegate(false);
        }

        // 初始化所有選項
        private void initFrame()
        {
            // Used on a fresh load: all day is checked and the times are cleared. If all day was
            // unchecked, checking it here runs its Checked handler, which unchecks the days and
            // reports true.
            Console.WriteLine("initFrame");

            sunCheckBox.IsChecked = false;
            monCheckBox.IsChecked = false;
            tueCheckBox.IsChecked = false;
            wedCheckBox.IsChecked = false;
            thrCheckBox.IsChecked = false;
            friCheckBox.IsChecked = false;
            satCheckBox.IsChecked = false;
            allDayCheckBox.IsChecked = true;
            timeClockGrid.Visibility = Visibility.Hidden;
            startHourChoiceText.Text = "00";
            // Index -1 makes the hour handler show "00", the marker for no hour chosen. The text
            // is also set just before, so the display is right even when the index was already -1
            // and no selection event fires.
            startHourComboBox.SelectedIndex = -1;
            startMinuteComboBox.Text = "00";
            startMinuteComboBox.SelectedIndex = 0;
            // The AM text comes from the language dictionary so that changeStartTimeFormat's
            // comparison matches it; SetLanguage has already run in Page_Loaded.
            startTypeChoiceText.Text = this.FindResource("AM") as string; ;
            startTypeComboBox.SelectedIndex = 0;
            endHourChoiceText.Text = "00";
            endHourComboBox.SelectedIndex = -1;
            endMinuteComboBox.Text = "00";
            endMinuteComboBox.SelectedIndex = 0;
            endTypeChoiceText.Text = this.FindResource("AM") as string; ;
            endTypeComboBox.SelectedIndex = 0;
            resetBarGrid.Visibility = Visibility.Visible;
            checkResetBarGrid.Visibility = Visibility.Hidden;
        }

        // 重設所有時間播放設定
        private void resetFrame()
        {
            // Clears the same controls as initFrame, except that all day is unchecked, the time
            // grid is shown and both reset bars are hidden. If all day was checked, unchecking it
            // runs allDayCheckBox_Unchecked.
            Console.WriteLine("resetFrame");
            sunCheckBox.IsChecked = false;
            monCheckBox.IsChecked = false;
            tueCheckBox.IsChecked = false;
            wedCheckBox.IsChecked = false;
            thrCheckBox.IsChecked = false;
            friCheckBox.IsChecked = false;
            satCheckBox.IsChecked = false;
            allDayCheckBox.IsChecked = false;
            timeClockGrid.Visibility = Visibility.Visible;
            startHourChoiceText.Text = "00";
            startHourComboBox.SelectedIndex = -1;
            startMinuteComboBox.Text = "00";
            startMinuteComboBox.SelectedIndex = 0;
            startTypeChoiceText.Text = this.FindResource("AM") as string; ;
            startTypeComboBox.SelectedIndex = 0;
            endHourChoiceText.Text = "00";
            endHourComboBox.SelectedIndex = -1;
            endMinuteComboBox.Text = "00";
            endMinuteComboBox.SelectedIndex = 0;
            endTypeChoiceText.Text = this.FindResource("AM") as string; ;
            endTypeComboBox.SelectedIndex = 0;
            // With nothing chosen the reset bar stays hidden; the checks queued by the unchecked
            // boxes reach the same result when they run.
            resetBarGrid.Visibility = Visibility.Hidden;
            checkResetBarGrid.Visibility = Visibility.Hidden;
        }

        // 全天checkbox與時間播放時間表的邏輯處理
        private void check_allDayCheckBox_timeClockGridConditions()
        {
            // Queued with BeginInvoke, so it reads the checkboxes after the current handler, and
            // any handlers it set off, have finished. Any checked day forces all day off and shows
            // the time grid. With no day checked nothing changes here, so all day is never turned
            // back on by this check.
            this.Dispatcher.BeginInvoke(new Action(
                delegate ()
                {
                    if (sunCheckBox.IsChecked == true
                    || monCheckBox.IsChecked == true
                    || tueCheckBox.IsChecked == true
                    || wedCheckBox.IsChecked == true
                    || thrCheckBox.IsChecked == true
                    || friCheckBox.IsChecked == true
                    || satCheckBox.IsChecked == true)
                    {
                        allDayCheckBox.IsChecked = false;
                        timeClockGrid.Visibility = Visibility.Visible;
                    }
                }));
        }

        // 重設選項列的部分按鈕的顯示/隱藏條件
        private void resetBarGridConditions()
        {
            // The reset bar is shown while anything is chosen and hidden when every box is false.
            // A box that is neither true nor false, with none true, leaves the visibility as it
            // was.
            this.Dispatcher.BeginInvoke(new Action(
                delegate ()
                {
                    if (sunCheckBox.IsChecked == true
                    || monCheckBox.IsChecked == true
                    || tueCheckBox.IsChecked == true
                    || wedCheckBox.IsChecked == true
                    || thrCheckBox.IsChecked == true
                    || friCheckBox.IsChecked == true
                    || satCheckBox.IsChecked == true
                    || allDayCheckBox.IsChecked == true)
                    {
                        resetBarGrid.Visibility = Visibility.Visible;
                    }
                    else if (sunCheckBox.IsChecked == false
                    && monCheckBox.IsChecked == false
                    && tueCheckBox.IsChecked == false
                    && wedCheckBox.IsChecked == false
                    && thrCheckBox.IsChecked == false
                    && friCheckBox.IsChecked == false
                    && satCheckBox.IsChecked == false
                    && allDayCheckBox.IsChecked == false)
                    {

                        resetBarGrid.Visibility = Visibility.Hidden;
                    }

                }));
        }

        // 確認目前時間播放設定是否有完成
        private void checkTimeClockConditions()
        {
            // 轉成時間
            if (startTypeComboBox.SelectedIndex == 0)
            {
                // The AM or PM suffix comes from the combo index rather than the shown text, so
                // this parse does not depend on the page language.
                startTime = DateTime.Parse(startHourChoiceText.Text + ":" + startMinuteChoiceText.Text + " AM");
            }
            else
            {
                startTime = DateTime.Parse(startHourChoiceText.Text + ":" + startMinuteChoiceText.Text + " PM");
            }

            if (endTypeComboBox.SelectedIndex == 0)
            {
                endTime = DateTime.Parse(endHourChoiceText.Text + ":" + endMinuteChoiceText.Text + " AM");
            }
            else
            {
                endTime = DateTime.Parse(endHourChoiceText.Text + ":" + endMinuteChoiceText.Text + " PM");
            }

            // Nothing is reported while all-day is on; that case is reported by the all-day
            // handlers instead.
            if (allDayCheckBox.IsChecked == false
              && (sunCheckBox.IsChecked == true
                  || monCheckBox.IsChecked == true
                  || tueCheckBox.IsChecked == true
                  || wedCheckBox.IsChecked == true
                  || thrCheckBox.IsChecked == true
                  || friCheckBox.IsChecked == true
                  || satCheckBox.IsChecked == true))
            {
                // Example: 09:00 AM to 05:30 PM is complete. 11:00 PM to 01:00 AM is not, because
                // only a start earlier than the end on the same day passes. An hour still at "00"
                // on either side also fails.
                if (startTime < endTime && startHourChoiceText.Text != "00" && endHourChoiceText.Text != "00")
                {
                    // 告訴MainWindow目前時間播放設定已經完成
                    mainWindowConfirmButtonDelegate(true);
                }
                else
                {
                    // 告訴MainWindow目前時間播放設定尚未完成
                    mainWindowConfirmButtonDelegate(false);
                }
            }
            else if (allDayCheckBox.IsChecked == false)
            {
                // Neither all day nor any weekday: the project would never play.
                mainWindowConfirmButtonDelegate(false);
            }
        }

        // 把開始時間格式改成minutes
        private void changeStartTimeFormat()
        {
            // Converts the shown 12-hour start time to minutes since midnight. AM hour h gives
            // h×60 and 12 AM gives 0; PM hour h gives (h+12)×60 and 12 PM gives 720; the minutes
            // are added to each. Example: 07:45 PM gives 1140 + 45 = 1185. An hour of "00", or a
            // text that matches neither AM nor PM, leaves start_time at its earlier value.
            if (startTypeChoiceText.Text == this.FindResource("AM") as string)
            {
                switch (Int32.Parse(startHourChoiceText.Text))
                {
                    case 1:
                        start_time = 60 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 2:
                        start_time = 120 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 3:
                        start_time = 180 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 4:
                        start_time = 240 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 5:
                        start_time = 300 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 6:
                        start_time = 360 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 7:
                        start_time = 420 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 8:
                        start_time = 480 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 9:
                        start_time = 540 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 10:
                        start_time = 600 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 11:
                        start_time = 660 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 12:
                        start_time = Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    default:
                        break;
                }
            }
            else if (startTypeChoiceText.Text == this.FindResource("PM") as string)
            {
                switch (Int32.Parse(startHourChoiceText.Text))
                {
                    case 1:
                        start_time = 780 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 2:
                        start_time = 840 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 3:
                        start_time = 900 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 4:
                        start_time = 960 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 5:
                        start_time = 1020 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 6:
                        start_time = 1080 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 7:
                        start_time = 1140 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 8:
                        start_time = 1200 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 9:
                        start_time = 1260 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 10:
                        start_time = 1320 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 11:
                        start_time = 1380 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    case 12:
                        start_time = 720 + Int32.Parse(startMinuteChoiceText.Text);
                        break;

                    default:
                        break;
                }
            }
        }

        // 把結束時間格式改成minutes
        private void changeEndTimeFormat()
        {
            // Same conversion for the end time; for instance, 12:10 AM gives 10 and 12:10 PM gives
            // 730.
            if (endTypeChoiceText.Text == this.FindResource("AM") as string)
            {
                switch (Int32.Parse(endHourChoiceText.Text))
                {
                    case 1:
                        end_time = 60 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 2:
                        end_time = 120 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 3:
                        end_time = 180 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 4:
                        end_time = 240 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 5:
                        end_time = 300 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 6:
                        end_time = 360 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 7:
                        end_time = 420 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 8:
                        end_time = 480 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 9:
                        end_time = 540 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 10:
                        end_time = 600 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 11:
                        end_time = 660 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 12:
                        end_time = Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    default:
                        break;
                }
            }
            else if (endTypeChoiceText.Text == this.FindResource("PM") as string)
            {
                switch (Int32.Parse(endHourChoiceText.Text))
                {
                    case 1:
                        end_time = 780 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 2:
                        end_time = 840 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 3:
                        end_time = 900 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 4:
                        end_time = 960 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 5:
                        end_time = 1020 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 6:
                        end_time = 1080 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 7:
                        end_time = 1140 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 8:
                        end_time = 1200 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 9:
                        end_time = 1260 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 10:
                        end_time = 1320 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 11:
                        end_time = 1380 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    case 12:
                        end_time = 720 + Int32.Parse(endMinuteChoiceText.Text);
                        break;

                    default:
                        break;
                }
            }
        }

        // 將目前的時間播放設定傳給MainWindow
        private void SendParameterDelegate()
        {
            Console.WriteLine("SendParameterDelegate");
            // Both conversions must run first, because start_time and end_time are refreshed only
            // here. The day list is built from the flags, not the checkboxes, in
            // Sunday-to-Saturday order.
            changeStartTimeFormat();
            changeEndTimeFormat();

            var item = PlayTimeItem.changeToJSON(allday,new List<bool>() { sunday, monday, tuesday, wednesday, thursday, friday, saturday }, start_time, end_time);
            // The event is raised synchronously, so MainWindow receives the settings before the
            // call that asked for them returns.
            sendParameterToMainWindowDelegate(item);
        }

        // 接收來自MainWindeow的專案名稱用來抓取專案檔
        private void ReceiveProjectNameDelegate(string projectName)
        {
            Console.WriteLine("ReceiveProjectNameDelegate projectName = {0}", projectName);
            // A new project name also clears calendarBack, so the next load resets the controls
            // and, in edit mode, reads this project's file.
            projectNameForTxt = projectName;
            calendarBack = false;
        }

        // 接收來自MainWindow是不是編輯按鈕
        private void IsEditModeDelegate(bool edit)
        {
            Console.WriteLine("IsEditModeDelegate edit = {0}", edit);
            // The flag is only stored here; it takes effect on the next Page_Loaded.
            isEditButton = edit;
        }

        private void WindowSizedDelegate(double width, double height)
        {
            // Changing these values resizes the page, and Page_SizeChanged then fits the grid to
            // the new size.
            Width = width;
            Height = height;
        }
    }
}
