/*
 * Drives a WPF page that finds devices on the local network, lets the user unlock one, shows that
 * device's audio, autoplay and sleep settings, and sends each change back to the device at once.
 * Discovery sends a UDP broadcast, then a one-second DispatcherTimer reads the replies gathered in
 * MainWindow.DeviceInformations into DeviceItems for the device list. Hovering a device row stores
 * it in TempItem, and releasing the mouse runs the password or stored-UUID check, after which
 * ShowConfigSettingContent fetches the config over TCP and makes that item MouseoverDeviceItem.
 * That item's sleep_schedule JSON string is the state shared by the other methods:
 * SetTimeSlotValue splits it into the seven day lists, delete clicks and the add-slot return path
 * rewrite it, and UploadSettings sends the whole settings object after every change. Handlers are
 * attached to static events of MainWindow and several dialogs, so those classes call into this
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Data;
using DSCreatorDuo.Dialog;
using DSCreatorDuo.UDPAndTCP;

namespace DSCreatorDuo.AllPage
{
	/// <summary>
	/// ConfigSettings.xaml 的互動邏輯
	/// </summary>
	public partial class ConfigSettings : Page
	{
		/// <summary>
		/// Set by ListBoxItem_MouseEnter when the pointer enters a sleep-time row.
		/// Image_MouseLeftButtonDown reads it to know which slot and which day to delete, so it
		/// must be set before that click arrives.
		/// </summary>
		private SleepTimeItem MouseoverItem;  //mouse 在哪個休眠時間
		/// <summary>
		/// Despite the name, this is the device whose settings are shown and edited.
		/// ShowConfigSettingContent sets it after a successful fetch, and every toggle handler and
		/// UploadSettings read it. It is null while no device is shown, and the handlers that read
		/// it assume a device is shown.
		/// </summary>
		private DeviceItem MouseoverDeviceItem; //mouse 在哪個設備
        /// <summary>
        /// The device row under the pointer, set on mouse enter. The click handler and the password
        /// callbacks act on it, and it becomes MouseoverDeviceItem once its settings load.
        /// </summary>
        private DeviceItem TempItem;
        /// <summary>
        /// Raised by AddTimeSlot_Click so that the next Page_Loaded skips its full reset and keeps
        /// the shown device while the add-slot flow returns.
        /// </summary>
        private bool TimeSlot_Back = false;

		/// <summary>
		/// Per-day slot lists bound to the day ListBoxes. Their Week values are 1 for Monday
		/// through 7 for Sunday, as assigned in SetTimeSlotValue and matched in
		/// Image_MouseLeftButtonDown.
		/// </summary>
		List<SleepTimeItem> Monitems = new List<SleepTimeItem>(); //group mon
		List<SleepTimeItem> Tuesitems = new List<SleepTimeItem>(); //group tue
		List<SleepTimeItem> Wenitems = new List<SleepTimeItem>(); //group wen
		List<SleepTimeItem> Thritems = new List<SleepTimeItem>(); //group thr
		List<SleepTimeItem> Friitems = new List<SleepTimeItem>(); //group fri
		List<SleepTimeItem> Satitems = new List<SleepTimeItem>(); //group sat
		List<SleepTimeItem> Sunitems = new List<SleepTimeItem>(); //group sun
		/// <summary>
		/// A one-shot wait after each discovery broadcast. Page_Loaded and the refresh handler
		/// start it, and GetUDP_Tick stops it on its first tick, one second later, then reads
		/// whatever replies arrived in that time.
		/// </summary>
		DispatcherTimer GetUDP = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(1000) };

        /// <summary>
        /// Replaces the page's string resources with the file for the given language code. Any code
        /// not listed, including null, falls back to the default Strings.xaml, as "en" does.
        /// </summary>
        public void SetLanguage(string language)
        {
            var dict = new ResourceDictionary();
            switch (language)
            {
                case "en":
                    // Paths are relative and go one folder up into Language, one resource file per
                    // supported code.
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
            // Clearing first keeps exactly one language dictionary merged, so a lookup cannot
            // return a string left over from the previous language.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(dict);
        }

        /// <summary>
        /// Devices shown in DeviceList, one per distinct device name. GetUDP_Tick rebuilds it from
        /// MainWindow.DeviceInformations on each tick.
        /// </summary>
        List<DeviceItem> DeviceItems = new List<DeviceItem>();

        /// <summary>
        /// Raised with no arguments by AddTimeSlot_Click. Because it is static, every instance of
        /// this page shares the same subscribers.
        /// </summary>
        public static event ShowAddTimeSlot AddTimeSlot_delegate;
        public delegate void ShowAddTimeSlot();

		/// <summary>
		/// Wires the timer and subscribes this instance to static events of MainWindow and the
		/// dialogs. A connect failure and a save-failure cancel both route to the same refresh
		/// handler. The save-failure retry resends the current settings.
		/// </summary>
		public ConfigSettings()
		{
			this.InitializeComponent();
            GetUDP.Tick += new EventHandler(GetUDP_Tick);
            MainWindow.ConfigSettingReFlash_delegate += MainWindow_ConfigSettingReFlash_delegate;
            MainWindow.ReturnTimeSlotSchedule_delegate += MainWindow_ReturnTimeSlotSchedule_delegate;
            SettingPasswordDialog.tellConfigSettingOkDelegate += SettingPasswordOkBtnDelegate;
            EnterPasswordDialog.tellConfigSettingOkDelegate += EnterPasswordOkBtnDelegate;
            MainWindow.windowSizedDelegate += WindowSizedDelegate;
            SelectLanguageDialog.TellConfigSettingOk_delegate += TellConfigSettingOkDelegate;
            UnableConnectDialog.TellConfigSettingOk_delegate += MainWindow_ConfigSettingReFlash_delegate;
            UnableSaveDialog.TellConfigSettingCancel_delegate += MainWindow_ConfigSettingReFlash_delegate;
            UnableSaveDialog.TellConfigSettingSave_delegate += UploadSettingAgainDelegate;
        }

        /// <summary>
        /// Sends all of the shown device's settings, not just the field that changed, so each
        /// handler first updates MouseoverDeviceItem and then calls this. MouseoverDeviceItem must
        /// be non-null, and its sleep_schedule must hold valid JSON object text.
        /// </summary>
        private void UploadSettings()
        {
            JObject contentitems = new JObject();
            contentitems.Add("audio_output_enable", MouseoverDeviceItem.audio_output_enable);
            contentitems.Add("audio_output_mode", MouseoverDeviceItem.audio_output_mode);
            contentitems.Add("play_automatically_after_booting", MouseoverDeviceItem.play_automatically_after_booting);
            contentitems.Add("sleep_mode", MouseoverDeviceItem.sleep_mode);
            // The stored string is parsed here so the schedule is sent as a nested JSON object,
            // not as quoted text. Parsing throws before any send if the text is not a JSON object.
            contentitems.Add("sleep_schedule", JObject.Parse(MouseoverDeviceItem.sleep_schedule));
            TCPSendDeviceConfig tcpDeviceConfig = new TCPSendDeviceConfig();
            tcpDeviceConfig.StartTCPSendDeviceConfig(MouseoverDeviceItem.IPAddress, contentitems);
        }

        /// <summary>
        /// Receives slots added elsewhere and merges them into the shown schedule, so each added
        /// slot replaces any existing slot it overlaps. It then redraws the day lists and uploads
        /// the result.
        /// </summary>
        private void MainWindow_ReturnTimeSlotSchedule_delegate(JObject schedule)
        {
            // MargeJson reads the current sleep_schedule itself, so it has to run before this
            // assignment overwrites that string.
            MouseoverDeviceItem.sleep_schedule = MargeJson(schedule).ToString();

            Monitems.Clear();
            Tuesitems.Clear();
            Wenitems.Clear();
            Thritems.Clear();
            Friitems.Clear();
            Satitems.Clear();
            Sunitems.Clear();

            SetTimeSlotValue();
            UploadSettings();
        }

        /// <summary>
        /// Reports whether two slots share at least one minute, treating each as a half-open range
        /// [start, end). It lists every minute of the first slot and tests each minute of the
        /// second against that list. Example: 60–120 against 119–180 finds 119 and returns true;
        /// against 120–180 it returns false because 120 was never listed, so slots that only touch
        /// do not collide. A range whose end is not after its start has no minutes and never
        /// collides.
        /// </summary>
        private bool CompareTime(int st, int et, int cpst, int cpet)
        {
            bool ColisionTag = false;
            List<int> times = new List<int>();
            // Lists minutes st through et - 1; et itself is left out, which makes the range
            // half-open.
            for (int i = 0; i < (et - st); i++)
            {
                times.Add(i + st);
            }

            for (int i = 0; i < (cpet - cpst); i++)
            {
                if (times.Contains(i + cpst))
                {
                    ColisionTag = true;
                    // One shared minute is enough, so the rest of the second range is not checked.
                    break;
                }
            }
            return ColisionTag;
        }

        /// <summary>
        /// Builds a new week schedule from the incoming slots in schedule and the device's current
        /// slots in sleep_schedule, one day at a time for all seven keys. For a day with incoming
        /// slots, every incoming slot is kept and any current slot that overlaps one of them is
        /// dropped; the current slots that remain are appended after the incoming ones. For a day
        /// with no incoming slots, the current slots pass through unchanged. Both objects need all
        /// seven day arrays with integer-parsable times, or the call throws.
        /// </summary>
        private JObject MargeJson(JObject schedule)
        {
            // The existing schedule, read before the caller replaces sleep_schedule with this
            // method's result.
            JObject inputjson = JObject.Parse(MouseoverDeviceItem.sleep_schedule);
            JObject OutputJson = new JObject();

            // Turning each day's array into text and parsing it again gives new arrays, so the
            // removals below change neither the argument nor the stored string.
            string json_sun = schedule["sun"].ToString();
            JArray inputarray_sun = JArray.Parse(json_sun);

            string json_s_sun = inputjson["sun"].ToString();
            JArray inputarray_s_sun = JArray.Parse(json_s_sun);

            if (inputarray_sun.Count > 0)
            {
                JArray outputarray = new JArray();
                // Example: current Sunday slots are 0–60 and 120–180, and the incoming slot is
                // 30–90. The incoming slot is added, 0–60 shares minutes 30–59 with it and is
                // removed, and 120–180 survives, so Sunday becomes 30–90 followed by 120–180.
                foreach (JObject content in inputarray_sun)
                {
                    // Times are cast to string and then parsed, so a time stored either as a JSON
                    // number or as numeric text is accepted.
                    int start_time = int.Parse((string)content["start_time"]);
                    int end_time = int.Parse((string)content["end_time"]);

                    outputarray.Add(content);
                    // The loop runs over a ToList snapshot, so Remove can change the JArray
                    // without disturbing the loop.
                    foreach (JObject c_content in inputarray_s_sun.ToList())
                    {
                        int c_start_time = int.Parse((string)c_content["start_time"]);
                        int c_end_time = int.Parse((string)c_content["end_time"]);

                        if (CompareTime(start_time, end_time, c_start_time, c_end_time))
                        {
                            // Removal is checked against one incoming slot at a time. A current
                            // slot that overlaps several incoming slots is removed on the first
                            // overlap and is not checked again.
                            inputarray_s_sun.Remove(c_content);
                        }
                    }
                }
                // With default settings, Merge appends the remaining current slots after the
                // incoming ones, so the day's order is incoming slots first, then the survivors in
                // their old order.
                outputarray.Merge(inputarray_s_sun);
                OutputJson.Add("sun", outputarray);
            }
            else
            {
                // There are no incoming slots for this day, so the current slots are kept as they
                // are.
                OutputJson.Add("sun", inputarray_s_sun);
            }

            // Monday through Saturday repeat the Sunday steps, each with its own key.
            string json_mon = schedule["mon"].ToString();
            JArray inputarray_mon = JArray.Parse(json_mon);

            string json_s_mon = inputjson["mon"].ToString();
            JArray inputarray_s_mon = JArray.Parse(json_s_mon);

            if (inputarray_mon.Count > 0)
            {
                JArray outputarray = new JArray();
                foreach (JObject content in inputarray_mon)
                {
                    int start_time = int.Parse((string)content["start_time"]);
                    int end_time = int.Parse((string)content["end_time"]);

                    outputarray.Add(content);
                    foreach (JObject c_content in inputarray_s_mon.ToList())
                    {
                        int c_start_time = int.Parse((string)c_content["start_time"]);
                        int c_end_time = int.Parse((string)c_content["end_time"]);

                        if (CompareTime(start_time, end_time, c_start_time, c_end_time))
                        {
                            inputarray_s_mon.Remove(c_content);
                        }
                    }
                }
                outputarray.Merge(inputarray_s_mon);
                OutputJson.Add("mon", outputarray);
            }
            else
            {
                OutputJson.Add("mon", inputarray_s_mon);
            }

            string json_tue = schedule["tue"].ToString();
            JArray inputarray_tue = JArray.Parse(json_tue);

            string json_s_tue = inputjson["tue"].ToString();
            JArray inputarray_s_tue = JArray.Parse(json_s_tue);

            if (inputarray_tue.Count > 0)
            {
                JArray outputarray = new JArray();
                foreach (JObject content in inputarray_tue)
                {
                    int start_time = int.Parse((string)content["start_time"]);
                    int end_time = int.Parse((string)content["end_time"]);

                    outputarray.Add(content);
                    foreach (JObject c_content in inputarray_s_tue.ToList())
                    {
                        int c_start_time = int.Parse((string)c_content["start_time"]);
                        int c_end_time = int.Parse((string)c_content["end_time"]);

                        if (CompareTime(start_time, end_time, c_start_time, c_end_time))
                        {
                            inputarray_s_tue.Remove(c_content);
                        }
                    }
                }
                outputarray.Merge(inputarray_s_tue);
                OutputJson.Add("tue", outputarray);
            }
            else
            {
                OutputJson.Add("tue", inputarray_s_tue);
            }

            string json_wed = schedule["wed"].ToString();
            JArray inputarray_wed = JArray.Parse(json_wed);

            string json_s_wed = inputjson["wed"].ToString();
            JArray inputarray_s_wed = JArray.Parse(json_s_wed);
            if (inputarray_wed.Count > 0)
            {
                JArray outputarray = new JArray();
                foreach (JObject content in inputarray_wed)
                {
                    int start_time = int.Parse((string)content["start_time"]);
                    int end_time = int.Parse((string)content["end_time"]);

                    outputarray.Add(content);
                    foreach (JObject c_content in inputarray_s_wed.ToList())
                    {
                        int c_start_time = int.Parse((string)c_content["start_time"]);
                        int c_end_time = int.Parse((string)c_content["end_time"]);

                        if (CompareTime(start_time, end_time, c_start_time, c_end_time))
                        {
                            inputarray_s_wed.Remove(c_content);
                        }
                    }
                }
                outputarray.Merge(inputarray_s_wed);
                OutputJson.Add("wed", outputarray);
            }
            else
            {
                OutputJson.Add("wed", inputarray_s_wed);
            }

            string json_thu = schedule["thu"].ToString();
            JArray inputarray_thu = JArray.Parse(json_thu);

            string json_s_thu = inputjson["thu"].ToString();
            JArray inputarray_s_thu = JArray.Parse(json_s_thu);
            if (inputarray_thu.Count > 0)
            {
                JArray outputarray = new JArray();
                foreach (JObject content in inputarray_thu)
                {
                    int start_time = int.Parse((string)content["start_time"]);
                    int end_time = int.Parse((string)content["end_time"]);

                    outputarray.Add(content);
                    foreach (JObject c_content in inputarray_s_thu.ToList())
                    {
                        int c_start_time = int.Parse((string)c_content["start_time"]);
                        int c_end_time = int.Parse((string)c_content["end_time"]);

                        if (CompareTime(start_time, end_time, c_start_time, c_end_time))
                        {
                            inputarray_s_thu.Remove(c_content);
                        }
                    }
                }
                outputarray.Merge(inputarray_s_thu);
                OutputJson.Add("thu", outputarray);
            }
            else
            {
                OutputJson.Add("thu", inputarray_s_thu);
            }

            string json_fri = schedule["fri"].ToString();
            JArray inputarray_fir = JArray.Parse(json_fri);

            string json_s_fir = inputjson["fri"].ToString();
            JArray inputarray_s_fir = JArray.Parse(json_s_fir);
            if (inputarray_fir.Count > 0)
            {
                JArray outputarray = new JArray();
                foreach (JObject content in inputarray_fir)
                {
                    int start_time = int.Parse((string)content["start_time"]);
                    int end_time = int.Parse((string)content["end_time"]);

                    outputarray.Add(content);
                    foreach (JObject c_content in inputarray_s_fir.ToList())
                    {
                        int c_start_time = int.Parse((string)c_content["start_time"]);
                        int c_end_time = int.Parse((string)c_content["end_time"]);

                        if (CompareTime(start_time, end_time, c_start_time, c_end_time))
                        {
                            inputarray_s_fir.Remove(c_content);
                        }
                    }
                }
                outputarray.Merge(inputarray_s_fir);
                OutputJson.Add("fri", outputarray);
            }
            else
            {
                OutputJson.Add("fri", inputarray_s_fir);
            }

            string json_sat = schedule["sat"].ToString();
            JArray inputarray_sat = JArray.Parse(json_sat);

            string json_s_sat = inputjson["sat"].ToString();
            JArray inputarray_s_sat = JArray.Parse(json_s_sat);
            if (inputarray_sat.Count > 0)
            {
                JArray outputarray = new JArray();
                foreach (JObject content in inputarray_sat)
                {
                    int start_time = int.Parse((string)content["start_time"]);
                    int end_time = int.Parse((string)content["end_time"]);

                    outputarray.Add(content);
                    foreach (JObject c_content in inputarray_s_sat.ToList())
                    {
                        int c_start_time = int.Parse((string)c_content["start_time"]);
                        int c_end_time = int.Parse((string)c_content["end_time"]);

                        if (CompareTime(start_time, end_time, c_start_time, c_end_time))
                        {
                            inputarray_s_sat.Remove(c_content);
                        }
                    }
                }
                outputarray.Merge(inputarray_s_sat);
                OutputJson.Add("sat", outputarray);
            }
            else
            {
                OutputJson.Add("sat", inputarray_s_sat);
            }

            // The keys are added in the order sun, mon, tue, wed, thu, fri, sat.
            return OutputJson;
        }


        /// <summary>
        /// Full reset and rediscovery. It hides the settings panel, empties the day lists, the
        /// shared discovery buffer and the device list, then broadcasts again; GetUDP_Tick fills
        /// the list a second later. Setting MouseoverDeviceItem to null makes the next device click
        /// refetch, because ShowConfigSettingContent skips a device only when it matches the one
        /// already shown.
        /// </summary>
        private void MainWindow_ConfigSettingReFlash_delegate()
        {
            Console.WriteLine("MainWindow_ConfigSettingReFlash_delegate");
            DeviceSetting.Visibility = Visibility.Collapsed;
            Monitems.Clear();
            Tuesitems.Clear();
            Wenitems.Clear();
            Thritems.Clear();
            Friitems.Clear();
            Satitems.Clear();
            Sunitems.Clear();
            MainWindow.DeviceInformations.Clear();
            DeviceItems.Clear();
            // A plain List raises no change notifications, so the list is rebound and its default
            // view refreshed to make the ListBox drop its old rows.
            DeviceList.ItemsSource = DeviceItems;
            CollectionViewSource.GetDefaultView(DeviceItems).Refresh();

            // Broadcasts first and then starts the timer, so the replies that arrive during the
            // next second are collected.
            GetSleepTimeinfo();
            GetUDP.Start();
            MouseoverDeviceItem = null;
        }

        /// <summary>
        /// Retry path from the save-failure dialog: resends the shown device's current settings
        /// unchanged.
        /// </summary>
        private void UploadSettingAgainDelegate()
        {
            UploadSettings();
        }

        /// <summary>
        /// Applies the saved language on every load. A load that follows AddTimeSlot_Click only
        /// clears the flag and returns, keeping the shown device, its day lists and the panel for
        /// the schedule that comes back. Any other load hides every day, clears all state and
        /// starts a new discovery.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			Console.WriteLine("ConfigSettings");
            SetLanguage(MainWindow.languageCode);

            if (TimeSlot_Back == true)
            {
                TimeSlot_Back = false;
                return;
            }

            // Day headers and lists start hidden; SetSleepSource shows the days that have slots
            // once a device's schedule loads.
            monday.Visibility = Visibility.Hidden;
            mondaylist.Visibility = Visibility.Hidden;
            tuesday.Visibility = Visibility.Hidden;
            tuesdaylist.Visibility = Visibility.Hidden;
            wednsday.Visibility = Visibility.Hidden;
            wednsdaylist.Visibility = Visibility.Hidden;
            thursday.Visibility = Visibility.Hidden;
            thursdaylist.Visibility = Visibility.Hidden;
            friday.Visibility = Visibility.Hidden;
            fridaylist.Visibility = Visibility.Hidden;
            saturday.Visibility = Visibility.Hidden;
            saturdaylist.Visibility = Visibility.Hidden;
            sunday.Visibility = Visibility.Hidden;
            sundaylist.Visibility = Visibility.Hidden;

            Monitems.Clear();
            Tuesitems.Clear();
            Wenitems.Clear();
            Thritems.Clear();
            Friitems.Clear();
            Satitems.Clear();
            Sunitems.Clear();
            MainWindow.DeviceInformations.Clear();
            DeviceItems.Clear();
            DeviceSetting.Visibility = Visibility.Collapsed;

            // Raised before the broadcast and lowered again in GetUDP_Tick, so it spans the
            // one-second collection window.
            MainWindow.ConfigSettings_TAG = true;
            UDPSearchDevice searchDevice = new UDPSearchDevice();
            searchDevice.StartUDPBroadcast();

            GetUDP.Start();
            MouseoverDeviceItem = null;
		}

		/// <summary>
		/// Splits the page into two equal halves and sizes the right-hand settings area to match,
		/// using this page's Width and Height as set by WindowSizedDelegate. Example: an 1280 by
		/// 800 page gives 640-wide borders, a schedule height of 800 - 273 = 527 and an info-icon
		/// left margin of 640 - 360 = 280.
		/// </summary>
		private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
		{
            LeftBorder.Width = this.Width / 2;
            LeftBorder.Height = this.Height;
            RightBorder.Width = this.Width / 2;
            RightBorder.Height = this.Height;
            RightBorder.Margin = new Thickness(this.Width / 2, 0, 0, 0);
            RightBorderGrid.Width = this.Width / 2;
            RightBorderGrid.Height = this.Height;
            DeviceSetting.Height = this.Height;
            NS03Info.Margin = new Thickness(this.Width / 2 - 360, 16, 24, 0);
            sleepLine1.Width = this.Width / 2;
            sleep.Width = this.Width / 2;
            sleepLine2.Width = this.Width / 2;
            SleepTimeSchedule.Height = this.Height - 273;

            // 在UI線程上更新
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The queued work runs after this handler returns and reads Width at that moment.
                // Each slot row carries its own GridWidth, so every existing item gets the new
                // half width and its list is rebound and refreshed; empty days are skipped.
                if (Sunitems.Count != 0)
                {
                    for (int i = 0; i < Sunitems.Count(); i++)
                    {
                        Sunitems[i].GridWidth = this.Width / 2;
                        sundaylist.ItemsSource = Sunitems;
                        CollectionViewSource.GetDefaultView(Sunitems).Refresh();
                    }
                }
                if (Monitems.Count != 0)
                {
                    for (int i = 0; i < Monitems.Count(); i++)
                    {
                        Monitems[i].GridWidth = this.Width / 2;
                        mondaylist.ItemsSource = Monitems;
                        CollectionViewSource.GetDefaultView(Monitems).Refresh();
                    }
                }
                if (Tuesitems.Count != 0)
                {
                    for (int i = 0; i < Tuesitems.Count(); i++)
                    {
                        Tuesitems[i].GridWidth = this.Width / 2;
                        tuesdaylist.ItemsSource = Tuesitems;
                        CollectionViewSource.GetDefaultView(Tuesitems).Refresh();
                    }
                }
                if (Wenitems.Count != 0)
                {
                    for (int i = 0; i < Wenitems.Count(); i++)
                    {
                        Wenitems[i].GridWidth = this.Width / 2;
                        wednsdaylist.ItemsSource = Wenitems;
                        CollectionViewSource.GetDefaultView(Wenitems).Refresh();
                    }
                }
                if (Thritems.Count != 0)
                {
                    for (int i = 0; i < Thritems.Count(); i++)
                    {
                        Thritems[i].GridWidth = this.Width / 2;
                        thursdaylist.ItemsSource = Thritems;
                        CollectionViewSource.GetDefaultView(Thritems).Refresh();
                    }
                }
                if (Friitems.Count != 0)
                {
                    for (int i = 0; i < Friitems.Count(); i++)
                    {
                        Friitems[i].GridWidth = this.Width / 2;
                        fridaylist.ItemsSource = Friitems;
                        CollectionViewSource.GetDefaultView(Friitems).Refresh();
                    }
                }
                if (Satitems.Count != 0)
                {
                    for (int i = 0; i < Satitems.Count(); i++)
                    {
                        Satitems[i].GridWidth = this.Width / 2;
                        saturdaylist.ItemsSource = Satitems;
                        CollectionViewSource.GetDefaultView(Satitems).Refresh();
                    }
                }
            }));
        }

        /// <summary>
        /// Ends the one-second discovery window. It stops the timer so the tick fires once per
        /// start, then turns each reply in MainWindow.DeviceInformations into a DeviceItem. Replies
        /// are deduplicated by device name and the first one is kept, so two devices with the same
        /// name show as one row with the first reply's address. The shared buffer is cleared
        /// afterwards, ready for the next broadcast.
        /// </summary>
        private void GetUDP_Tick(object sender, EventArgs e)
        {
            MainWindow.ConfigSettings_TAG = false;
            GetUDP.Stop();
            Console.WriteLine("DeviceInformations = " + MainWindow.DeviceInformations.Count.ToString());

            List<string> devname = new List<string>();

            foreach (DeviceInformation info in MainWindow.DeviceInformations)
            {
                Console.WriteLine("device_name = {0} device_ip_address = {1}", info.device_name, info.device_ip_address);
                if (!devname.Contains(info.device_name)) // delete duplicate
                {
                    devname.Add(info.device_name);
                    DeviceItem deviceItem = new DeviceItem();
                    // The password and UUID come from the discovery reply and decide the unlock
                    // path in ListBoxItem_PreviewMouseLeftButtonUp.
                    deviceItem.IPAddress = info.device_ip_address;
                    deviceItem.DeviceName = info.device_name;
                    deviceItem.Password = info.device_password;
                    deviceItem.DeviceUUID = info.device_uuid;
                    DeviceItems.Add(deviceItem);
                }
            }

            DeviceList.ItemsSource = DeviceItems;
            CollectionViewSource.GetDefaultView(DeviceItems).Refresh();
            MainWindow.DeviceInformations.Clear();
        }

        /// <summary>
        /// Formats a count of minutes since midnight as HH:MM, zero-padding both parts. Example:
        /// "510" is 8 hours and 30 minutes, giving "08:30", and "1440" gives "24:00" because hours
        /// are not wrapped. Hours of 100 or more print with three digits, and a string that is not
        /// an integer throws from int.Parse.
        /// </summary>
        private string GetTime(string time)
        {
            int number = int.Parse(time);
            int minute = number % 60;
            int hour = number / 60;
            string str_minute = "";
            string str_hour = "";

            if (minute < 10)
            {
                str_minute = "0" + minute.ToString();
            }
            else
            {
                str_minute = minute.ToString();
            }

            if (hour < 10)
            {
                str_hour = "0" + hour.ToString();
            }
            else
            {
                str_hour = hour.ToString();
            }

            return (str_hour + ":" + str_minute);
        }

        /// <summary>
        /// Starts a discovery broadcast with the same flag setting as Page_Loaded. The caller then
        /// starts GetUDP to collect the replies.
        /// </summary>
        private void GetSleepTimeinfo()
        {
            MainWindow.ConfigSettings_TAG = true;
            UDPSearchDevice searchDevice = new UDPSearchDevice();
            searchDevice.StartUDPBroadcast();
        }

		/// <summary>
		/// Shows a day's header and list only when that day has slots, and rebinds and refreshes
		/// the days that are shown. Hidden keeps the space reserved, so the other days do not shift
		/// position.
		/// </summary>
		private void SetSleepSource()
		{

			if (Monitems.Count > 0)
			{
                monday.Visibility = Visibility.Visible;
                mondaylist.Visibility = Visibility.Visible;
                mondaylist.ItemsSource = Monitems;
                CollectionViewSource.GetDefaultView(Monitems).Refresh();
            }
            else
			{
                monday.Visibility = Visibility.Hidden;
                mondaylist.Visibility = Visibility.Hidden;
            }
            if (Tuesitems.Count > 0)
			{
                tuesday.Visibility = Visibility.Visible;
                tuesdaylist.Visibility = Visibility.Visible;
                tuesdaylist.ItemsSource = Tuesitems;
                CollectionViewSource.GetDefaultView(Tuesitems).Refresh();
            }
            else
			{
                tuesday.Visibility = Visibility.Hidden;
                tuesdaylist.Visibility = Visibility.Hidden;
            }
            if (Wenitems.Count > 0)
			{
                wednsday.Visibility = Visibility.Visible;
                wednsdaylist.Visibility = Visibility.Visible;
                wednsdaylist.ItemsSource = Wenitems;
                CollectionViewSource.GetDefaultView(Wenitems).Refresh();
            }
            else
			{
                wednsday.Visibility = Visibility.Hidden;
                wednsdaylist.Visibility = Visibility.Hidden;
            }
            if (Thritems.Count > 0)
			{
                thursday.Visibility = Visibility.Visible;
                thursdaylist.Visibility = Visibility.Visible;
                thursdaylist.ItemsSource = Thritems;
                CollectionViewSource.GetDefaultView(Thritems).Refresh();
            }
            else
			{
                thursday.Visibility = Visibility.Hidden;
                thursdaylist.Visibility = Visibility.Hidden;
            }
            if (Friitems.Count > 0)
			{
                friday.Visibility = Visibility.Visible;
                fridaylist.Visibility = Visibility.Visible;
                fridaylist.ItemsSource = Friitems;
                CollectionViewSource.GetDefaultView(Friitems).Refresh();
            }
            else
			{
                friday.Visibility = Visibility.Hidden;
                fridaylist.Visibility = Visibility.Hidden;
            }
            if (Satitems.Count > 0)
			{
                saturday.Visibility = Visibility.Visible;
                saturdaylist.Visibility = Visibility.Visible;
                saturdaylist.ItemsSource = Satitems;
                CollectionViewSource.GetDefaultView(Satitems).Refresh();
            }
            else
			{
                saturday.Visibility = Visibility.Hidden;
                saturdaylist.Visibility = Visibility.Hidden;
            }
            if (Sunitems.Count > 0)
			{
                sunday.Visibility = Visibility.Visible;
                sundaylist.Visibility = Visibility.Visible;
                sundaylist.ItemsSource = Sunitems;
                CollectionViewSource.GetDefaultView(Sunitems).Refresh();
            }
            else
			{
                sunday.Visibility = Visibility.Hidden;
                sundaylist.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Selects HDMI_1_4 as audio_output_mode 0 and uploads, but only while audio output is
        /// enabled. When audio is disabled the click does nothing, leaving both images in the _d
        /// form set by the enable toggle.
        /// </summary>
        private void HDMI_1_4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("HDMI_1_4_MouseLeftButtonDown");
            if (MouseoverDeviceItem.audio_output_enable == false)
            {
                return;
            }
            MouseoverDeviceItem.audio_output_mode = 0;
            HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_f@2x.png");
            HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_d@2x.png");
            UploadSettings();
        }

        /// <summary>
        /// Mirror of the HDMI_1_4 handler for mode 1: the _f image moves to HDMI_2_0.
        /// </summary>
        private void HDMI_2_0_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("HDMI_2_0_MouseLeftButtonDown");
            if (MouseoverDeviceItem.audio_output_enable == false)
            {
                return;
            }
            MouseoverDeviceItem.audio_output_mode = 1;
            HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_d@2x.png");
            HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_f@2x.png");
            UploadSettings();
        }

        /// <summary>
        /// Opens a modal note dialog; no setting changes.
        /// </summary>
        private void NS03Info_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("NS03Info_MouseLeftButtonDown");
            AudioOutputNoteDialog mDialog = new AudioOutputNoteDialog();
            mDialog.ShowDialog();
        }

        /// <summary>
        /// Toggles audio output and uploads. Turning it off shows both HDMI choices with _d images.
        /// Turning it back on restores the _f image for the stored audio_output_mode, so the chosen
        /// mode survives an off-and-on cycle.
        /// </summary>
        private void AudioOutputImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("AudioOutputImage_MouseLeftButtonDown");
            if (MouseoverDeviceItem.audio_output_enable == true)
            {
                MouseoverDeviceItem.audio_output_enable = false;
                AudioOutputImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box_gd_24@2x.png");

                HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_d@2x.png");
                HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_d@2x.png");
            }
            else
            {
                MouseoverDeviceItem.audio_output_enable = true;
                AudioOutputImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box-checked_bl_24@2x.png");

                // Any mode other than 0 is drawn as HDMI_2_0.
                if (MouseoverDeviceItem.audio_output_mode == 0)
                {
                    HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_f@2x.png");
                    HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_d@2x.png");
                }
                else
                {
                    HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_d@2x.png");
                    HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_f@2x.png");
                }
            }
            UploadSettings();
        }

        /// <summary>
        /// Toggles autoplay after booting, swaps the checkbox image and uploads the full settings.
        /// </summary>
        private void AutoPlayImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("AutoPlayImage_MouseLeftButtonDown");
            if (MouseoverDeviceItem.play_automatically_after_booting == true)
            {
                MouseoverDeviceItem.play_automatically_after_booting = false;
                AutoPlayImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box_gd_24@2x.png");
            }
            else
            {
                MouseoverDeviceItem.play_automatically_after_booting = true;
                AutoPlayImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box-checked_bl_24@2x.png");
            }
            UploadSettings();
        }

        /// <summary>
        /// Toggles sleep mode and uploads. Turning it off disables and greys the add-slot button
        /// and hides the schedule without clearing it, so sleep_schedule is still sent and
        /// reappears when sleep mode is turned back on.
        /// </summary>
        private void SleepModeImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("SleepModeImage_MouseLeftButtonDown");
            if (MouseoverDeviceItem.sleep_mode == true)
            {
                MouseoverDeviceItem.sleep_mode = false;
                SleepModeImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box_gd_24@2x.png");
                AddTimeSlot.IsEnabled = false;
                AddTimeSlot.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#b3b3b3");
                SleepTimeSchedule.Visibility = Visibility.Hidden;
            }
            else
            {
                MouseoverDeviceItem.sleep_mode = true;
                SleepModeImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box-checked_bl_24@2x.png");
                AddTimeSlot.IsEnabled = true;
                AddTimeSlot.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#1967FF");
                SleepTimeSchedule.Visibility = Visibility.Visible;
            }
            UploadSettings();
        }

        /// <summary>
        /// Builds a bitmap from a pack URI that names an image compiled into the application. It is
        /// static, so it needs no page instance.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage LoadImage(string filepath)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(filepath));
        }

        /// <summary>
        /// Decides how to open the device under the pointer. An empty password sends the user to
        /// SettingPasswordDialog. Otherwise a device whose UUID is stored in the local database
        /// opens directly, and a device not stored goes to EnterPasswordDialog. Both dialogs report
        /// success through the events subscribed in the constructor, whose handlers call
        /// ShowConfigSettingContent.
        /// </summary>
        private void ListBoxItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("ListBoxItem_PreviewMouseLeftButtonUp");
            // TempItem stays null until the pointer has entered a device row.
            if (TempItem != null)
            {
                if (TempItem.Password == "")
                {
                    SettingPasswordDialog settingPasswordDialog = new SettingPasswordDialog(2, -1, TempItem.DeviceName, TempItem.DeviceUUID, TempItem.IPAddress);
                    settingPasswordDialog.ShowDialog();
                }
                else
                {
                    // An empty string from SearchUUID is treated as not found.
                    string uuid = MainWindow.mSQLiteDataBase.SearchUUID(TempItem.DeviceUUID);
                    if (uuid == "")
                    {
                        EnterPasswordDialog enterPasswordDialog = new EnterPasswordDialog(-1, TempItem.DeviceName, TempItem.DeviceUUID, TempItem.Password);
                        enterPasswordDialog.ShowDialog();
                    }
                    else
                    {
                        ShowConfigSettingContent();
                    }
                }
            }
        }

        /// <summary>
        /// Loads and shows the settings of TempItem. It returns at once if that device, matched by
        /// name, is already shown, so repeated clicks do not refetch. Otherwise TempItem becomes
        /// MouseoverDeviceItem before the TCP request. An empty reply, a reply that is not JSON, or
        /// a result of "0" sets it back to null and collapses the panel. On success each setting is
        /// copied into the item and its image, and the schedule is loaded into the day lists.
        /// </summary>
        private void ShowConfigSettingContent()
        {
            if (MouseoverDeviceItem != null && MouseoverDeviceItem.DeviceName.Equals(TempItem.DeviceName))
            {
                return;
            }
            // Assigned before the fetch so the failure paths below can set it back to null.
            MouseoverDeviceItem = TempItem;

            Console.WriteLine(MouseoverDeviceItem.DeviceName);
            Console.WriteLine(MouseoverDeviceItem.IPAddress);
            TCPGetDeviceConfig tcpDeviceConfig = new TCPGetDeviceConfig();
            // Called synchronously from the click path, so the page waits for the reply text; the
            // empty string is the failure value checked next.
            string response = tcpDeviceConfig.StartTCPGetDeviceConfig(MouseoverDeviceItem.IPAddress);
            if (response == "")
            {
                MouseoverDeviceItem = null;
                DeviceSetting.Visibility = Visibility.Collapsed;
                return;
            }
            // A reply that is not JSON is taken as a failed fetch.
            JObject responseJson = null;
            try { responseJson = JObject.Parse(response); } catch { }
            Console.WriteLine("response = " + responseJson);
            // Example: a reply of {"result":0} stops here because its token's text is "0".
            if (responseJson == null || responseJson["result"].ToString().Equals("0"))
            {
                MouseoverDeviceItem = null;
                DeviceSetting.Visibility = Visibility.Collapsed;
                return;
            }
            // The settings text is parsed into its own object. The code below reads
            // audio_output_mode, play_automatically_after_booting, sleep_mode and sleep_schedule
            // from it.
            JObject settings = JObject.Parse(responseJson["settings"].ToString());
            Console.WriteLine("settings = " + settings.ToString());
            DeviceSetting.Visibility = Visibility.Visible;

            // Of these keys, only audio_output_enable is tested for presence. When it is absent,
            // audio is treated as off and audio_output_mode is still read, so the mode is known if
            // the user enables audio.
            if (settings.ContainsKey("audio_output_enable"))
            {
                // Newtonsoft renders a JSON true as "True", so this text comparison matches a
                // boolean true; a string value "true" would not match.
                if (settings["audio_output_enable"].ToString().Equals("True"))
                {
                    MouseoverDeviceItem.audio_output_enable = true;
                    AudioOutputImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box-checked_bl_24@2x.png");
                    // Any mode text other than "0" is stored as 1.
                    if (settings["audio_output_mode"].ToString().Equals("0"))
                    {
                        MouseoverDeviceItem.audio_output_mode = 0;
                        HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_f@2x.png");
                        HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_d@2x.png");
                    }
                    else
                    {
                        MouseoverDeviceItem.audio_output_mode = 1;
                        HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_d@2x.png");
                        HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_f@2x.png");
                    }
                }
                else
                {
                    MouseoverDeviceItem.audio_output_enable = false;
                    // When audio is off, the mode is parsed as is, so a value other than 0 or 1 is
                    // kept unchanged.
                    MouseoverDeviceItem.audio_output_mode = int.Parse(settings["audio_output_mode"].ToString());
                    AudioOutputImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box_gd_24@2x.png");

                    HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_d@2x.png");
                    HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_d@2x.png");
                }
            }
            else
            {
                MouseoverDeviceItem.audio_output_enable = false;
                MouseoverDeviceItem.audio_output_mode = int.Parse(settings["audio_output_mode"].ToString());
                AudioOutputImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box_gd_24@2x.png");

                HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_d@2x.png");
                HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_d@2x.png");
            }

            if (settings["play_automatically_after_booting"].ToString().Equals("True"))
            {
                MouseoverDeviceItem.play_automatically_after_booting = true;
                AutoPlayImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box-checked_bl_24@2x.png");
            }
            else
            {
                MouseoverDeviceItem.play_automatically_after_booting = false;
                AutoPlayImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box_gd_24@2x.png");
            }

            // The schedule is loaded into the day lists whether or not sleep mode is on; only the
            // button state and the schedule's visibility differ.
            if (settings["sleep_mode"].ToString().Equals("True"))
            {
                MouseoverDeviceItem.sleep_mode = true;
                SleepModeImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box-checked_bl_24@2x.png");
                MouseoverDeviceItem.sleep_schedule = settings["sleep_schedule"].ToString();
                SetTimeSlotValue();
                AddTimeSlot.IsEnabled = true;
                AddTimeSlot.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#1967FF");
                SleepTimeSchedule.Visibility = Visibility.Visible;
            }
            else
            {
                MouseoverDeviceItem.sleep_mode = false;
                SleepModeImage.Source = LoadImage("pack://application:,,,/Image/ic_check-box_gd_24@2x.png");
                MouseoverDeviceItem.sleep_schedule = settings["sleep_schedule"].ToString();
                SetTimeSlotValue();
                AddTimeSlot.IsEnabled = false;
                AddTimeSlot.Foreground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#b3b3b3");
                SleepTimeSchedule.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// Success callback of SettingPasswordDialog. It stores the device's UUID locally and sets
        /// Password to a fixed non-empty text, so later clicks on this item go to the stored-UUID
        /// check instead of password setup.
        /// </summary>
        private void SettingPasswordOkBtnDelegate()
        {
            MainWindow.mSQLiteDataBase.InsertUUID(TempItem.DeviceUUID);
            TempItem.Password = "Success";
            ShowConfigSettingContent();
        }

        /// <summary>
        /// Success callback of EnterPasswordDialog; the password check itself happens in the
        /// dialog.
        /// </summary>
        private void EnterPasswordOkBtnDelegate()
        {
            ShowConfigSettingContent();
        }

        /// <summary>
        /// Takes its size from MainWindow; Page_SizeChanged and SetTimeSlotValue read these values
        /// to lay out the halves and the row widths.
        /// </summary>
        private void WindowSizedDelegate(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Language dialog confirmation: reapplies the strings for the current
        /// MainWindow.languageCode.
        /// </summary>
        private void TellConfigSettingOkDelegate()
        {
            SetLanguage(MainWindow.languageCode);
        }

        /// <summary>
        /// Rebuilds all seven day lists from the shown device's sleep_schedule, then updates which
        /// days are visible. Each slot's start and end minutes become an HH:MM range label through
        /// GetTime, and Week records the day as 1 for Monday through 7 for Sunday. GridWidth takes
        /// half of the page width at this moment, and Page_SizeChanged updates it later. Example: a
        /// Tuesday slot with start_time 1320 and end_time 1440 becomes "22:00 - 24:00" with Week 2.
        /// </summary>
        private void SetTimeSlotValue()
        {
            JObject jsonObject = JObject.Parse(MouseoverDeviceItem.sleep_schedule);
            Monitems.Clear();
            Tuesitems.Clear();
            Wenitems.Clear();
            Thritems.Clear();
            Friitems.Clear();
            Satitems.Clear();
            Sunitems.Clear();

            string json_sun = jsonObject["sun"].ToString();
            JArray array_sun = JArray.Parse(json_sun);
            foreach (JObject content in array_sun)
            {
                // ToString on the token gives the number as text, which both GetTime and int.Parse
                // accept.
                string start_time = content["start_time"].ToString();
                string end_time = content["end_time"].ToString();
                string time = GetTime(start_time) + " - " + GetTime(end_time);
                Sunitems.Add(new SleepTimeItem() { SleepTime = time, Week = 7, Start_time = int.Parse(start_time), End_time = int.Parse(end_time), GridWidth = (this.Width / 2) });
            }

            string json_mon = jsonObject["mon"].ToString();
            JArray array_mon = JArray.Parse(json_mon);
            foreach (JObject content in array_mon)
            {
                string start_time = content["start_time"].ToString();
                string end_time = content["end_time"].ToString();
                string time = GetTime(start_time) + " - " + GetTime(end_time);
                Monitems.Add(new SleepTimeItem() { SleepTime = time, Week = 1, Start_time = int.Parse(start_time), End_time = int.Parse(end_time), GridWidth = (this.Width / 2) });
            }

            string json_tue = jsonObject["tue"].ToString();
            JArray array_tue = JArray.Parse(json_tue);
            foreach (JObject content in array_tue)
            {
                string start_time = content["start_time"].ToString();
                string end_time = content["end_time"].ToString();
                string time = GetTime(start_time) + " - " + GetTime(end_time);
                Tuesitems.Add(new SleepTimeItem() { SleepTime = time, Week = 2, Start_time = int.Parse(start_time), End_time = int.Parse(end_time), GridWidth = (this.Width / 2) });
            }

            string json_wed = jsonObject["wed"].ToString();
            JArray array_wed = JArray.Parse(json_wed);
            foreach (JObject content in array_wed)
            {
                string start_time = content["start_time"].ToString();
                string end_time = content["end_time"].ToString();
                string time = GetTime(start_time) + " - " + GetTime(end_time);
                Wenitems.Add(new SleepTimeItem() { SleepTime = time, Week = 3, Start_time = int.Parse(start_time), End_time = int.Parse(end_time), GridWidth = (this.Width / 2) });
            }

            string json_thu = jsonObject["thu"].ToString();
            JArray array_thu = JArray.Parse(json_thu);
            foreach (JObject content in array_thu)
            {
                string start_time = content["start_time"].ToString();
                string end_time = content["end_time"].ToString();
                string time = GetTime(start_time) + " - " + GetTime(end_time);
                Thritems.Add(new SleepTimeItem() { SleepTime = time, Week = 4, Start_time = int.Parse(start_time), End_time = int.Parse(end_time), GridWidth = (this.Width / 2) });
            }

            string json_fri = jsonObject["fri"].ToString();
            JArray array_fri = JArray.Parse(json_fri);
            foreach (JObject content in array_fri)
            {
                string start_time = content["start_time"].ToString();
                string end_time = content["end_time"].ToString();
                string time = GetTime(start_time) + " - " + GetTime(end_time);
                Friitems.Add(new SleepTimeItem() { SleepTime = time, Week = 5, Start_time = int.Parse(start_time), End_time = int.Parse(end_time), GridWidth = (this.Width / 2) });
            }

            string json_sat = jsonObject["sat"].ToString();
            JArray array_sat = JArray.Parse(json_sat);
            foreach (JObject content in array_sat)
            {
                string start_time = content["start_time"].ToString();
                string end_time = content["end_time"].ToString();
                string time = GetTime(start_time) + " - " + GetTime(end_time);
                Satitems.Add(new SleepTimeItem() { SleepTime = time, Week = 6, Start_time = int.Parse(start_time), End_time = int.Parse(end_time), GridWidth = (this.Width / 2) });
            }
            // Blocks the calling thread for 100 ms before the lists are shown.
            System.Threading.Thread.Sleep(100);
            SetSleepSource();
        }

        /// <summary>
        /// Deletes the hovered slot. It removes the first entry in that day's list whose label
        /// matches, redraws, rebuilds that day's JSON array from the list while copying the other
        /// six days from the stored schedule, and uploads. Because matching is by label, two slots
        /// with the same start and end cannot be told apart, and only the first is removed. The
        /// rewritten schedule keeps all seven keys, with the edited day added last.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Console.WriteLine("SleepTime = " + MouseoverItem.SleepTime);
            Console.WriteLine("Week = " + MouseoverItem.Week);
            JObject jsonObject = JObject.Parse(MouseoverDeviceItem.sleep_schedule);
            JObject outputJson = new JObject();

            // Week picks the day list. A value outside 1 to 7 matches no case and leaves the
            // schedule unchanged, though UploadSettings still runs.
            switch (MouseoverItem.Week) {
                case 1:
                    for (int i = 0; i < Monitems.Count; i++)
                    {
                        if (Monitems[i].SleepTime.Equals(MouseoverItem.SleepTime))
                        {
                            // RemoveAt followed by break stops at the first match, so the index
                            // loop never reads past the shortened list.
                            Monitems.RemoveAt(i);
                            break;
                        }
                    }
                    // The view is updated before the JSON is rebuilt; both come from the same list
                    // after the removal.
                    SetSleepSource();

                    // The other days are taken from the stored schedule as they are.
                    outputJson.Add("sun",jsonObject["sun"]);
                    outputJson.Add("tue",jsonObject["tue"]);
                    outputJson.Add("wed",jsonObject["wed"]);
                    outputJson.Add("thu",jsonObject["thu"]);
                    outputJson.Add("fri",jsonObject["fri"]);
                    outputJson.Add("sat",jsonObject["sat"]);
                    // The edited day is written from the list, with times as JSON integers
                    // whatever form they had before; MargeJson and SetTimeSlotValue read either
                    // form.
                    JArray array_mon = new JArray();
                    foreach (var item in Monitems)
                    {
                        JObject content = new JObject();
                        content.Add("start_time", item.Start_time);
                        content.Add("end_time", item.End_time);
                        array_mon.Add(content);
                    }
                    outputJson.Add("mon",array_mon);
                    MouseoverDeviceItem.sleep_schedule = outputJson.ToString();
                    break;
                // Cases 2 to 7 repeat case 1 for Tuesday through Sunday, each rebuilding only its
                // own day's array.
                case 2:
                    for (int i = 0; i < Tuesitems.Count; i++)
                    {
                        if (Tuesitems[i].SleepTime.Equals(MouseoverItem.SleepTime))
                        {
                            Tuesitems.RemoveAt(i);
                            break;
                        }
                    }
                    SetSleepSource();

                    outputJson.Add("mon",jsonObject["mon"]);
                    outputJson.Add("sun",jsonObject["sun"]);
                    outputJson.Add("wed",jsonObject["wed"]);
                    outputJson.Add("thu",jsonObject["thu"]);
                    outputJson.Add("fri",jsonObject["fri"]);
                    outputJson.Add("sat",jsonObject["sat"]);
                    JArray array_tue = new JArray();
                    foreach (var item in Tuesitems)
                    {
                        JObject content = new JObject();
                        content.Add("start_time", item.Start_time);
                        content.Add("end_time", item.End_time);
                        array_tue.Add(content);
                    }
                    outputJson.Add("tue",array_tue);
                    MouseoverDeviceItem.sleep_schedule = outputJson.ToString();
                    break;
                case 3:
                    for (int i = 0; i < Wenitems.Count; i++)
                    {
                        if (Wenitems[i].SleepTime.Equals(MouseoverItem.SleepTime))
                        {
                            Wenitems.RemoveAt(i);
                            break;
                        }
                    }
                    SetSleepSource();

                    outputJson.Add("mon",jsonObject["mon"]);
                    outputJson.Add("tue",jsonObject["tue"]);
                    outputJson.Add("sun",jsonObject["sun"]);
                    outputJson.Add("thu",jsonObject["thu"]);
                    outputJson.Add("fri",jsonObject["fri"]);
                    outputJson.Add("sat",jsonObject["sat"]);
                    JArray array_wed = new JArray();
                    foreach (var item in Wenitems)
                    {
                        JObject content = new JObject();
                        content.Add("start_time", item.Start_time);
                        content.Add("end_time", item.End_time);
                        array_wed.Add(content);
                    }
                    outputJson.Add("wed",array_wed);
                    MouseoverDeviceItem.sleep_schedule = outputJson.ToString();
                    break;
                case 4:
                    for (int i = 0; i < Thritems.Count; i++)
                    {
                        if (Thritems[i].SleepTime.Equals(MouseoverItem.SleepTime))
                        {
                            Thritems.RemoveAt(i);
                            break;
                        }
                    }
                    SetSleepSource();

                    outputJson.Add("mon",jsonObject["mon"]);
                    outputJson.Add("tue",jsonObject["tue"]);
                    outputJson.Add("wed",jsonObject["wed"]);
                    outputJson.Add("sun",jsonObject["sun"]);
                    outputJson.Add("fri",jsonObject["fri"]);
                    outputJson.Add("sat",jsonObject["sat"]);
                    JArray array_thu = new JArray();
                    foreach (var item in Thritems)
                    {
                        JObject content = new JObject();
                        content.Add("start_time", item.Start_time);
                        content.Add("end_time", item.End_time);
                        array_thu.Add(content);
                    }
                    outputJson.Add("thu",array_thu);
                    MouseoverDeviceItem.sleep_schedule = outputJson.ToString();
                    break;
                case 5:
                    for (int i = 0; i < Friitems.Count; i++)
                    {
                        if (Friitems[i].SleepTime.Equals(MouseoverItem.SleepTime))
                        {
                            Friitems.RemoveAt(i);
                            break;
                        }
                    }
                    SetSleepSource();

                    outputJson.Add("mon",jsonObject["mon"]);
                    outputJson.Add("tue",jsonObject["tue"]);
                    outputJson.Add("wed",jsonObject["wed"]);
                    outputJson.Add("thu",jsonObject["thu"]);
                    outputJson.Add("sun",jsonObject["sun"]);
                    outputJson.Add("sat",jsonObject["sat"]);
                    JArray array_fri = new JArray();
                    foreach (var item in Friitems)
                    {
                        JObject content = new JObject();
                        content.Add("start_time", item.Start_time);
                        content.Add("end_time", item.End_time);
                        array_fri.Add(content);
                    }
                    outputJson.Add("fri",array_fri);
                    MouseoverDeviceItem.sleep_schedule = outputJson.ToString();
                    break;
                case 6:
                    for (int i = 0; i < Satitems.Count; i++)
                    {
                        if (Satitems[i].SleepTime.Equals(MouseoverItem.SleepTime))
                        {
                            Satitems.RemoveAt(i);
                            break;
                        }
                    }
                    SetSleepSource();

                    outputJson.Add("mon",jsonObject["mon"]);
                    outputJson.Add("tue",jsonObject["tue"]);
                    outputJson.Add("wed",jsonObject["wed"]);
                    outputJson.Add("thu",jsonObject["thu"]);
                    outputJson.Add("fri",jsonObject["fri"]);
                    outputJson.Add("sun",jsonObject["sun"]);
                    JArray array_sat = new JArray();
                    foreach (var item in Satitems)
                    {
                        JObject content = new JObject();
                        content.Add("start_time", item.Start_time);
                        content.Add("end_time", item.End_time);
                        array_sat.Add(content);
                    }
                    outputJson.Add("sat",array_sat);
                    MouseoverDeviceItem.sleep_schedule = outputJson.ToString();
                    break;
                case 7:
                    for (int i = 0; i < Sunitems.Count; i++)
                    {
                        if (Sunitems[i].SleepTime.Equals(MouseoverItem.SleepTime))
                        {
                            Sunitems.RemoveAt(i);
                            break;
                        }
                    }
                    SetSleepSource();

                    outputJson.Add("mon",jsonObject["mon"]);
                    outputJson.Add("tue",jsonObject["tue"]);
                    outputJson.Add("wed",jsonObject["wed"]);
                    outputJson.Add("thu",jsonObject["thu"]);
                    outputJson.Add("fri",jsonObject["fri"]);
                    outputJson.Add("sat",jsonObject["sat"]);
                    JArray array_sun = new JArray();
                    foreach (var item in Sunitems)
                    {
                        JObject content = new JObject();
                        content.Add("start_time", item.Start_time);
                        content.Add("end_time", item.End_time);
                        array_sun.Add(content);
                    }
                    outputJson.Add("sun",array_sun);
                    MouseoverDeviceItem.sleep_schedule = outputJson.ToString();
                    break;
            }

            // Sent once after the switch, whichever day was edited.
            UploadSettings();
        }

        /// <summary>
        /// Records the hovered sleep-time row for the delete image. The as-cast gives null if the
        /// row holds something other than a SleepTimeItem.
        /// </summary>
        private void ListBoxItem_MouseEnter(object sender, MouseEventArgs e)
        {
            Console.WriteLine("ListBoxItem_MouseEnter_SleepTimeItem");
            MouseoverItem = ((ListBoxItem)sender).Content as SleepTimeItem;
            Console.WriteLine(MouseoverItem.SleepTime);
            Console.WriteLine(MouseoverItem.Week);
        }

        /// <summary>
        /// Records the hovered device row in TempItem, so a later mouse-up acts on whichever row
        /// was entered last.
        /// </summary>
        private void ListBoxItem_MouseEnter_1(object sender, MouseEventArgs e)
        {
            Console.WriteLine("ListBoxItem_MouseEnter_DeviceItem");
            TempItem = ((ListBoxItem)sender).Content as DeviceItem;
            Console.WriteLine(TempItem.DeviceName);
            Console.WriteLine(TempItem.IPAddress);
        }

        /// <summary>
        /// Sets TimeSlot_Back first so that the Page_Loaded following the add-slot flow keeps the
        /// current state, then raises the static event.
        /// </summary>
        private void AddTimeSlot_Click(object sender, RoutedEventArgs e)
        {
            TimeSlot_Back = true;
            AddTimeSlot_delegate();
        }
    }

    /// <summary>
    /// One sleep period in a day's list; SleepTime and GridWidth are bound by name in the page.
    /// </summary>
    public class SleepTimeItem
    {
        /// <summary>
        /// Display label such as "08:30 - 09:00"; it is also the key Image_MouseLeftButtonDown
        /// matches on when deleting.
        /// </summary>
        public string SleepTime { get; set; }
        /// <summary>
        /// Day number, 1 for Monday through 7 for Sunday.
        /// </summary>
        public int Week { get; set; }
        /// <summary>
        /// Minutes since midnight, as read from the schedule JSON and written back to it on delete.
        /// </summary>
        public int Start_time { get; set; }
        public int End_time { get; set; }
        /// <summary>
        /// Row width, set to half the page width and updated on resize.
        /// </summary>
        public double GridWidth { get; set; }
    }

    /// <summary>
    /// A found device and its settings; the settings keep the names of the device's reply keys.
    /// </summary>
    public class DeviceItem
    {
        public string IPAddress { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Password text from discovery; an empty value sends the user to password setup. After
        /// SettingPasswordOkBtnDelegate it holds a fixed non-empty text instead.
        /// </summary>
        public string Password { get; set; }
        public string DeviceUUID { get; set; }
        public bool audio_output_enable { get; set; }
        /// <summary>
        /// 0 selects HDMI_1_4 in the page; any other value is drawn as HDMI_2_0.
        /// </summary>
        public int audio_output_mode { get; set; }
        public bool play_automatically_after_booting { get; set; }
        public bool sleep_mode { get; set; }
        /// <summary>
        /// JSON object text with keys sun through sat, each an array of start_time and end_time
        /// minute pairs. It is parsed whenever it is read and rewritten whole on every edit.
        /// </summary>
        public string sleep_schedule { get; set; }
    }
}
