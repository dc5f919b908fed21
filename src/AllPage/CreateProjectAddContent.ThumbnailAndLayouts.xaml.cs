/*
 * Extracts a still JPEG from a chosen media file by running the ffmpeg.exe that sits beside the
 * executable, and fills the layout thumbnail lists that the page's list views show for a screen
 * layout type string. ProcessMediaPath writes the image into the folder named by
 * tempMediaFolderPath and returns only after ffmpeg exits. showModelTypeFunction fills modelItems
 * for the single-screen list. showDualModelTypeFunction fills dualModelItems1 or dualModelItems2
 * for the first or second screen of a dual setup, and never clears either list. While
 * backToAddContentTag is true, each builder appends the new set and then trims it off again, so
 * the set already in the list is the one shown.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Microsoft.Web.WebView2.Wpf;
using System.Windows.Interop;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;
using DSCreatorDuo.EntityItem;
using System.Diagnostics;
using System.Reflection;
using System.Linq.Expressions;
using Newtonsoft.Json.Linq;


namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// CreateProjectAddContent.xaml 的交互逻辑
    /// </summary>
    public partial class CreateProjectAddContent : Page
    {
        /// <summary>
        /// Produces folderPath\&lt;input name without extension&gt;.jpg from the media file at
        /// filepath. Inputs that share a base name but sit in different folders map to the same
        /// output file, and the later run overwrites the earlier one because of the -y flag. The
        /// method returns nothing, so callers rebuild the same path themselves to find the image.
        /// </summary>
        private void ProcessMediaPath(string filepath)
        {
            try
            {
                // ExpandEnvironmentVariables replaces %NAME% tokens in the configured path, so the
                // field may hold something like %TEMP%\folder. The result is the real directory
                // that is checked and created.
                string folderPath = Environment.ExpandEnvironmentVariables(tempMediaFolderPath); // 要检查的文件夹路径

                // 使用Directory.Exists判断文件夹是否存在
                if (!Directory.Exists(folderPath))
                {
                    // CreateDirectory also creates any missing parent folders, so a nested temp
                    // path works on first use.
                    Directory.CreateDirectory(folderPath); // 创建在文件夹
                }

                string ffmpegPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\ffmpeg.exe";

                // The folder and file name are joined with a literal backslash rather than
                // Path.Combine, so folderPath must not already end in a separator, or the path
                // gets a doubled backslash.
                string outputImagePath = folderPath + @"\" + Path.GetFileNameWithoutExtension(filepath) + ".jpg";
                // Both paths are wrapped in double quotes so that spaces in folder or file names
                // survive as single ffmpeg arguments.
                string filepathStr = "\"" + filepath + "\"";
                string outputImagePathStr = "\"" + outputImagePath + "\"";

                using (Process process = new Process())
                {
                    // Substring(6) drops the six characters file:\ left over from the CodeBase
                    // URI. In the example above, the executable path becomes C:\App\ffmpeg.exe.
                    process.StartInfo.FileName = ffmpegPath.Substring(6);

                    // Reads the input (-i), overwrites any existing output (-y), and writes
                    // through the image2 muxer. Because -ss 5 comes after the input, it applies to
                    // the output, asking for the frame at the 5-second mark. -s sets the requested
                    // frame size to 1280 by 720.
                    process.StartInfo.Arguments = "-i " + filepathStr + " -y -f image2 -ss 5 -s 1280*720 " + outputImagePathStr;
                    // UseShellExecute must be false for CreateNoWindow to take effect. No stream
                    // is redirected, so nothing has to be read from the child process for it to
                    // finish.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardInput = false; //接受来自调用程序的输入信息  
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.RedirectStandardError = false; //重定向标准错误  
                    process.StartInfo.CreateNoWindow = true;//不显示运行程序的窗口

                    process.Start();
                    // Blocks the calling thread until ffmpeg exits, so the .jpg has been written
                    // by the time the method returns. The exit code is not read, so an ffmpeg run
                    // that writes no image still returns normally.
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the directory calls or from Process.Start, such as a missing
                // ffmpeg.exe, end here. They are written to the console and are not rethrown, so
                // the caller cannot tell that the image was not made.
                Console.WriteLine("exception = {0}", ex);
            }
        }

        /// <summary>
        /// Builds the single-screen layout choices for type. Each recognised type adds one or three
        /// ModelTypeItem entries tagged "Single", numbered "1" to "3", with only the first entry
        /// created with true. The two pack URIs point at image resources compiled into the
        /// application. A type string matching no case adds nothing.
        /// </summary>
        void showModelTypeFunction(String type)
        {
            Console.WriteLine("showModelTypeFunction type = {0}", type);

            // 清空数据
            if (!backToAddContentTag)
            {
                // Clearing happens only when not returning to this page. When backToAddContentTag
                // is true the earlier set is kept, and the trim below depends on it still being
                // there.
                modelItems.Clear();
            }

            // The three types ending in _0 (16_9_H_0, 9_16_V_0, 4_3_H_0) add exactly one item.
            // Every other listed type adds three. The trim below relies on these counts.
            switch (type)
            {
                case "16_9_H_0":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-v-16-9_n@2x.png", "pack://application:,,,/Image/im_screen-v-16-9_f@2x.png"));
                        break;
                    }
                case "16_9_H_1":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-vtl-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-vtl-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-vtl-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-3_f@2x.png"));
                        break;
                    }
                case "16_9_H_2":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-vtr-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-vtr-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-vtr-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-3_f@2x.png"));
                        break;
                    }
                case "16_9_H_3":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-vbl-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-vbl-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-vbl-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-3_f@2x.png"));
                        break;
                    }
                case "16_9_H_4":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-vbr-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-vbr-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-vbr-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-3_f@2x.png"));
                        break;
                    }
                case "9_16_V_0":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-h_n@2x.png", "pack://application:,,,/Image/im_screen-h_f@2x.png"));
                        break;
                    }
                case "9_16_V_1":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-h3-1_n@2x.png", "pack://application:,,,/Image/im_screen-h3-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-h3-2_n@2x.png", "pack://application:,,,/Image/im_screen-h3-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-h3-3_n@2x.png", "pack://application:,,,/Image/im_screen-h3-3_f@2x.png"));
                        break;
                    }
                case "9_16_V_2":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-ht-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-ht-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-ht-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-3_f@2x.png"));
                        break;
                    }
                case "9_16_V_3":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-hb-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-hb-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-hb-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-3_f@2x.png"));
                        break;
                    }
                case "4_3_H_0":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-v-4-3_n@2x.png", "pack://application:,,,/Image/im_screen-v-4-3_f@2x.png"));
                        break;
                    }
                case "4_3_H_1":
                    {
                        modelItems.Add(new ModelTypeItem(true, "1", "Single", "pack://application:,,,/Image/im_screen-vl-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-1_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "2", "Single", "pack://application:,,,/Image/im_screen-vl-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-2_f@2x.png"));
                        modelItems.Add(new ModelTypeItem(false, "3", "Single", "pack://application:,,,/Image/im_screen-vl-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-3_f@2x.png"));
                        break;
                    }
            }

            // On a return visit the list already held the earlier set, and the switch appended a
            // new set after it. Removing the tail drops the new set and keeps the earlier one. For
            // example, three items from 16_9_H_1 plus three added for 16_9_H_2 make six, and
            // RemoveRange(3, 3) removes indexes 3 to 5, leaving the first three.
            if (backToAddContentTag)
            {
                // The single-item types are the same three that add one entry in the switch, so
                // one item is removed for them and three for the rest. The trim counts only by the
                // new type, not by the size of the earlier set.
                if (type == "16_9_H_0" || type == "9_16_V_0" || type == "4_3_H_0")
                {
                    // Requires at least two items in the list, meaning one earlier item plus the
                    // new one. With fewer, RemoveRange throws ArgumentException.
                    modelItems.RemoveRange(1, 1);
                }
                else
                {
                    // Requires at least six items in the list, meaning three earlier items plus
                    // the three new ones. With fewer, RemoveRange throws ArgumentException, for
                    // example when a single-item set was kept and a three-item type arrives.
                    modelItems.RemoveRange(3, 3);
                }
            }

            // Assigning the same instance again does not make the view re-read it.
            modelListView.ItemsSource = modelItems;
            // Refreshing the default view makes modelListView show the items added or removed
            // above.
            CollectionViewSource.GetDefaultView(modelItems).Refresh();
        }


        /// <summary>
        /// Same layout table as showModelTypeFunction, split by screen. Screen 1 fills
        /// dualModelItems1 with items tagged "Dual1.4", screen 2 fills dualModelItems2 with items
        /// tagged "Dual2.0". Any other screen value does nothing. Neither list is cleared here, so
        /// a caller that wants a fresh list must clear it before calling.
        /// </summary>
        void showDualModelTypeFunction(int screen, String type)
        {
            Console.WriteLine("showDualModelTypeFunction screen = {0}, type = {1}", screen, type);

            if (screen == 1)
            {
                // Same item counts as the single-screen switch: one item for the _0 types and
                // three for the others. An unrecognised type adds nothing.
                switch (type)
                {
                    case "16_9_H_0":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-v-16-9_n@2x.png", "pack://application:,,,/Image/im_screen-v-16-9_f@2x.png"));
                            break;
                        }
                    case "16_9_H_1":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-vtl-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-vtl-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-vtl-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-3_f@2x.png"));
                            break;
                        }
                    case "16_9_H_2":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-vtr-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-vtr-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-vtr-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-3_f@2x.png"));
                            break;
                        }
                    case "16_9_H_3":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-vbl-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-vbl-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-vbl-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-3_f@2x.png"));
                            break;
                        }
                    case "16_9_H_4":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-vbr-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-vbr-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-vbr-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-3_f@2x.png"));
                            break;
                        }
                    case "9_16_V_0":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-h_n@2x.png", "pack://application:,,,/Image/im_screen-h_f@2x.png"));
                            break;
                        }
                    case "9_16_V_1":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-h3-1_n@2x.png", "pack://application:,,,/Image/im_screen-h3-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-h3-2_n@2x.png", "pack://application:,,,/Image/im_screen-h3-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-h3-3_n@2x.png", "pack://application:,,,/Image/im_screen-h3-3_f@2x.png"));
                            break;
                        }
                    case "9_16_V_2":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-ht-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-ht-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-ht-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-3_f@2x.png"));
                            break;
                        }
                    case "9_16_V_3":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-hb-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-hb-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-hb-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-3_f@2x.png"));
                            break;
                        }
                    case "4_3_H_0":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-v-4-3_n@2x.png", "pack://application:,,,/Image/im_screen-v-4-3_f@2x.png"));
                            break;
                        }
                    case "4_3_H_1":
                        {
                            dualModelItems1.Add(new ModelTypeItem(true, "1", "Dual1.4", "pack://application:,,,/Image/im_screen-vl-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-1_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "2", "Dual1.4", "pack://application:,,,/Image/im_screen-vl-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-2_f@2x.png"));
                            dualModelItems1.Add(new ModelTypeItem(false, "3", "Dual1.4", "pack://application:,,,/Image/im_screen-vl-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-3_f@2x.png"));
                            break;
                        }
                }

                // Unlike screen 2, this trim does not check how many items were there before. On a
                // return visit dualModelItems1 must therefore already hold a full earlier set, at
                // least one or three items depending on the type, or RemoveRange throws
                // ArgumentException.
                if (backToAddContentTag)
                {
                    if (type == "16_9_H_0" || type == "9_16_V_0" || type == "4_3_H_0")
                    {
                        dualModelItems1.RemoveRange(1, 1);
                    }
                    else
                    {
                        dualModelItems1.RemoveRange(3, 3);
                    }
                }

                // Rebinding and refreshing makes dualModelListView1 show the list as it stands
                // after the add and trim.
                dualModelListView1.ItemsSource = dualModelItems1;
                CollectionViewSource.GetDefaultView(dualModelItems1).Refresh();
            }
            else if(screen == 2)
            {
                // The count before any items are added, taken so the trim below runs only when an
                // earlier set was present. If the list was empty, the new items stay even on a
                // return visit.
                int before = dualModelItems2.Count;
                switch (type)
                {
                    case "16_9_H_0":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-v-16-9_n@2x.png", "pack://application:,,,/Image/im_screen-v-16-9_f@2x.png"));
                            break;
                        }
                    case "16_9_H_1":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-vtl-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-vtl-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-vtl-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vtl-16-9-3_f@2x.png"));
                            break;
                        }
                    case "16_9_H_2":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-vtr-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-vtr-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-vtr-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vtr-16-9-3_f@2x.png"));
                            break;
                        }
                    case "16_9_H_3":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-vbl-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-vbl-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-vbl-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vbl-16-9-3_f@2x.png"));
                            break;
                        }
                    case "16_9_H_4":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-vbr-16-9-1_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-vbr-16-9-2_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-vbr-16-9-3_n@2x.png", "pack://application:,,,/Image/im_screen-vbr-16-9-3_f@2x.png"));
                            break;
                        }
                    case "9_16_V_0":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-h_n@2x.png", "pack://application:,,,/Image/im_screen-h_f@2x.png"));
                            break;
                        }
                    case "9_16_V_1":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-h3-1_n@2x.png", "pack://application:,,,/Image/im_screen-h3-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-h3-2_n@2x.png", "pack://application:,,,/Image/im_screen-h3-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-h3-3_n@2x.png", "pack://application:,,,/Image/im_screen-h3-3_f@2x.png"));
                            break;
                        }
                    case "9_16_V_2":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-ht-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-ht-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-ht-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-ht-4-3-3_f@2x.png"));
                            break;
                        }
                    case "9_16_V_3":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-hb-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-hb-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-hb-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-hb-4-3-3_f@2x.png"));
                            break;
                        }
                    case "4_3_H_0":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-v-4-3_n@2x.png", "pack://application:,,,/Image/im_screen-v-4-3_f@2x.png"));
                            break;
                        }
                    case "4_3_H_1":
                        {
                            dualModelItems2.Add(new ModelTypeItem(true, "1", "Dual2.0", "pack://application:,,,/Image/im_screen-vl-4-3-1_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-1_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "2", "Dual2.0", "pack://application:,,,/Image/im_screen-vl-4-3-2_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-2_f@2x.png"));
                            dualModelItems2.Add(new ModelTypeItem(false, "3", "Dual2.0", "pack://application:,,,/Image/im_screen-vl-4-3-3_n@2x.png", "pack://application:,,,/Image/im_screen-vl-4-3-3_f@2x.png"));
                            break;
                        }
                }

                // Same tail trim for the second screen, when dualModelItems2 already held one
                // earlier set of the same size, because this method never clears it.
                if (backToAddContentTag && before > 0)
                {
                    // As for screen 1, the single-item types drop one trailing item and the others
                    // drop three. With a non-zero earlier count of the wrong size, RemoveRange can
                    // still throw.
                    if (type == "16_9_H_0" || type == "9_16_V_0" || type == "4_3_H_0")
                    {
                        dualModelItems2.RemoveRange(1, 1);
                    }
                    else
                    {
                        dualModelItems2.RemoveRange(3, 3);
                    }
                }

                // Rebinding plus Refresh is needed because adding to and trimming the same
                // instance does not by itself update dualModelListView2.
                dualModelListView2.ItemsSource = dualModelItems2;
                CollectionViewSource.GetDefaultView(dualModelItems2).Refresh();
            }
        }
    }
}
