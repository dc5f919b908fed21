/*
 * Shows a time-limited preview of a saved display project. On load it merges the current
 * language's strings, reads the project's JSON file from the local application data folder, and
 * fills the frames of one layout grid with marquee, media or web pages. GetContent picks the
 * screen section and its zone JSON, and ShowPage turns them into pages. The IsMainScreen flag, set
 * by the two output buttons, decides whether a two-screen project shows main_screen or sub_screen,
 * and each switch raises the static mute event before reloading. A 30-second DispatcherTimer
 * closes the window and any open note dialog, and Window_Closed detaches that timer.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DSCreatorDuo.Dialog;
using DSCreatorDuo.PreViewPage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo {
    /// <summary>
    /// PreViewWindow.xaml 的互動邏輯
    /// </summary>
    public partial class PreViewWindow : Window
    {
        /// <summary>
        /// Parameterless callback type for MuteEnable_delegate. Subscribers learn only that the
        /// preview pages are about to be rebuilt for the other output, not which output was chosen.
        /// </summary>
        public delegate void MuteEnable(); //靜音的delegate
        /// <summary>
        /// Static, so code elsewhere can subscribe without a reference to a preview window. Both
        /// output buttons raise it just before GetContent reloads the pages, and the
        /// null-conditional invoke does nothing when nobody has subscribed. Because the event is
        /// static, a subscription stays attached after a window closes until the subscriber removes
        /// it.
        /// </summary>
        public static event MuteEnable MuteEnable_delegate; //靜音的delegate事件

        //預覽自動關閉Timer
        private System.Windows.Threading.DispatcherTimer ClosePreView = new System.Windows.Threading.DispatcherTimer() { Interval = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// Base name of the project file, without the .txt extension. GetContent compares it with
        /// file names using String.Equals, which is ordinal and case-sensitive, so "Demo" does not
        /// match "demo.txt". It stays empty until the constructor sets it.
        /// </summary>
        private string Project_name = "";

        /// <summary>
        /// Chooses the section of a two-screen project: true reads main_screen and false reads
        /// sub_screen. It starts true, so the first load shows main_screen, and only the two output
        /// buttons change it. Single-screen files never consult it.
        /// </summary>
        private Boolean IsMainScreen = true;

        /// <summary>
        /// The dialog created by the most recent click on the info control, or null before any
        /// click. The reference is kept after that dialog closes, so a non-null value alone does
        /// not mean a dialog is open; Shownote tells that.
        /// </summary>
        public NoteDialog mNoteDialog;
        /// <summary>
        /// True only while mNoteDialog.ShowDialog is running. The auto-close tick reads it so that
        /// Close is called only on a dialog that is still showing.
        /// </summary>
        private Boolean Shownote;

        //取得支援語言
        public void SetLanguage(string language)
        {

            // Maps a language code to a string resource file and merges it into this window's
            // resources so resource keys resolve to that language. Only Window_Loaded calls it,
            // with MainWindow.languageCode. Each call adds another dictionary rather than
            // replacing one.
            ResourceDictionary dict = new ResourceDictionary();

            // The cases are exact and lower-case because a string switch is case-sensitive.
            // "zh-TW", "EN" or a null code all fall to the default branch.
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
                // Same file as "en", so any code not listed above, including an empty string,
                // shows English text instead of failing.
                default:
                    dict.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }

            // Added at the end of MergedDictionaries. WPF searches merged dictionaries from the
            // last one added, so this file takes priority over earlier ones for any key it
            // defines.
            this.Resources.MergedDictionaries.Add(dict);

        }

        /// <summary>
        /// Only stores the project name. Reading the file and starting the countdown wait for
        /// Window_Loaded, so a window that is created but never shown touches no files.
        /// </summary>
        public PreViewWindow(string ProjectName)
        {
            InitializeComponent();
            Project_name = ProjectName;
        }

        /// <summary>
        /// Runs when the window is first shown. Language resources are merged before any content is
        /// made visible, then the mask is hidden, the pages are built and the countdown starts.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 取得英文還是中文
            SetLanguage(MainWindow.languageCode);

            // The mask is meant to be visible only while the note dialog is open, so it is hidden
            // here whatever its starting state.
            MaskView.Visibility = Visibility.Hidden;

            // Runs before the timer starts, so the 30 seconds count from the moment the pages
            // exist, not from construction of the window.
            GetContent();

            // The handler is attached here and detached in both ClosePreView_Tick and
            // Window_Closed, so no tick arrives after the window has closed.
            ClosePreView.Tick += ClosePreView_Tick;
            // The interval is fixed at 30 seconds by the field initializer. The output buttons do
            // not restart the timer, so switching outputs does not extend the preview.
            ClosePreView.Start();

        }

        /// <summary>
        /// Screen mode of the loaded project: 1 for a file with single_screen, 2 for the main/sub
        /// layout, and 0 until GetContent has matched a file. Each new NoteDialog receives it.
        /// </summary>
        int type;
        /// <summary>
        /// Acts once. The timer is stopped and the handler detached first, so a second tick cannot
        /// run while the window is closing.
        /// </summary>
        private void ClosePreView_Tick(object sender, EventArgs e)
        {
            ClosePreView.Stop();
            ClosePreView.Tick -= ClosePreView_Tick;

            // A modal ShowDialog keeps the dispatcher pumping, so this tick can fire while the
            // note dialog is open. In that case the dialog is closed first, and the click handler
            // that opened it then resumes after ShowDialog returns. Shownote limits Close to a
            // dialog that is still on screen.
            if ( mNoteDialog !=null) {

                if (Shownote) {
                    mNoteDialog.Close();
                }

            }

            // Closing raises Window_Closed, which stops and detaches the timer again. Stopping a
            // stopped timer or removing a handler that is already gone has no further effect.
            this.Close();
        }



        /// <summary>
        /// Reads the preview settings for Project_name and hands the chosen layout and zone JSON to
        /// ShowPage. It runs on load and again after each output switch, and each run reads the
        /// file from disk again, so changes saved in the meantime appear after a switch.
        /// </summary>
        private void GetContent() {
            // %LOCALAPPDATA% expands to the current user's local application data folder. The
            // folder must exist, because DirectoryInfo.GetFiles throws when it does not.
            String DS03Path = Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%\\Northwind Displays");

            // All four are reset on every call. If no file matches they stay empty, and ShowPage
            // then finds no template for an empty layout, hides every grid and returns, which
            // leaves a blank preview.
            String zone_1 = "",zone_2="",zone_3="",layout = "";
            DirectoryInfo Folder = new DirectoryInfo(DS03Path);
            // The pattern limits the listing to .txt files, and the exact name comparison below
            // then picks the project's own file.
            foreach (FileInfo file in Folder.GetFiles("*.txt"))
            {
                // Only the file named exactly Project_name plus ".txt" is read. The loop breaks
                // after that file, so at most one file is parsed per call.
                if (file.Name.Equals(Project_name + ".txt"))
                {
                    string Text = File.ReadAllText(file.FullName);
                    // The whole file must be a single JSON object, because JObject.Parse throws on
                    // anything else, including an empty file.
                    JObject Config_value = JObject.Parse(Text);

                    // The presence of a single_screen key alone selects the one-screen path. Any
                    // file without that key is treated as two-screen and is expected to carry
                    // main_screen, and also sub_screen once the other output is chosen.
                    if (Config_value.ContainsKey("single_screen"))
                    {
                        Console.WriteLine("layout = " + layout);
                        type = 1;

                        // One-screen files hide the dual controls and show the single label, while
                        // the branch below does the reverse, so the labels always follow the file
                        // that was read last.
                        DualButton.Visibility = Visibility.Hidden;
                        DualText.Visibility = Visibility.Hidden;
                        SingleText.Visibility = Visibility.Visible;

                        // ToString writes the token out as JSON text and JObject.Parse reads it
                        // back, which gives a separate JObject with the same content. The expected
                        // shape is {"layout_template": "16_9_H_1", "layout_content": {"zone_1":
                        // {...}, "zone_2": {...}, "zone_3": {...}}}.
                        JObject single_screen = JObject.Parse(Config_value["single_screen"].ToString());
                        // The text of layout_template becomes the model string that ShowPage
                        // compares against names such as 16_9_H_0 or 9_16_V_2.
                        layout = single_screen["layout_template"].ToString();
                        JObject layout_content = JObject.Parse(single_screen["layout_content"].ToString());
                        // Each zone is kept as JSON text from JToken.ToString and parsed again in
                        // ShowPage. A zone absent from layout_content stays an empty string.
                        // Templates that use only zone_1 never look at zone_2 or zone_3.
                        if (layout_content.ContainsKey("zone_1"))
                        {
                            zone_1 = layout_content["zone_1"].ToString();
                        }
                        if (layout_content.ContainsKey("zone_2"))
                        {
                            zone_2 = layout_content["zone_2"].ToString();
                        }
                        if (layout_content.ContainsKey("zone_3"))
                        {
                            zone_3 = layout_content["zone_3"].ToString();
                        }

                        // Leaves the file loop as soon as the project file has been handled.
                        break;

                    }
                    else {

                        // Marks the project as two-screen for the note dialog.
                        type = 2;
                        DualButton.Visibility = Visibility.Visible;
                        DualText.Visibility = Visibility.Visible;
                        SingleText.Visibility = Visibility.Hidden;

                        // Both sections have the same inner shape as single_screen, with
                        // layout_template plus layout_content, so only the section name differs
                        // between the two branches.
                        if (IsMainScreen)
                        {
                            // Example: with IsMainScreen true and a main_screen.layout_template of
                            // "9_16_V_0", main_screen is the section read here, and ShowPage later
                            // reads only its zone_1.
                            JObject main_screen = JObject.Parse(Config_value["main_screen"].ToString());
                            layout = main_screen["layout_template"].ToString();
                            JObject layout_content = JObject.Parse(main_screen["layout_content"].ToString());
                            if (layout_content.ContainsKey("zone_1"))
                            {
                                zone_1 = layout_content["zone_1"].ToString();
                            }
                            if (layout_content.ContainsKey("zone_2"))
                            {
                                zone_2 = layout_content["zone_2"].ToString();
                            }
                            if (layout_content.ContainsKey("zone_3"))
                            {
                                zone_3 = layout_content["zone_3"].ToString();
                            }

                        }
                        else {

                            Console.WriteLine("layout = " + layout);

                            // Reached only after the user has picked the other output. Because the
                            // locals start empty on every call, nothing read from main_screen on
                            // an earlier call can leak into these zones.
                            JObject sub_screen = JObject.Parse(Config_value["sub_screen"].ToString());
                            layout = sub_screen["layout_template"].ToString();
                            JObject layout_content = JObject.Parse(sub_screen["layout_content"].ToString());
                            if (layout_content.ContainsKey("zone_1"))
                            {
                                zone_1 = layout_content["zone_1"].ToString();
                            }
                            if (layout_content.ContainsKey("zone_2"))
                            {
                                zone_2 = layout_content["zone_2"].ToString();
                            }
                            if (layout_content.ContainsKey("zone_3"))
                            {
                                zone_3 = layout_content["zone_3"].ToString();
                            }

                        }

                        // Both branches break, so no later .txt file in the folder is examined.
                        break;
                    }

                }
            }
            // Logged on every call, including when no file matched and all four values are empty.
            Console.WriteLine("layout = " + layout);
            Console.WriteLine("zone_1 = " + zone_1);
            Console.WriteLine("zone_2 = " + zone_2);
            Console.WriteLine("zone_3 = " + zone_3);

            // Called even when nothing matched. In that case ShowPage clears and hides everything
            // before finding no template to show.
            ShowPage(layout, zone_1,zone_2,zone_3);
        
        }

        /// <summary>
        /// Shows the Grid matching model and fills each of its Frames from the zone JSON. A zone
        /// "type" of 0 is a marquee, 1 a media playlist and 2 a web page. Any other type leaves
        /// that frame empty.
        /// </summary>
        private void ShowPage(string model, String zone_1, String zone_2, String zone_3) {
       

            // Every layout is hidden and every frame emptied first, so after an output switch only
            // the new template's grid is visible and an empty zone shows nothing of the other one.
            foreach (System.Windows.Controls.Frame frame in new[] { H0_1, H1_1, H1_2, H1_3, H2_1, H2_2,
                H2_3, H3_1, H3_2, H3_3, H4_1, H4_2, H4_3, V0_1, V1_1, V1_2, V1_3, V2_1, V2_2, V2_3, V3_1,
                V3_2, V3_3, H0_43_1, H1_43_1, H1_43_2, H1_43_3 })
                frame.Content = null;
            // There are eleven grids: five 16_9_H grids, four 9_16_V grids and two 4_3_H grids. At
            // most one of them is made visible below.
            H0_169.Visibility = Visibility.Hidden;
            H1_169.Visibility = Visibility.Hidden;
            H2_169.Visibility = Visibility.Hidden;
            H3_169.Visibility = Visibility.Hidden;
            H4_169.Visibility = Visibility.Hidden;

            V0_916.Visibility = Visibility.Hidden;
            V1_916.Visibility = Visibility.Hidden;
            V2_916.Visibility = Visibility.Hidden;
            V3_916.Visibility = Visibility.Hidden;

            H0_43.Visibility = Visibility.Hidden;
            H1_43.Visibility = Visibility.Hidden;


            // Model strings are compared exactly and with case. Variant 0 of each family has one
            // frame and reads only zone_1. All other variants fill three frames from zone_1,
            // zone_2 and zone_3, in that order.
            if (model.Equals("16_9_H_0"))
            {
                H0_169.Visibility = Visibility.Visible;

                // zone_1 must be a JSON object with an integer "type". Which other keys are read
                // depends on that type, and keys belonging to other types are ignored.
                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();

                // The marquee reads six keys unconditionally: size, animated, speed, content,
                // text_color and background_color.
                if (Type == 0) {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    // BrushConverter turns a color string such as "#FF0000" or "Red" into a Brush,
                    // which is cast here. The text color below uses the same conversion.
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    // The canvas uses the frame's own Width and Height properties, not its
                    // rendered size, so the page is built for the frame's declared dimensions.
                    marqueeInfo.CanvasWidth = H0_1.Width;
                    marqueeInfo.CanvasHeight = H0_1.Height;
                    // Direction and Speed take the JSON integers as they are, with no range check
                    // here.
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    // Worked example: a stored size of 40 gives 40 / 3.93 ≈ 10.18. Because 3.93 is
                    // a double, the division is in floating point and the result is not rounded.
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    // A new page object is created on every ShowPage call, so after an output
                    // switch each page starts with fresh state instead of reusing the previous
                    // one.
                    H0_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                    

                }
                else if (Type == 1) {
                    // A media zone reads animated, speed, content and mute. It has no size or
                    // colors.
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    // ToString is used instead of Value<string> because content here is a JSON
                    // array. ToString gives its JSON text, which JArray.Parse reads back below.
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    // The array is sized to the element count so each playlist entry keeps its
                    // position. An empty JSON array gives an empty list.
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    // Each element is cast to JObject and must carry file_path. Example:
                    // [{"file_path":"a.mp4"},{"file_path":"b.png"}] gives media_list {"a.mp4",
                    // "b.png"}, with index ending at 2.
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    // Passes, in this parameter order, the frame's declared size, the JSON
                    // animated and speed values, the ordered file list and the mute flag.
                    H0_1.Navigate(new MediaPage(H0_1.Width, H0_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2) {
                    // A web zone reads only content, as a plain string, and passes it to
                    // WebViewPage unchanged.
                    string content = zone_1_Object["content"].Value<string>();
                    H0_1.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else if (model.Equals("16_9_H_1") )
            {
                // 16_9_H_1 fills H1_1, H1_2 and H1_3 from zone_1, zone_2 and zone_3. Each zone is
                // parsed and dispatched on its own, so the three zones may mix marquee, media and
                // web types.
                H1_169.Visibility = Visibility.Visible;

                // All three zones are parsed unconditionally for this template, so each must hold
                // a JSON object. The zone_1 handling matches 16_9_H_0 except for the target frame.
                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H1_1.Width;
                    marqueeInfo.CanvasHeight = H1_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H1_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H1_1.Navigate(new MediaPage(H1_1.Width, H1_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    H1_1.Navigate(new PreViewPage.WebViewPage(content));
                }



                // Type is overwritten from zone_2's own key, so this zone's kind does not depend
                // on zone_1's.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    // Example: text_color "White" and background_color "#000000" give white text
                    // on a black marquee in H1_2.
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H1_2.Width;
                    marqueeInfo.CanvasHeight = H1_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H1_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    // Here the content token is turned back into text inline instead of through a
                    // local, with the same result as the zone_1 path.
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H1_2.Navigate(new MediaPage(H1_2.Width, H1_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    H1_2.Navigate(new PreViewPage.WebViewPage(content));
                }


                // zone_3 is handled even when zone_1 or zone_2 had an unrecognized type, because
                // an unmatched type only skips that one frame.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H1_3.Width;
                    // The canvas height comes from H1_3 itself, so each zone's marquee is sized to
                    // its own frame rather than to the grid.
                    marqueeInfo.CanvasHeight = H1_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H1_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H1_3.Navigate(new MediaPage(H1_3.Width, H1_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    H1_3.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else if (model.Equals("16_9_H_2"))
            {
                // 16_9_H_2 fills H2_1, H2_2 and H2_3. Its parsing is the same as in 16_9_H_1, and
                // only the target frames differ.
                H2_169.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H2_1.Width;
                    marqueeInfo.CanvasHeight = H2_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    // Example: a size of 24 gives a marquee text size of 24 / 3.93 ≈ 6.11.
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H2_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H2_1.Navigate(new MediaPage(H2_1.Width, H2_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    H2_1.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_2 goes to H2_2 and is judged by its own type key.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H2_2.Width;
                    marqueeInfo.CanvasHeight = H2_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H2_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    // mute is read as a JSON boolean through Value<bool> and reaches MediaPage
                    // unchanged.
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H2_2.Navigate(new MediaPage(H2_2.Width, H2_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    H2_2.Navigate(new PreViewPage.WebViewPage(content));
                }

                // The last zone of 16_9_H_2 fills H2_3, and then the if chain ends ShowPage.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H2_3.Width;
                    marqueeInfo.CanvasHeight = H2_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H2_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H2_3.Navigate(new MediaPage(H2_3.Width, H2_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    H2_3.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else if (model.Equals("16_9_H_3"))
            {
                // 16_9_H_3 fills H3_1, H3_2 and H3_3 from the three zones in order.
                H3_169.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H3_1.Width;
                    marqueeInfo.CanvasHeight = H3_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H3_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H3_1.Navigate(new MediaPage(H3_1.Width, H3_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    H3_1.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_2 goes to H3_2, with the same three types and keys as every other zone.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H3_2.Width;
                    marqueeInfo.CanvasHeight = H3_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H3_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H3_2.Navigate(new MediaPage(H3_2.Width, H3_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    H3_2.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_3 goes to H3_3. A type other than 0, 1 or 2 leaves H3_3 empty while the
                // other two frames still show their content.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H3_3.Width;
                    marqueeInfo.CanvasHeight = H3_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H3_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H3_3.Navigate(new MediaPage(H3_3.Width, H3_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    H3_3.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else if (model.Equals("16_9_H_4"))
            {
                // 16_9_H_4 fills H4_1, H4_2 and H4_3 from the three zones in order.
                H4_169.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H4_1.Width;
                    marqueeInfo.CanvasHeight = H4_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H4_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H4_1.Navigate(new MediaPage(H4_1.Width, H4_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    H4_1.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_2 goes to H4_2.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H4_2.Width;
                    marqueeInfo.CanvasHeight = H4_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H4_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H4_2.Navigate(new MediaPage(H4_2.Width, H4_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    H4_2.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_3 goes to H4_3, the last frame of the 16_9_H family.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H4_3.Width;
                    marqueeInfo.CanvasHeight = H4_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H4_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();
                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H4_3.Navigate(new MediaPage(H4_3.Width, H4_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    H4_3.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else if (model.Equals("9_16_V_0"))
            {
                // 9_16_V_0 has one frame, V0_1, and reads only zone_1. zone_2 and zone_3 are never
                // parsed here, so they may be empty strings.
                V0_916.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V0_1.Width;
                    marqueeInfo.CanvasHeight = V0_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V0_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                    // Returning right after navigation ends ShowPage exactly as falling through
                    // would, since no code follows the if chain.
                    return;


                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();
                    JArray array;

                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }

                    // Same media handling as the landscape templates, sized to the portrait frame
                    // V0_1.
                    V0_1.Navigate(new MediaPage(V0_1.Width, V0_1.Height, animated, speed, media_list, mute));
                    return;

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    V0_1.Navigate(new PreViewPage.WebViewPage(content));
                    // An unrecognized type skips all three blocks and also ends the method, which
                    // leaves V0_1 empty but its grid visible.
                    return;
                }
            }
            else if (model.Equals("9_16_V_1"))
            {
                // 9_16_V_1 fills V1_1, V1_2 and V1_3 from the three zones in order.
                V1_916.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V1_1.Width;
                    marqueeInfo.CanvasHeight = V1_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V1_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V1_1.Navigate(new MediaPage(V1_1.Width, V1_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    V1_1.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_2 goes to V1_2.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V1_2.Width;
                    marqueeInfo.CanvasHeight = V1_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V1_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V1_2.Navigate(new MediaPage(V1_2.Width, V1_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    V1_2.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_3 goes to V1_3.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V1_3.Width;
                    marqueeInfo.CanvasHeight = V1_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V1_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V1_3.Navigate(new MediaPage(V1_3.Width, V1_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    V1_3.Navigate(new PreViewPage.WebViewPage(content));
                }



            }
            else if (model.Equals("9_16_V_2"))
            {
                // 9_16_V_2 fills V2_1, V2_2 and V2_3 from the three zones in order.
                V2_916.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V2_1.Width;
                    marqueeInfo.CanvasHeight = V2_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V2_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V2_1.Navigate(new MediaPage(V2_1.Width, V2_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    V2_1.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_2 goes to V2_2.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V2_2.Width;
                    marqueeInfo.CanvasHeight = V2_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V2_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V2_2.Navigate(new MediaPage(V2_2.Width, V2_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    V2_2.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_3 goes to V2_3.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V2_3.Width;
                    marqueeInfo.CanvasHeight = V2_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V2_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V2_3.Navigate(new MediaPage(V2_3.Width, V2_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    V2_3.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else if (model.Equals("9_16_V_3"))
            {
                // 9_16_V_3 fills V3_1, V3_2 and V3_3 from the three zones in order.
                V3_916.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V3_1.Width;
                    marqueeInfo.CanvasHeight = V3_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V3_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V3_1.Navigate(new MediaPage(V3_1.Width, V3_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    V3_1.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_2 goes to V3_2.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V3_2.Width;
                    marqueeInfo.CanvasHeight = V3_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V3_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V3_2.Navigate(new MediaPage(V3_2.Width, V3_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    V3_2.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_3 goes to V3_3, the last frame of the 9_16_V family.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = V3_3.Width;
                    marqueeInfo.CanvasHeight = V3_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    V3_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    V3_3.Navigate(new MediaPage(V3_3.Width, V3_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    V3_3.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else if (model.Equals("4_3_H_0"))
            {
                // 4_3_H_0 works like 9_16_V_0: it fills the single frame H0_43_1 from zone_1 only,
                // and its early returns do not change the result.
                H0_43.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H0_43_1.Width;
                    marqueeInfo.CanvasHeight = H0_43_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H0_43_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                    // Same effect as falling through to the end of the method.
                    return;


                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();
                    JArray array;

                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }

                    H0_43_1.Navigate(new MediaPage(H0_43_1.Width, H0_43_1.Height, animated, speed, media_list, mute));
                    return;

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    H0_43_1.Navigate(new PreViewPage.WebViewPage(content));
                    return;
                }

            }
            else if (model.Equals("4_3_H_1"))
            {
                // 4_3_H_1 fills H1_43_1, H1_43_2 and H1_43_3 from the three zones in order.
                H1_43.Visibility = Visibility.Visible;

                JObject zone_1_Object = JObject.Parse(zone_1);
                int Type = zone_1_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_1_Object["size"].Value<int>();
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].Value<string>();
                    string text_color = zone_1_Object["text_color"].Value<string>();
                    string background_color = zone_1_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H1_43_1.Width;
                    marqueeInfo.CanvasHeight = H1_43_1.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H1_43_1.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_1_Object["animated"].Value<int>();
                    int speed = zone_1_Object["speed"].Value<int>();
                    string content = zone_1_Object["content"].ToString();
                    Boolean mute = zone_1_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(content);
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H1_43_1.Navigate(new MediaPage(H1_43_1.Width, H1_43_1.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_1_Object["content"].Value<string>();
                    H1_43_1.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_2 goes to H1_43_2.
                JObject zone_2_Object = JObject.Parse(zone_2);
                Type = zone_2_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_2_Object["size"].Value<int>();
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    string content = zone_2_Object["content"].Value<string>();
                    string text_color = zone_2_Object["text_color"].Value<string>();
                    string background_color = zone_2_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H1_43_2.Width;
                    marqueeInfo.CanvasHeight = H1_43_2.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H1_43_2.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_2_Object["animated"].Value<int>();
                    int speed = zone_2_Object["speed"].Value<int>();
                    Boolean mute = zone_2_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_2_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H1_43_2.Navigate(new MediaPage(H1_43_2.Width, H1_43_2.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_2_Object["content"].Value<string>();
                    H1_43_2.Navigate(new PreViewPage.WebViewPage(content));
                }

                // zone_3 goes to H1_43_3.
                JObject zone_3_Object = JObject.Parse(zone_3);
                Type = zone_3_Object["type"].Value<int>();
                if (Type == 0)
                {
                    int size = zone_3_Object["size"].Value<int>();
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    string content = zone_3_Object["content"].Value<string>();
                    string text_color = zone_3_Object["text_color"].Value<string>();
                    string background_color = zone_3_Object["background_color"].Value<string>();

                    MarqueeInfo marqueeInfo = new MarqueeInfo();
                    marqueeInfo.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(background_color);
                    marqueeInfo.TextColor = (Brush)new BrushConverter().ConvertFrom(text_color);
                    marqueeInfo.CanvasWidth = H1_43_3.Width;
                    marqueeInfo.CanvasHeight = H1_43_3.Height;
                    marqueeInfo.Direction = animated;
                    marqueeInfo.Speed = speed;
                    marqueeInfo.TextSize = size / 3.93;
                    marqueeInfo.TextValue = content;

                    H1_43_3.Navigate(new PreViewPage.MarqueePage(marqueeInfo));
                }
                else if (Type == 1)
                {
                    int animated = zone_3_Object["animated"].Value<int>();
                    int speed = zone_3_Object["speed"].Value<int>();
                    Boolean mute = zone_3_Object["mute"].Value<bool>();

                    JArray array;
                    array = JArray.Parse(zone_3_Object["content"].ToString());
                    String[] media_list = new String[array.Count];

                    int index = 0;
                    foreach (JObject item in array)
                    {
                        media_list[index] = item["file_path"].ToString();
                        index++;
                    }
                    H1_43_3.Navigate(new MediaPage(H1_43_3.Width, H1_43_3.Height, animated, speed, media_list, mute));

                }
                else if (Type == 2)
                {
                    string content = zone_3_Object["content"].Value<string>();
                    H1_43_3.Navigate(new PreViewPage.WebViewPage(content));
                }

            }
            else
            {
                // For an unknown or empty model, every frame stays cleared and every grid stays
                // hidden from the reset at the top, so the preview area shows nothing.
                return;
            }

        }

        /// <summary>
        /// Runs on every close path, whether from the timer, PreviewOK or the window's own close
        /// button. It stops the countdown so a later tick cannot call Close on a window that is
        /// already closed.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            ClosePreView.Stop();
            ClosePreView.Tick -= ClosePreView_Tick;
        }


        /// <summary>
        /// Sizes the content view and the mask from the window. The content view loses 16 units of
        /// width and 40 of height, while the mask loses only the 16 of width. Both heights are
        /// capped by the work area.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Console.WriteLine("W=" + this.Width);
            Console.WriteLine("H=" + this.Height);

            // Skips resizing while the window is 16 units wide or narrower, because the computed
            // width would be zero or negative, and WPF does not accept a negative Width.
            if (this.Width - 16 <= 0) {
                return;
            }


            // The work area of the primary display, which excludes the taskbar.
            double WorkAreaHeight = System.Windows.SystemParameters.WorkArea.Height;

            // Example: with a work area 1040 high, a 1296 x 769 window gives Mainview 1280 x 729
            // and MaskView 1280 x 769.
            if (this.Height < WorkAreaHeight)
            {
                Mainview.Width = this.Width - 16;
                Mainview.Height = this.Height - 40;

                MaskView.Width = this.Width - 16;
                MaskView.Height = this.Height ;

            }
            else {
                // Example: a 1920 x 1080 window with a work area 1040 high gives Mainview 1904 x
                // 1000 and MaskView 1904 x 1040, so neither is taller than the work area.
                Mainview.Width = this.Width - 16;
                Mainview.Height = WorkAreaHeight - 40;

                MaskView.Width = this.Width - 16;
                MaskView.Height = WorkAreaHeight;
            }

        }

        /// <summary>
        /// Size of the window before the last maximize. A tempWidth of 0 means nothing is
        /// remembered. Only Window_StateChanged reads or writes these fields.
        /// </summary>
        double tempWidth, tempHeight;
        /// <summary>
        /// When maximized, the window takes the primary monitor size in pixels and remembers its
        /// earlier size. The next other state puts the remembered size back once, if one has been
        /// remembered.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            Console.WriteLine("Window_StateChanged =" + WindowState);


            // PrimaryMonitorSize comes from Windows Forms in screen pixels. The values are turned
            // into strings here and parsed back to doubles below, so the window receives pixel
            // counts as its WPF Width and Height.
            string WindowMonitorSize = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.ToString();
            string WindowMonitorSize_Width = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width.ToString();
            string WindowMonitorSize_Height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height.ToString();
            Console.WriteLine("螢幕解析度 :" + WindowMonitorSize + "\n Width = " + WindowMonitorSize_Width + "\n Height = " + WindowMonitorSize_Height);
            // Compares the enum's name as text. Every other state, Normal or Minimized alike,
            // takes the restore branch.
            if (WindowState.ToString().Equals("Maximized"))
            {
                // The current size is saved before Width and Height are overwritten below,
                // otherwise it would be lost.
                tempWidth = this.Width;
                tempHeight = this.Height;

                // Example: on a 1920 x 1080 primary monitor, a 1296 x 769 window becomes 1920 x
                // 1080, and 1296 x 769 is remembered.
                this.Width = double.Parse(WindowMonitorSize_Width);
                this.Height = double.Parse(WindowMonitorSize_Height);
            }
            else if (tempWidth > 0) {
                // Restores only once. Resetting tempWidth to 0 means a later change, such as
                // Minimized to Normal, does not resize again. tempHeight is left as it is because
                // tempWidth alone marks whether a size is stored.
                this.Width = tempWidth;
                this.Height = tempHeight;
                tempWidth = 0;
            }


        }


        /// <summary>
        /// Shows a new note dialog modally for the current project type, with MaskView covering the
        /// preview while the dialog is open.
        /// </summary>
        private void NS03Info_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // type is 0 if this is clicked before GetContent has matched a file, and 1 or 2
            // otherwise.
            mNoteDialog = new NoteDialog(type);

            MaskView.Visibility = Visibility.Visible;
            // Set before ShowDialog because ShowDialog blocks until the dialog closes, and the
            // auto-close tick can run during that wait and read this flag.
            Shownote = true;
            mNoteDialog.ShowDialog();

            // Reached after the dialog closes, whether the user closed it or ClosePreView_Tick
            // did. In the second case the window itself is also closing.
            MaskView.Visibility = Visibility.Hidden;
            Shownote = false;
        }

        /// <summary>
        /// Closes the preview at once. Window_Closed then stops the countdown.
        /// </summary>
        private void PreviewOK_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Switches to sub_screen content. It does nothing when sub_screen is already selected, so
        /// repeated clicks neither raise the mute event nor reload the pages.
        /// </summary>
        private void HDMI_1_4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsMainScreen)
            {
                // The flag is set before GetContent because GetContent reads it to pick the
                // sub_screen section.
                IsMainScreen = false;

                // The clicked button gets its _f image and the other button gets its _d image. The
                // 2.0 handler does the mirror-image swap.
                HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_f@2x.png");
                HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_d@2x.png");
                // Raised before the pages are rebuilt, so subscribers act while the old pages are
                // still in the frames.
                MuteEnable_delegate?.Invoke();
                // Reads the project file again and rebuilds every zone page from sub_screen. The
                // close timer keeps running.
                GetContent();
            }
           
        }

        /// <summary>
        /// Switches back to main_screen, and does nothing when main_screen is already selected.
        /// </summary>
        private void HDMI_2_0_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsMainScreen == false)
            {
                IsMainScreen = true;
                HDMI_1_4.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-1.4_d@2x.png");
                HDMI_2_0.Source = LoadImage("pack://application:,,,/Image/ic_hdmi-2.0_f@2x.png");
                // Same order as the other button: subscribers are notified first, then the pages
                // are rebuilt from main_screen.
                MuteEnable_delegate?.Invoke();
                GetContent();
            }
        }

        /// <summary>
        /// Builds a BitmapImage from an absolute URI. Here it loads pack URIs for images compiled
        /// into the application. It is public and static, so it can be used without a window
        /// instance.
        /// </summary>
        public static BitmapImage LoadImage(string filepath)
        {

            // new Uri(string) requires an absolute URI, and a bare relative path throws
            // UriFormatException.
            return new BitmapImage(new Uri(filepath));
        }

    }
}
