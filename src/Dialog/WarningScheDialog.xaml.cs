/*
 * Asks whether to go on uploading a project to a device, in one of two layouts chosen from a JSON
 * object of conflicting schedules. With no conflicts it offers cancel or upload; with conflicts it
 * lists each conflicting time range by weekday and offers skip or overwrite. Each choice goes out
 * through static events the caller subscribes to, and the show and dismiss mask events bracket the
 * dialog's lifetime. The buttonClick flag links the button handlers to Window_Closed, so a close
 * without a button still reports a stop that matches the layout shown, while a button close
 * reports only its own choice.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// Upload WarningScheDialog.xaml
    /// </summary>
    public partial class WarningScheDialog : Window
    {
        public delegate void UploadDialogMaskShow();
        public delegate void UploadDialogMaskDismiss();
        public delegate void StopCancelUploading(Boolean stop);
        public delegate void StopSkipUploading(Boolean stop);
        public delegate void ContinueUpload();
        public delegate void ContinueOverwrite();

        /// <summary>
        /// Static, so every instance shares one set of subscribers; each event is invoked directly,
        /// so handlers must be attached before the dialog loads or a button is used.
        /// </summary>
        public static event UploadDialogMaskShow dialogMaskShowDelegate;
        public static event UploadDialogMaskDismiss dialogMaskDismissDelegate;
        /// <summary>
        /// This class always passes true; the cancel event comes from the no-conflict layout and
        /// the skip event from the conflict layout.
        /// </summary>
        public static event StopCancelUploading stopCancelDelegate;
        public static event StopSkipUploading stopSkipDelegate;
        /// <summary>
        /// Raised only by the upload button, as the overwrite event is only by the overwrite
        /// button; a plain close raises neither.
        /// </summary>
        public static event ContinueUpload continueUploadDelegate;
        public static event ContinueOverwrite continueOverwriteDelegate;

        private string deviceName;
        private string projectName;
        private JObject scheduleConflicted;
        /// <summary>
        /// Every button handler sets this before it calls Close. Close raises Closed synchronously,
        /// so Window_Closed then sees that a choice was already reported and raises no second stop
        /// event.
        /// </summary>
        private bool buttonClick;

        /// <summary>
        /// Holds one formatted line of the conflict list: a start and end time with the weekday
        /// label.
        /// </summary>
        public class ScheduleItem
        {
            public string ScheduleText { get; set; }


            public ScheduleItem(string scheduleText)
            {
                ScheduleText = scheduleText;
            }
        }

        /// <summary>
        /// Filled on load by ShowScheListview, then handed to the list view as its items source.
        /// </summary>
        List<ScheduleItem> mScheItems = new List<ScheduleItem>();

        public WarningScheDialog(String DeviceName, string ProjectName, JObject ScheduleConflicted)
        {
            
            InitializeComponent();
            deviceName = DeviceName;
            projectName = ProjectName;
            // Loaded calls ToString on this object, so it cannot be null; an empty JObject selects
            // the cancel and upload layout.
            scheduleConflicted = ScheduleConflicted;
        }

        // 畫面讀取中
        private void WarningScheDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("UploadWarningScheDialog_Loaded");

            // This must run before the FindResource calls below and in changeTimeFormat, because
            // the localized strings come from the dictionary merged here.
            SetLanguage(MainWindow.languageCode);

            dialogMaskShowDelegate();

            deviceNameTextBlock.Text = deviceName;
            projectNameTextBlock.Text = projectName;

            // The no-conflict layout is set first as the default; the conflict branch below
            // overrides all four visibilities.
            projectNameButtonGrid.Visibility = Visibility.Visible;      // 秀取消與上傳
            scheduleButtonGrid.Visibility = Visibility.Collapsed;       // 隱藏跳過與覆蓋
            conflictScheTextBlock.Visibility = Visibility.Collapsed;    // 隱藏衝突的排程文字
            conflictScheListview.Visibility = Visibility.Collapsed;     // 隱藏衝突的排程

            // 讀取後端結果回來判斷是否有衝突
            if (scheduleConflicted.ToString() != "" && scheduleConflicted.ToString() != "{}") 
            {
                // Reached only when the object's JSON text is neither empty nor "{}", that is,
                // when it has at least one property.
                uploadWarningTextBlock.Text = this.FindResource("UploadWarningScheText") as string;
                projectNameButtonGrid.Visibility = Visibility.Collapsed;    // 隱藏取消與上傳
                scheduleButtonGrid.Visibility = Visibility.Visible;         // 排程衝突時，秀跳過與覆蓋
                conflictScheTextBlock.Visibility = Visibility.Visible;      // 秀衝突的排程文字
                conflictScheListview.Visibility = Visibility.Visible;       // 秀衝突的排程

                // The layout is switched before this call, so a later plain close finds the cancel
                // and upload grid collapsed and raises the skip event.
                ShowScheListview(scheduleConflicted);
            }
        }

        // 畫面關閉
        private void Window_Closed(object sender, EventArgs e)
        {
            // The dismiss event fires here on every close, including closes from a button handler.
            dialogMaskDismissDelegate();
            // Only a close that no button caused gets past this check, such as the title-bar
            // close; the visible button grid shows which layout was up, and the matching stop
            // event is raised.
            if (!buttonClick)
            {
                if (projectNameButtonGrid.Visibility == Visibility.Visible)
                {
                    stopCancelDelegate(true);   // 不執行後續上傳
                }
                else
                {
                    stopSkipDelegate(true);     // 不執行後續上傳
                }
            }
        }

        // 取消鈕
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            stopCancelDelegate(true);   // 不執行後續上傳
            buttonClick = true;
            // The event and the flag both come before Close, since Window_Closed runs inside Close
            // and reads the flag.
            Close();
        }

        // 上傳鈕
        private void uploadButton_Click(object sender, RoutedEventArgs e)
        {
            continueUploadDelegate();   // 繼續執行後續上傳
            buttonClick = true;
            Close();
        }

        // 跳過鈕
        private void skipButton_Click(object sender, RoutedEventArgs e)
        {
            stopSkipDelegate(true);     // 不執行後續上傳
            buttonClick = true;
            Close();
        }

        // 覆蓋鈕
        private void overwriteButton_Click(object sender, RoutedEventArgs e)
        {
            // Reachable only in the conflict layout, where the skip and overwrite grid is the
            // visible one.
            continueOverwriteDelegate();
            buttonClick = true;
            Close();
        }

        // 秀衝突的排程
        private void ShowScheListview(JObject ScheduleConflicted)
        {
            // The check guards only the parsing; the items source is still assigned below, with an
            // empty list when the object is null.
            if (ScheduleConflicted != null)
            {
                // The seven day keys are read in order from Sunday to Saturday, and each entry
                // must hold integer start_time and end_time values in minutes from midnight. The
                // list is therefore ordered by day, then by array order within a day.
                foreach (JObject item in ScheduleConflicted["sun"].Value<JArray>())
                {
                    var startTime = item["start_time"].Value<int>();
                    var endTime = item["end_time"].Value<int>();
                    mScheItems.Add(new ScheduleItem(changeTimeFormat("sun", startTime, endTime)));
                }

                foreach (JObject item in ScheduleConflicted["mon"].Value<JArray>())
                {
                    var startTime = item["start_time"].Value<int>();
                    var endTime = item["end_time"].Value<int>();
                    mScheItems.Add(new ScheduleItem(changeTimeFormat("mon", startTime, endTime)));
                }

                foreach (JObject item in ScheduleConflicted["tue"].Value<JArray>())
                {
                    var startTime = item["start_time"].Value<int>();
                    var endTime = item["end_time"].Value<int>();
                    mScheItems.Add(new ScheduleItem(changeTimeFormat("tue", startTime, endTime)));
                }

                foreach (JObject item in ScheduleConflicted["wed"].Value<JArray>())
                {
                    var startTime = item["start_time"].Value<int>();
                    var endTime = item["end_time"].Value<int>();
                    mScheItems.Add(new ScheduleItem(changeTimeFormat("wed", startTime, endTime)));
                }

                foreach (JObject item in ScheduleConflicted["thu"].Value<JArray>())
                {
                    var startTime = item["start_time"].Value<int>();
                    var endTime = item["end_time"].Value<int>();
                    // The JSON key is "thu", but the code passed on is "thr", which is what
                    // changeTimeFormat's switch and the "THR" resource use; passing "thu" would
                    // yield an empty string.
                    mScheItems.Add(new ScheduleItem(changeTimeFormat("thr", startTime, endTime)));
                }

                foreach (JObject item in ScheduleConflicted["fri"].Value<JArray>())
                {
                    var startTime = item["start_time"].Value<int>();
                    var endTime = item["end_time"].Value<int>();
                    mScheItems.Add(new ScheduleItem(changeTimeFormat("fri", startTime, endTime)));
                }

                foreach (JObject item in ScheduleConflicted["sat"].Value<JArray>())
                {
                    var startTime = item["start_time"].Value<int>();
                    var endTime = item["end_time"].Value<int>();
                    mScheItems.Add(new ScheduleItem(changeTimeFormat("sat", startTime, endTime)));
                }
            }

            // BeginInvoke queues the assignment on the window's dispatcher, so the list view
            // receives its items after the current handler returns.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                conflictScheListview.ItemsSource = mScheItems;
            }));
        }

        // 換算時間(1)分鐘數轉為HH:MM (2)大於12小時候使用PM格式
        private string changeTimeFormat(string day, int startTime, int endTime)
        {
            // Stays empty when day matches none of the seven codes in the switch below, because
            // mSchedule is set only there.
            string mSchedule = "";

            // 將分 轉為 小時 + 分
            int mStartHour = Convert.ToInt16(Math.Floor(Convert.ToDouble(startTime) / 60));
            // Hours come from floor(minutes / 60) and minutes from the remainder; e.g. 615 gives
            // hour 10 and minute 15, and 1110 gives hour 18 and minute 30.
            int mStartMinute = startTime % 60;
            string mStartTime;
            int mEndHour = Convert.ToInt16(Math.Floor(Convert.ToDouble(endTime) / 60));
            int mEndMinute = endTime % 60;
            string mEndTime;

            // Hours 0 to 11 get the AM text, and hours below 10 get a leading zero; hour 0 shows
            // as "00", not "12". For example, 65 minutes becomes "01:05" plus AM.
            if (mStartHour <= 11)
            {
                if (mStartHour < 10)
                {
                    if (mStartMinute < 10)
                    {
                        // The AM and PM texts are appended with no separator, so any spacing has
                        // to come from the resource strings.
                        mStartTime = "0" + mStartHour.ToString() + ":0" + mStartMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                    else
                    {
                        mStartTime = "0" + mStartHour.ToString() + ":" + mStartMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                }
                else
                {
                    if (mStartMinute < 10)
                    {
                        mStartTime = mStartHour.ToString() + ":0" + mStartMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                    else
                    {
                        mStartTime = mStartHour.ToString() + ":" + mStartMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                }
            }
            else
            {
                // Hours 13 and up lose 12 and get the PM text, e.g. hour 18 and minute 30 become
                // "06:30" plus PM; hour 12 takes the else branch and stays "12" with PM.
                if (mStartHour > 12)
                {
                    if (mStartHour - 12 < 10)
                    {
                        if (mStartMinute < 10)
                        {
                            mStartTime = "0" + (mStartHour - 12).ToString() + ":0" + mStartMinute.ToString() + this.FindResource("PM")?.ToString();
                        }
                        else
                        {
                            mStartTime = "0" + (mStartHour - 12).ToString() + ":" + mStartMinute.ToString() + this.FindResource("PM")?.ToString();
                        }
                    }
                    else
                    {
                        if (mStartMinute < 10)
                        {
                            mStartTime = (mStartHour - 12).ToString() + ":0" + mStartMinute.ToString() + this.FindResource("PM")?.ToString();
                        }
                        else
                        {
                            mStartTime = (mStartHour - 12).ToString() + ":" + mStartMinute.ToString() + this.FindResource("PM")?.ToString();
                        }
                    }
                }
                else
                {
                    if (mStartMinute < 10)
                    {
                        mStartTime = mStartHour.ToString() + ":0" + mStartMinute.ToString() + this.FindResource("PM")?.ToString();
                    }
                    else
                    {
                        mStartTime = mStartHour.ToString() + ":" + mStartMinute.ToString() + this.FindResource("PM")?.ToString();
                    }

                }
            }

            // End times follow the same rules as start times, except that 1440 minutes (hour 24)
            // shows as "12:00" plus AM, midnight.
            if (mEndHour <= 11)
            {
                if (mEndHour < 10)
                {
                    if (mEndMinute < 10)
                    {
                        mEndTime = "0" + mEndHour.ToString() + ":0" + mEndMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                    else
                    {
                        mEndTime = "0" + mEndHour.ToString() + ":" + mEndMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                }
                else
                {
                    if (mEndMinute < 10)
                    {
                        mEndTime = mEndHour.ToString() + ":0" + mEndMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                    else
                    {
                        mEndTime = mEndHour.ToString() + ":" + mEndMinute.ToString() + this.FindResource("AM")?.ToString();
                    }
                }
            }
            else
            {
                if (mEndHour > 12)
                {
                    if (mEndHour - 12 < 10)
                    {
                        if (mEndMinute < 10)
                        {
                            mEndTime = "0" + (mEndHour - 12).ToString() + ":0" + mEndMinute.ToString() + this.FindResource("PM")?.ToString();
                        }
                        else
                        {
                            mEndTime = "0" + (mEndHour - 12).ToString() + ":" + mEndMinute.ToString() + this.FindResource("PM")?.ToString();
                        }
                    }
                    else
                    {
                        if (mEndMinute < 10)
                        {
                            mEndTime = (mEndHour - 12).ToString() + ":0" + mEndMinute.ToString() + this.FindResource(mEndHour == 24 ? "AM" : "PM")?.ToString();
                        }
                        else
                        {
                            mEndTime = (mEndHour - 12).ToString() + ":" + mEndMinute.ToString() + this.FindResource("PM")?.ToString();
                        }
                    }
                }
                else
                {
                    if (mEndMinute < 10)
                    {
                        mEndTime = mEndHour.ToString() + ":0" + mEndMinute.ToString() + this.FindResource("PM")?.ToString();
                    }
                    else
                    {
                        mEndTime = mEndHour.ToString() + ":" + mEndMinute.ToString() + this.FindResource("PM")?.ToString();
                    }
                }
            }

            // Start and end are joined by "~", and the localized weekday follows in parentheses;
            // e.g. "mon", 615 and 1110 give "10:15" + AM + "~06:30" + PM + "(" + MON + ")".
            switch (day)
            {
                case "sun":
                    mSchedule = mStartTime + "~" + mEndTime + "(" + this.FindResource("SUN")?.ToString() + ")";
                    break;

                case "mon":
                    mSchedule = mStartTime + "~" + mEndTime + "(" + this.FindResource("MON")?.ToString() + ")";
                    break;

                case "tue":
                    mSchedule = mStartTime + "~" + mEndTime + "(" + this.FindResource("TUE")?.ToString() + ")";
                    break;

                case "wed":
                    mSchedule = mStartTime + "~" + mEndTime + "(" + this.FindResource("WED")?.ToString() + ")";
                    break;

                case "thr":
                    mSchedule = mStartTime + "~" + mEndTime + "(" + this.FindResource("THR")?.ToString() + ")";
                    break;

                case "fri":
                    mSchedule = mStartTime + "~" + mEndTime + "(" + this.FindResource("FRI")?.ToString() + ")";
                    break;

                case "sat":
                    mSchedule = mStartTime + "~" + mEndTime + "(" + this.FindResource("SAT")?.ToString() + ")";
                    break;

            }

            return mSchedule;
        }

        // 切換語系
        public void SetLanguage(string language)
        {
            {
                ResourceDictionary dictionary = new ResourceDictionary();
                switch (language)
                {
                    case "en":
                        dictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                        break;
                    case "zh-tw":
                        dictionary.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                        break;
                    case "zh-cn":
                        dictionary.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                        break;
                    case "ja":
                        dictionary.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                        break;
                    case "de":
                        dictionary.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                        break;
                    case "es":
                        dictionary.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                        break;
                    case "fr":
                        dictionary.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                        break;
                    case "ru":
                        dictionary.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                        break;
                    default:
                        dictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                        break;
                }
                // As in the disk dialog, an unrecognised code loads the English file, and each
                // call merges one more dictionary, with the last one added taking precedence in
                // lookups.
                this.Resources.MergedDictionaries.Add(dictionary);
            }

        } // end of SetLanguage
    } // end of class
} // end of namespace
