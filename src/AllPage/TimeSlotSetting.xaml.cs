/*
 * Lets the user choose a weekly time slot, either All day or a 12-hour start and end time applied
 * to the ticked weekdays, and turns that choice into a seven-day JSON schedule for MainWindow.
 * MainWindow reaches the page through two static events subscribed in the constructor: one asks
 * for the current schedule and the other pushes a new page size. The combo box handlers copy each
 * choice into the ChoiceText blocks. Both checkTimeClockConditions, which drives MainWindow's
 * confirm button, and the minute converters read those texts back, so the texts are the state the
 * methods share. The visibility of the reset bar and its confirm bar also marks whether anything
 * is selected: when both are hidden, a schedule request gets null.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// TimeSlotSetting.xaml 的互動邏輯
    /// </summary>
    public partial class TimeSlotSetting : Page
    {
        // -----------------------------------------------------------
        #region 宣告 Delegate

        public delegate void SendTimeSlotschedule(JObject TimeSlot);

        /// <summary>
        /// Static, so the page sends to whatever handlers MainWindow attached. Handlers receive the
        /// seven-day object, or null when nothing is selected or the times are out of order.
        /// </summary>
        public static event SendTimeSlotschedule SendTimeSlotschedule_delegate;

        public delegate void GoToAllSchedule();

        /// <summary>
        /// Raised by a left-button press on the grid, handled in Grid_MouseLeftButtonDown.
        /// </summary>
        public static event GoToAllSchedule GoToAllSchedule_delegate;

        public delegate void MainWindowTimeSlotConfirmButton(bool check);

        /// <summary>
        /// Receives true when All day is ticked or times and days form a valid slot; a time or
        /// weekday change raises it only while All day is off and a weekday is ticked.
        /// </summary>
        public static event MainWindowTimeSlotConfirmButton mainWindowTimeSlotConfirmButtonDelegate;

        #endregion

        // -----------------------------------------------------------
        #region 宣告區

        DateTime startTime;
        /// <summary>
        /// The last clock times parsed from the picker texts, used only for the comparison in
        /// checkTimeClockConditions. The schedule builder declares local minute counts with the
        /// same names, which hide these fields there.
        /// </summary>
        DateTime endTime;

        #endregion

        // -----------------------------------------------------------
        #region 初始區

        public TimeSlotSetting()
        {
            InitializeComponent();
            // These static MainWindow events are how MainWindow asks this page for its schedule
            // and how it pushes new sizes to it.
            MainWindow.GetTimeSlotschedule_delegate += MainWindow_GetTimeSlotschedule_delegate;
            MainWindow.windowSizedDelegate += WindowSizedDelegate;
        }

        // 初始化視窗
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("TimeSlotSetting");

            // Must run before initFrame, because initFrame reads the AM label through FindResource
            // from the dictionary that SetLanguage merges.
            SetLanguage(MainWindow.languageCode);

            initFrame();
        }

        // 調整視窗大小
        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TimeSlotGrid.Width = this.Width;
            // The grid takes the page's full width and its height minus a fixed 152.
            TimeSlotGrid.Height = this.Height - 152;
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("go to all schedule");
            GoToAllSchedule_delegate();
        }
        #endregion

        // -----------------------------------------------------------
        #region 方法區

        // 切換到 TimeSlotSetting 時 讀取目前的時段排程
        private void MainWindow_GetTimeSlotschedule_delegate()
        {
            // 檢查 reset bar 為哪一種顯示狀態，以隱性方式確定目前時段排程與上次送出時段排程是否有差異
            if (resetBarGrid.Visibility == Visibility.Visible || checkResetBarGrid.Visibility == Visibility.Visible)
            {
                // All day overrides any weekday state. Each of the seven keys sun to sat gets one
                // slot from minute 0 to 1440, which is the whole day counted in minutes since
                // midnight.
                if (allDayCheckBox.IsChecked == true) // 全時段排程
                {
                    JObject obj = new JObject() {
                        new JProperty("start_time", 0),
                        new JProperty("end_time", 1440)
                    };

                    JArray jarray = new JArray(obj);

                    JObject all = new JObject();
                    all.Add(new JProperty("sun", jarray));
                    all.Add(new JProperty("mon", jarray));
                    all.Add(new JProperty("tue", jarray));
                    all.Add(new JProperty("wed", jarray));
                    all.Add(new JProperty("thu", jarray));
                    all.Add(new JProperty("fri", jarray));
                    all.Add(new JProperty("sat", jarray));

                    SendTimeSlotschedule_delegate(all);    // MainWindow recive schedule

                    Console.WriteLine("schedule = " + all.ToString());
                }
                else // 一般時段排程
                {
                    // Both values are minutes since midnight: 9:30 AM gives 570 and 5:00 PM gives
                    // 1020. A general slot tops out at 1439 (11:59 PM), so it never reaches the
                    // all-day end of 1440.
                    int startTime = changeStartTimeFormat();    // 把啟動的時間換成分鐘
                    int endTime = changeEndTimeFormat();        // 把結束的時間換成分鐘

                    // 當結束時間小於啟動時間時，丟 null 給 Mainwindow ，讓 Mainwindow 知道排程失敗
                    if (endTime <= startTime)
                    {
                        // Equal times also fail here, and a slot cannot wrap past midnight: 10 PM
                        // to 2 AM gives 1320 and 120, so null is sent instead of a schedule.
                        SendTimeSlotschedule_delegate(null);
                        return;
                    }

                    // 創建一個日時段Json，以供日時段內容使用
                    JObject singleday = new JObject()
                    {
                        new JProperty("start_time", startTime),
                        new JProperty("end_time", endTime)
                    };

                    // One shared slot array serves every ticked day and one empty array serves
                    // every unticked day. Every weekday key is written either way, so a consumer
                    // always sees all seven days.
                    JArray singleDay = new JArray();
                    singleDay.Add(singleday);

                    // 創建一個空陣列，以供弱既時間段為不勾選則是資料結構為空之用
                    JArray emptyDay = new JArray();

                    // 創建空的日時段更改Json，對六日時段做赤子之前的初始化
                    JObject oneWeek= new JObject();
                    if (sunCheckBox.IsChecked == true)
                    {
                        oneWeek.Add("sun", singleDay);
                    }
                    else
                    {
                        oneWeek.Add("sun", emptyDay);
                    }
                    if (monCheckBox.IsChecked == true)
                    {
                        oneWeek.Add("mon", singleDay);
                    }
                    else
                    {
                        oneWeek.Add("mon", emptyDay);
                    }
                    if (tueCheckBox.IsChecked == true)
                    {
                        oneWeek.Add("tue", singleDay);
                    }
                    else
                    {
                        oneWeek.Add("tue", emptyDay);
                    }
                    if (wedCheckBox.IsChecked == true)
                    {
                        oneWeek.Add("wed", singleDay);
                    }
                    else
                    {
                        oneWeek.Add("wed", emptyDay);
                    }
                    // thrCheckBox is the Thursday box and fills the thu key.
                    if (thrCheckBox.IsChecked == true)
                    {
                        oneWeek.Add("thu", singleDay);
                    }
                    else
                    {
                        oneWeek.Add("thu", emptyDay);
                    }
                    if (friCheckBox.IsChecked == true)
                    {
                        oneWeek.Add("fri", singleDay);
                    }
                    else
                    {
                        oneWeek.Add("fri", emptyDay);
                    }
                    if (satCheckBox.IsChecked == true)
                    {
                        oneWeek.Add("sat", singleDay);
                    }
                    else
                    {
                        oneWeek.Add("sat", emptyDay);
                    }

                    SendTimeSlotschedule_delegate(oneWeek);    // MainWindow recive schedule
                }
            }
            else
            {
                // 缺點是當在off 一般排程 on 全週間排程 off 一般排程 on 全週間排程 的迴圈跳轉時 schedule 不會送出
                SendTimeSlotschedule_delegate(null);
            }
        }

        #region 全時段

        /// <summary>
        /// Clears and disables all weekday boxes and hides the time pickers. The All day branch of
        /// the schedule builder ignores them in any case.
        /// </summary>
        private void allDayCheckBox_Checked(object sender, RoutedEventArgs e) // 選取 全時段 核取方塊
        {
            Console.WriteLine("allDayCheckBox_Checked = " + allDayCheckBox.IsChecked.ToString());

            sunCheckBox.IsChecked = false;
            monCheckBox.IsChecked = false;
            tueCheckBox.IsChecked = false;
            wedCheckBox.IsChecked = false;
            thrCheckBox.IsChecked = false;
            friCheckBox.IsChecked = false;
            satCheckBox.IsChecked = false;

            sunCheckBox.IsEnabled = false;
            monCheckBox.IsEnabled = false;
            tueCheckBox.IsEnabled = false;
            wedCheckBox.IsEnabled = false;
            thrCheckBox.IsEnabled = false;
            friCheckBox.IsEnabled = false;
            satCheckBox.IsEnabled = false;

            // This comes after the day boxes are cleared. Any handler those changes trigger, such
            // as CheckResetBar, which hides the bar when no day is ticked, therefore cannot leave
            // the bar hidden.
            resetBarGrid.Visibility = Visibility.Visible;
            TimeSettings.Visibility = Visibility.Hidden;
            // An all-day slot needs no time, so it can always be confirmed.
            mainWindowTimeSlotConfirmButtonDelegate(true);
        }

        /// <summary>
        /// Re-enables the weekdays and shows the pickers. No weekday is ticked at this point,
        /// because checking All day cleared them, so checkTimeClockConditions raises nothing until
        /// a day is ticked.
        /// </summary>
        private void allDayCheckBox_Unchecked(object sender, RoutedEventArgs e) // 取消 全時段 核取方塊
        {
            Console.WriteLine("allDayCheckBox_Unchecked = " + allDayCheckBox.IsChecked.ToString());

            sunCheckBox.IsEnabled = true;
            monCheckBox.IsEnabled = true;
            tueCheckBox.IsEnabled = true;
            wedCheckBox.IsEnabled = true;
            thrCheckBox.IsEnabled = true;
            friCheckBox.IsEnabled = true;
            satCheckBox.IsEnabled = true;

            TimeSettings.Visibility = Visibility.Visible;
            // With All day off and no day ticked, both bars are now hidden, so a schedule request
            // returns null.
            resetBarGrid.Visibility = Visibility.Hidden;
            checkTimeClockConditions();
        }

        #endregion

        #region 啟動時間POP

        private void startHourComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index n is shown as hour n+1, so index 0 shows 01. An index of -1, the cleared
            // selection set by initFrame, gives 00, which is the unset marker that
            // checkTimeClockConditions rejects.
            int choieceNum = startHourComboBox.SelectedIndex + 1;

            if (choieceNum < 0)
                choieceNum = 0;

            startHourChoiceText.Text = choieceNum.ToString("00");

            checkTimeClockConditions();
        }

        private void startMinuteComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The minute index is shown as is, in two digits: index 5 gives 05.
            startMinuteChoiceText.Text = startMinuteComboBox.SelectedIndex.ToString("00");

            checkTimeClockConditions();
        }

        private void startTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem selectItem = (ComboBoxItem)startTypeComboBox.SelectedItem;
            // Sets the label only. AM or PM is decided elsewhere from SelectedIndex 0, not from
            // this text.
            startTypeChoiceText.Text = selectItem.Content.ToString();

            checkTimeClockConditions();
        }

        #endregion

        #region 結束時間POP

        private void endHourComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same mapping as the start hour: -1 gives 00 and index 11 gives 12.
            int choieceNum = endHourComboBox.SelectedIndex + 1;

            if (choieceNum < 0)
                choieceNum = 0;

            endHourChoiceText.Text = choieceNum.ToString("00");

            checkTimeClockConditions();
        }

        private void endMinuteComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same two-digit mapping as the start minute.
            endMinuteChoiceText.Text = endMinuteComboBox.SelectedIndex.ToString("00");

            checkTimeClockConditions();
        }

        private void endTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Label only, as with the start type.
            ComboBoxItem selectItem = (ComboBoxItem)endTypeComboBox.SelectedItem;
            endTypeChoiceText.Text = selectItem.Content.ToString();

            checkTimeClockConditions();
        }

        #endregion

        // 啟動時間小於結束時間、任意日勾選、啟動時間判斷 AM 與 PM 字眼的部分
        private void checkTimeClockConditions()
        {
            // Builds strings such as 09:30 PM and parses them with DateTime.Parse under the
            // current culture. Both times get today's date, so they compare as clock times. Index
            // 0 of a type box means AM.
            if (startTypeComboBox.SelectedIndex == 0)
                startTime = DateTime.Parse(startHourChoiceText.Text + ":" + startMinuteChoiceText.Text + " AM");
            else
                startTime = DateTime.Parse(startHourChoiceText.Text + ":" + startMinuteChoiceText.Text + " PM");

            if (endTypeComboBox.SelectedIndex == 0)
                endTime = DateTime.Parse(endHourChoiceText.Text + ":" + endMinuteChoiceText.Text + " AM");
            else
                endTime = DateTime.Parse(endHourChoiceText.Text + ":" + endMinuteChoiceText.Text + " PM");

            // When All day is ticked or no weekday is ticked, no event is raised, and the confirm
            // state stays as the last call set it.
            if (allDayCheckBox.IsChecked == false
                && (sunCheckBox.IsChecked == true 
                    || monCheckBox.IsChecked == true 
                    || tueCheckBox.IsChecked == true 
                    || wedCheckBox.IsChecked == true 
                    || thrCheckBox.IsChecked == true 
                    || friCheckBox.IsChecked == true 
                    || satCheckBox.IsChecked == true))
            {
                // An hour of 00 means the hour was never chosen. For example, 12:30 AM to 01:00 AM
                // passes, because 00:30 comes before 01:00, which matches the minute values 30 and
                // 60 used later.
                if (startTime < endTime && startHourChoiceText.Text != "00" && endHourChoiceText.Text != "00")
                {
                    mainWindowTimeSlotConfirmButtonDelegate(true);
                }    
                else
                    mainWindowTimeSlotConfirmButtonDelegate(false);
            }
                
        }

        // 點選 "重設" 按鈕後，開啟 "is reset?" 的 confirm bar 
        private void resetButton_Click(object sender, RoutedEventArgs e)
        {
            // The confirm bar counts as a selection too, so a schedule request still sends the
            // current choice while the prompt is open.
            resetBarGrid.Visibility = Visibility.Hidden;
            checkResetBarGrid.Visibility = Visibility.Visible;
        }

        // 點選 "no" 關閉 "is reset?" 的 confirm bar 
        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            // Restores the plain reset bar without changing any choice.
            resetBarGrid.Visibility = Visibility.Visible;
            checkResetBarGrid.Visibility = Visibility.Hidden;
        }

        private void yesButton_Click(object sender, RoutedEventArgs e)
        {
            // A full reset. initFrame hides both bars, so the next schedule request gets null.
            initFrame();
        }

        // 初始化 checkBox 和 comboBox
        private void initFrame()
        {
            Console.WriteLine("initFrame");

            // Weekdays and All day are cleared before the time pickers. The SelectionChanged
            // handlers that the resets below fire therefore find no selection, and
            // checkTimeClockConditions raises no confirm event.
            sunCheckBox.IsChecked = false;
            monCheckBox.IsChecked = false;
            tueCheckBox.IsChecked = false;
            wedCheckBox.IsChecked = false;
            thrCheckBox.IsChecked = false;
            friCheckBox.IsChecked = false;
            satCheckBox.IsChecked = false;
            // Clearing a ticked All day runs allDayCheckBox_Unchecked, which re-enables the
            // weekday boxes and shows the pickers again.
            allDayCheckBox.IsChecked = false;

            // The hour text is set directly as well, because setting SelectedIndex to -1 raises
            // SelectionChanged only when the selection actually changes.
            startHourChoiceText.Text = "00";
            startHourComboBox.SelectedIndex = -1;
            startMinuteComboBox.Text = "00";
            startMinuteComboBox.SelectedIndex = 0;
            // The label comes from the dictionary merged by SetLanguage, so it follows the chosen
            // language.
            startTypeChoiceText.Text = this.FindResource("AM") as string;
            startTypeComboBox.SelectedIndex = 0;

            endHourChoiceText.Text = "00";
            endHourComboBox.SelectedIndex = -1;
            endMinuteComboBox.Text = "00";
            endMinuteComboBox.SelectedIndex = 0;
            endTypeChoiceText.Text = this.FindResource("AM") as string;
            endTypeComboBox.SelectedIndex = 0;

            // Both bars hidden is the nothing-selected state that the schedule request checks for.
            resetBarGrid.Visibility = Visibility.Hidden;
            checkResetBarGrid.Visibility = Visibility.Hidden;
        }

        // 檢查 checkBox 是否有任何一方為點選狀態
        private void CheckResetBar()
        {
            // Only weekday boxes count here; All day shows its bar in its own handler. The confirm
            // bar is hidden in both branches, so ticking a day while the reset prompt is open
            // closes the prompt.
            if (sunCheckBox.IsChecked == true
                || monCheckBox.IsChecked == true
                || tueCheckBox.IsChecked == true
                || wedCheckBox.IsChecked == true
                || thrCheckBox.IsChecked == true
                || friCheckBox.IsChecked == true 
                || satCheckBox.IsChecked == true)
            {
                resetBarGrid.Visibility = Visibility.Visible;
                checkResetBarGrid.Visibility = Visibility.Hidden;
            }
            else
            {
                resetBarGrid.Visibility = Visibility.Hidden;
                checkResetBarGrid.Visibility = Visibility.Hidden;
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The bar state is refreshed first, and then the confirm-button state is recomputed
            // from the new weekday set.
            CheckResetBar();
            checkTimeClockConditions();
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckResetBar();
            checkTimeClockConditions();
        }

        // 換算 時間 為符合 json 檔案撰寫的換算
        private int changeStartTimeFormat()
        {
            int ans = 0;

            // Converts 12-hour text to minutes since midnight. 12 AM maps to hour 0, so 12:15 AM
            // gives 15, and other AM hours give hour*60+minute. 12 PM gives 720 plus the minutes,
            // so 12:45 PM gives 765. Other PM hours add 12 first, so 3:10 PM gives 15*60+10 = 910.
            if (startTypeComboBox.SelectedIndex == 0)
            {
                if (int.Parse(startHourChoiceText.Text) == 12)
                    ans = int.Parse(startMinuteChoiceText.Text);
                else
                    ans = int.Parse(startHourChoiceText.Text) * 60 + int.Parse(startMinuteChoiceText.Text);
            }
            else
            {
                if (int.Parse(startHourChoiceText.Text) == 12)
                    ans = 60 * 12 + int.Parse(startMinuteChoiceText.Text);
                else
                    ans = (12 + int.Parse(startHourChoiceText.Text)) * 60 + int.Parse(startMinuteChoiceText.Text);
            }

            return ans;
        }

        
        /// <summary>
        /// Same conversion applied to the end pickers; for example, 11:59 PM gives 23*60+59 = 1439.
        /// </summary>
        private int changeEndTimeFormat()
        {
            int ans = 0;

            if (endTypeComboBox.SelectedIndex == 0)
            {
                if (int.Parse(endHourChoiceText.Text) == 12)
                    ans = int.Parse(endMinuteChoiceText.Text);
                else
                    ans = int.Parse(endHourChoiceText.Text) * 60 + int.Parse(endMinuteChoiceText.Text);
            }
            else
            {
                if (int.Parse(endHourChoiceText.Text) == 12)
                    ans = 60 * 12 + int.Parse(endMinuteChoiceText.Text);
                else
                    ans = (12 + int.Parse(endHourChoiceText.Text)) * 60 + int.Parse(endMinuteChoiceText.Text);
            }

            return ans;
        }

        public void SetLanguage(string language)
        {
            // Each call replaces the merged dictionary of the last call.
            ResourceDictionary resourceDic = new ResourceDictionary();
            // Codes are matched exactly and case-sensitively, so a code such as zh-TW falls to the
            // default. Both en and any unknown code load Strings.xaml.
            switch (language)
            {
                case "en":
                    resourceDic.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    resourceDic.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    resourceDic.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    resourceDic.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    resourceDic.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    resourceDic.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    resourceDic.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    resourceDic.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                default:
                    resourceDic.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resourceDic);
        }

        /// <summary>
        /// Called through MainWindow's static event with the new size. Page_SizeChanged then sizes
        /// TimeSlotGrid from this.Width and this.Height.
        /// </summary>
        private void WindowSizedDelegate(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        #endregion
    }
}
