/*
 * Finds devices with a UDP broadcast, asks each one for its full weekly schedule over TCP and
 * shows the entries grouped into seven weekday lists. Loading the page, or a refresh notification
 * from MainWindow, does the same setup: it clears the seven lists and the shared
 * MainWindow.DeviceInfos, sets MainWindow.AllSchedule_TAG, broadcasts and starts a one-second
 * timer. The timer's single tick reads whatever DeviceInfos holds by then and queries each
 * distinct device name. It turns each JSON reply into AllScheduleItem rows and then calls
 * SetItemSource, which binds each non-empty day and hides the empty ones. The remaining members
 * set the page language and keep the page and its grid sized to the main window.
 */
using DSCreatorDuo.UDPAndTCP;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// AllSchedule.xaml 的互動邏輯
    /// </summary>
    public partial class AllSchedule : Page
    {
        //週一時間
        List<AllScheduleItem> Monitems = new List<AllScheduleItem>();
        //週二時間
        List<AllScheduleItem> Tuesitems = new List<AllScheduleItem>();
        //週三時間
        List<AllScheduleItem> Wenitems = new List<AllScheduleItem>();
        //週四時間
        List<AllScheduleItem> Thritems = new List<AllScheduleItem>();
        //週五時間
        List<AllScheduleItem> Friitems = new List<AllScheduleItem>();
        //週六時間
        List<AllScheduleItem> Satitems = new List<AllScheduleItem>();
        //週日時間
        List<AllScheduleItem> Sunitems = new List<AllScheduleItem>();

        /// <summary>
        /// Sets how long the page waits between sending the broadcast and reading
        /// MainWindow.DeviceInfos in GetUDP_Tick. With a shorter interval, fewer devices may be
        /// listed when that read happens.
        /// </summary>
        System.Windows.Threading.DispatcherTimer GetUDP = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1000) };
        public AllSchedule()
        {
            InitializeComponent();

            // DispatcherTimer raises Tick on the UI thread, so the tick handler can touch the day
            // controls directly.
            GetUDP.Tick += new EventHandler(GetUDP_Tick);

            // Both handlers are attached to static members of MainWindow, so each page instance
            // that is created adds its own pair. A refresh notification reruns discovery and
            // collection without reloading the page.
            MainWindow.AllScheduleReFlash_delegate += MainWindow_AllScheduleReFlash_delegate;
            MainWindow.windowSizedDelegate += WindowSizedDelegate;
           
        }


        /// <summary>
        /// Runs the same collection cycle as AllSchedule_Loaded, with two differences: it sends a
        /// single broadcast and does not collapse the day panels first. The days that end up empty
        /// are collapsed later by SetItemSource.
        /// </summary>
        private void MainWindow_AllScheduleReFlash_delegate()
        {
            Console.WriteLine($"MainWindow_AllScheduleReFlash_delegate");
            Monitems.Clear();
            Tuesitems.Clear();
            Wenitems.Clear();
            Thritems.Clear();
            Friitems.Clear();
            Satitems.Clear();
            Sunitems.Clear();
            // DeviceInfos is cleared before the broadcast so that the tick only queries devices
            // listed after this point; otherwise entries from the earlier cycle would be asked
            // again.
            MainWindow.DeviceInfos.Clear();

            GetDayTimeinfo();
            Console.WriteLine(DateTime.Now.ToString());
            // The collection happens in GetUDP_Tick one interval later, not here.
            GetUDP.Start();
        }

        /// <summary>
        /// Collects the schedules once per timer Start. Devices are asked one after another on the
        /// UI thread, and each TCP call returns its reply string before the next device is asked.
        /// The page therefore does not repaint until every device has answered or failed.
        /// </summary>
        private void GetUDP_Tick(object sender, EventArgs e)
        {
            // The shared tag is set true just before each broadcast and is cleared here as soon as
            // collection begins.
            MainWindow.AllSchedule_TAG = false;
            Console.WriteLine(DateTime.Now.ToString());
            // The timer is stopped at once so this handler runs only once per Start; the next
            // collection needs another Start, from loading or from a refresh.
            GetUDP.Stop();
            Console.WriteLine("DeviceInfos = " + MainWindow.DeviceInfos.Count);

            // Holds the names already queried. A second DeviceInfos entry with the same
            // device_name is skipped even if its IP address differs, so a device listed twice by
            // the repeated broadcasts is asked only once.
            List<string> filter = new List<string> ();

            foreach (var client in MainWindow.DeviceInfos)
            {
                Console.WriteLine($"device_name = {client.device_name} device_ip_address = {client.device_ip_address}");
                if (!filter.Contains(client.device_name))
                {
                    // The name is recorded before the request is sent. If this device's reply
                    // fails, a later entry with the same name is still skipped and not retried in
                    // this tick.
                    filter.Add(client.device_name);

                    TCPGetAllSchedule tCPGetAllSchedule = new TCPGetAllSchedule();
                    String response = tCPGetAllSchedule.StartTCPGetAllSchedule(client.device_ip_address);
                    // No reply, or a reply that is not JSON, skips this device.
                    JObject result;
                    try { result = JObject.Parse(response); } catch { continue; }
                    Console.WriteLine(result);

                    // A result of "0" skips this device only; the schedules of the others are
                    // still shown.
                    if (result["result"].ToString().Equals("0"))
                    {
                        continue;
                    }

                    // Any exception from here on is swallowed, for example a missing key, a day
                    // value that is not an array or a time that is not numeric. It drops the rest
                    // of this device's entries, but rows already added for it stay. Because sun is
                    // read first, a bad time in the mon list still keeps that device's Sunday
                    // rows.
                    try
                    {
                        // The all_schedule value is parsed again from its text. JToken.ToString
                        // yields object text both for an inline object and for a string holding
                        // one, so either form parses here.
                        JObject all_schedule = JObject.Parse(result["all_schedule"].ToString());
                        // A non-empty 724_project overrides the weekly schedule. The device gets
                        // one all-day row on each of the seven days, and its schedule key is never
                        // read.
                        if (!(all_schedule["724_project"].ToString().Equals("")))
                        {
                            Monitems.Add(new AllScheduleItem
                            {
                                DayTime = "00:00 - 23:59",
                                ProjectName = all_schedule["724_project"].ToString(),
                                Device = client.device_name
                            });
                            Tuesitems.Add(new AllScheduleItem
                            {
                                DayTime = "00:00 - 23:59",
                                ProjectName = all_schedule["724_project"].ToString(),
                                Device = client.device_name
                            });
                            Wenitems.Add(new AllScheduleItem
                            {
                                DayTime = "00:00 - 23:59",
                                ProjectName = all_schedule["724_project"].ToString(),
                                Device = client.device_name
                            });
                            Thritems.Add(new AllScheduleItem
                            {
                                DayTime = "00:00 - 23:59",
                                ProjectName = all_schedule["724_project"].ToString(),
                                Device = client.device_name
                            });
                            Friitems.Add(new AllScheduleItem
                            {
                                DayTime = "00:00 - 23:59",
                                ProjectName = all_schedule["724_project"].ToString(),
                                Device = client.device_name
                            });
                            Satitems.Add(new AllScheduleItem
                            {
                                DayTime = "00:00 - 23:59",
                                ProjectName = all_schedule["724_project"].ToString(),
                                Device = client.device_name
                            });
                            Sunitems.Add(new AllScheduleItem
                            {
                                DayTime = "00:00 - 23:59",
                                ProjectName = all_schedule["724_project"].ToString(),
                                Device = client.device_name
                            });
                        }
                        else
                        {
                            // In the other case, each day key from sun to sat must hold an array
                            // of objects with project_name, start_time and end_time. The two times
                            // are minute counts that GetTime formats.
                            JObject schedule = JObject.Parse(all_schedule["schedule"].ToString());

                            foreach (JObject Data in JArray.Parse(schedule["sun"].ToString()))
                            {
                                string projName = Data["project_name"].ToString();
                                string stime = Data["start_time"].ToString();
                                string etime = Data["end_time"].ToString();
                                // For example, start_time 540 and end_time 1050 give "09:00 -
                                // 17:30".
                                string time = GetTime(stime) + " - " + GetTime(etime);
                                Sunitems.Add(new AllScheduleItem
                                {
                                    DayTime = time,
                                    ProjectName = projName,
                                    Device = client.device_name
                                });
                            }

                            foreach (JObject Data in JArray.Parse(schedule["mon"].ToString()))
                            {
                                string projName = Data["project_name"].ToString();
                                string stime = Data["start_time"].ToString();
                                string etime = Data["end_time"].ToString();
                                string time = GetTime(stime) + " - " + GetTime(etime);
                                Monitems.Add(new AllScheduleItem
                                {
                                    DayTime = time,
                                    ProjectName = projName,
                                    Device = client.device_name
                                });
                            }

                            foreach (JObject Data in JArray.Parse(schedule["tue"].ToString()))
                            {
                                string projName = Data["project_name"].ToString();
                                string stime = Data["start_time"].ToString();
                                string etime = Data["end_time"].ToString();
                                string time = GetTime(stime) + " - " + GetTime(etime);
                                Tuesitems.Add(new AllScheduleItem
                                {
                                    DayTime = time,
                                    ProjectName = projName,
                                    Device = client.device_name
                                });
                            }

                            foreach (JObject Data in JArray.Parse(schedule["wed"].ToString()))
                            {
                                string projName = Data["project_name"].ToString();
                                string stime = Data["start_time"].ToString();
                                string etime = Data["end_time"].ToString();
                                string time = GetTime(stime) + " - " + GetTime(etime);
                                Wenitems.Add(new AllScheduleItem
                                {
                                    DayTime = time,
                                    ProjectName = projName,
                                    Device = client.device_name
                                });
                            }

                            foreach (JObject Data in JArray.Parse(schedule["thu"].ToString()))
                            {
                                string projName = Data["project_name"].ToString();
                                string stime = Data["start_time"].ToString();
                                string etime = Data["end_time"].ToString();
                                string time = GetTime(stime) + " - " + GetTime(etime);
                                Thritems.Add(new AllScheduleItem
                                {
                                    DayTime = time,
                                    ProjectName = projName,
                                    Device = client.device_name
                                });
                            }

                            foreach (JObject Data in JArray.Parse(schedule["fri"].ToString()))
                            {
                                string projName = Data["project_name"].ToString();
                                string stime = Data["start_time"].ToString();
                                string etime = Data["end_time"].ToString();
                                string time = GetTime(stime) + " - " + GetTime(etime);
                                Friitems.Add(new AllScheduleItem
                                {
                                    DayTime = time,
                                    ProjectName = projName,
                                    Device = client.device_name
                                });
                            }

                            foreach (JObject Data in JArray.Parse(schedule["sat"].ToString()))
                            {
                                string projName = Data["project_name"].ToString();
                                string stime = Data["start_time"].ToString();
                                string etime = Data["end_time"].ToString();
                                string time = GetTime(stime) + " - " + GetTime(etime);
                                Satitems.Add(new AllScheduleItem
                                {
                                    DayTime = time,
                                    ProjectName = projName,
                                    Device = client.device_name
                                });
                            }
                        }
                    }
                    catch { }
                }
            }
            // Blocks the UI thread for 100 ms after the last device before the lists are bound.
            Thread.Sleep(100);
            // The lists are bound once, after every device has been handled, so all devices' rows
            // appear together.
            SetItemSource();
        }

        /// <summary>
        /// Each load starts from an empty, hidden view. All fourteen day header and list controls
        /// are collapsed and the seven lists are cleared, so nothing from the last visit shows
        /// until the new tick rebinds.
        /// </summary>
        private void AllSchedule_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("AllSchedule_Loaded");
            // Uses the language code that MainWindow holds when the page loads.
            SetLanguage(MainWindow.languageCode);
            
            monday.Visibility = System.Windows.Visibility.Collapsed;
            mondaylist.Visibility = System.Windows.Visibility.Collapsed;
            tuesday.Visibility = System.Windows.Visibility.Collapsed;
            tuesdaylist.Visibility = System.Windows.Visibility.Collapsed;
            wednsday.Visibility = System.Windows.Visibility.Collapsed;
            wednsdaylist.Visibility = System.Windows.Visibility.Collapsed;
            thursday.Visibility = System.Windows.Visibility.Collapsed;
            thursdaylist.Visibility = System.Windows.Visibility.Collapsed;
            friday.Visibility = System.Windows.Visibility.Collapsed;
            fridaylist.Visibility = System.Windows.Visibility.Collapsed;
            saturday.Visibility = System.Windows.Visibility.Collapsed;
            saturdaylist.Visibility = System.Windows.Visibility.Collapsed;
            sunday.Visibility = System.Windows.Visibility.Collapsed;
            sundaylist.Visibility = System.Windows.Visibility.Collapsed;
            Monitems.Clear();
            Tuesitems.Clear();
            Wenitems.Clear();
            Thritems.Clear();
            Friitems.Clear();
            Satitems.Clear();
            Sunitems.Clear();
            MainWindow.DeviceInfos.Clear();

            MainWindow.AllSchedule_TAG = true;
            UDPSearchDevice uDPSearchDevice = new UDPSearchDevice();
            // The broadcast is sent twice here and once on a refresh. If a device then appears in
            // DeviceInfos more than once, the name filter in GetUDP_Tick asks it only once.
            uDPSearchDevice.StartUDPBroadcast();
            uDPSearchDevice.StartUDPBroadcast();

            GetUDP.Start();
        }

        /// <summary>
        /// Reads the explicit Width and Height rather than the actual size. Until
        /// WindowSizedDelegate sets them they are NaN, and NaN gives AllScheduleGrid an automatic
        /// size.
        /// </summary>
        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Console.WriteLine("Page_SizeChanged W="+ this.Width);
            Console.WriteLine("Page_SizeChanged H="+this.Height);
            AllScheduleGrid.Width = this.Width;
            AllScheduleGrid.Height = this.Height;
        }

        /// <summary>
        /// Starts one discovery broadcast for a refresh. As in AllSchedule_Loaded, the shared tag
        /// is set before the broadcast is sent.
        /// </summary>
        private void GetDayTimeinfo()
        {
            MainWindow.AllSchedule_TAG = true;
            UDPSearchDevice uDPSearchDevice = new UDPSearchDevice();
            uDPSearchDevice.StartUDPBroadcast();
        }

        /// <summary>
        /// Turns a count of minutes since midnight into "HH:MM", padding both parts to two digits.
        /// For example, "545" is 9 hours 5 minutes and gives "09:05", while "1439" gives "23:59".
        /// Hours are not wrapped, so "1440" gives "24:00" and "6000" gives "100:00". A string that
        /// is not numeric makes int.Parse throw, and the caller's catch then drops that device's
        /// remaining rows.
        /// </summary>
        private string GetTime(string time)
        {
            int num = int.Parse(time);
            int minute = num % 60;
            int hour = num / 60;
            string str_minute = "";
            string str_hour = "";

            if(minute <10)
            {
                str_minute = "0"+minute.ToString();
            }
            else
            {
                str_minute = minute.ToString();
            }
           
            if(hour<10)
            {
                str_hour = "0" + hour.ToString();
            }
            else
            {
                str_hour = hour.ToString();
            }
            
            return str_hour + ":" + str_minute;
        }

        /// <summary>
        /// Shows a day's header and list only when that day has rows, and binds the list to that
        /// day's List. The Lists send no change notice, and a later cycle assigns the same
        /// instance, which leaves ItemsSource unchanged. Calling Refresh on the default view, the
        /// view the list control uses, makes it read the new contents.
        /// </summary>
        private void SetItemSource()
        {
            if(Monitems.Count > 0)
            {
                monday.Visibility = System.Windows.Visibility.Visible;
                mondaylist.Visibility = System.Windows.Visibility.Visible;
                mondaylist.ItemsSource = Monitems;
                System.Windows.Data.CollectionViewSource.GetDefaultView(Monitems).Refresh();
            }
            else
            {
                // An empty day keeps its earlier ItemsSource, but that is the same List instance,
                // now cleared, so it holds no old rows.
                monday.Visibility = System.Windows.Visibility.Collapsed;
                mondaylist.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (Tuesitems.Count > 0)
            {
                tuesday.Visibility = System.Windows.Visibility.Visible;
                tuesdaylist.Visibility = System.Windows.Visibility.Visible;
                tuesdaylist.ItemsSource = Tuesitems;
                System.Windows.Data.CollectionViewSource.GetDefaultView(Tuesitems).Refresh();
            }
            else
            {
                tuesday.Visibility = System.Windows.Visibility.Collapsed;
                tuesdaylist.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (Wenitems.Count > 0)
            {
                wednsday.Visibility = System.Windows.Visibility.Visible;
                wednsdaylist.Visibility = System.Windows.Visibility.Visible;
                wednsdaylist.ItemsSource = Wenitems;
                System.Windows.Data.CollectionViewSource.GetDefaultView(Wenitems).Refresh();
            }
            else
            {
                wednsday.Visibility = System.Windows.Visibility.Collapsed;
                wednsdaylist.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (Thritems.Count > 0)
            {
                thursday.Visibility = System.Windows.Visibility.Visible;
                thursdaylist.Visibility = System.Windows.Visibility.Visible;
                thursdaylist.ItemsSource = Thritems;
                System.Windows.Data.CollectionViewSource.GetDefaultView(Thritems).Refresh();
            }
            else
            {
                thursday.Visibility = System.Windows.Visibility.Collapsed;
                thursdaylist.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (Friitems.Count > 0)
            {
                friday.Visibility = System.Windows.Visibility.Visible;
                fridaylist.Visibility = System.Windows.Visibility.Visible;
                fridaylist.ItemsSource = Friitems;
                System.Windows.Data.CollectionViewSource.GetDefaultView(Friitems).Refresh();
            }
            else
            {
                friday.Visibility = System.Windows.Visibility.Collapsed;
                fridaylist.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (Satitems.Count > 0)
            {
                saturday.Visibility = System.Windows.Visibility.Visible;
                saturdaylist.Visibility = System.Windows.Visibility.Visible;
                saturdaylist.ItemsSource = Satitems;
                System.Windows.Data.CollectionViewSource.GetDefaultView(Satitems).Refresh();
            }
            else
            {
                saturday.Visibility = System.Windows.Visibility.Collapsed;
                saturdaylist.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (Sunitems.Count > 0)
            {
                sunday.Visibility = System.Windows.Visibility.Visible;
                sundaylist.Visibility = System.Windows.Visibility.Visible;
                sundaylist.ItemsSource = Sunitems;
                System.Windows.Data.CollectionViewSource.GetDefaultView(Sunitems).Refresh();
            }
            else
            {
                sunday.Visibility = System.Windows.Visibility.Collapsed;
                sundaylist.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// An unknown or null code falls back to the same English strings as "en". Each call
        /// replaces the merged dictionary of the last call.
        /// </summary>
        public void SetLanguage(string language)
        {
            ResourceDictionary languageResource = new ResourceDictionary();
            switch (language)
            {
                case "en":
                    languageResource.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    languageResource.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    languageResource.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    languageResource.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    languageResource.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    languageResource.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    languageResource.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    languageResource.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                default:
                    languageResource.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(languageResource);
        }

        /// <summary>
        /// Copies the main window's size onto the page. When that changes the page's size,
        /// SizeChanged runs and Page_SizeChanged passes the same values on to AllScheduleGrid.
        /// </summary>
        private void WindowSizedDelegate(double width, double height)
        {
            Console.WriteLine($"WindowSizedDelegate width = {width}, height = {height}");
            this.Width = width;
            this.Height = height;
        }
    }

    /// <summary>
    /// One row of a day list: the time range as "HH:MM - HH:MM" ("00:00 - 23:59" for an all-day
    /// project), the project name and the name of the device it came from.
    /// </summary>
    public class AllScheduleItem
    {
        public string DayTime { get; set; }
        public string ProjectName { get; set; }
        public string Device { get; set; }
    }

    /// <summary>
    /// A discovered device as held in MainWindow.DeviceInfos. This page reads only device_name, for
    /// the duplicate filter and the row labels, and device_ip_address, for the TCP request.
    /// </summary>
    public class DeviceInfo
    {
        public string client_uuid { get; set; }
        public string device_uuid { get; set; }
        public string device_ip_address { get; set; }
        public string device_name { get; set; }
        public string device_password { get; set; }
        public string device_connection_type { get; set; }
        public string device_hdmi_status { get; set; }
        public string all_schedule_last_update_time { get; set; }
    }

    /// <summary>
    /// A device reply as the settings page keeps it: DeviceInfo and the page that asked.
    /// </summary>
    public class DeviceInformation : DeviceInfo
    {
        public string Classname { get; set; }
    }
}
