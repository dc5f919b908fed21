/*
 * Part of the project-editing page. It switches the page into the media or web-link editor for one
 * screen and turns the regions of the current layout into project JSON, which it saves through
 * writeToTheFile. recordWhichAddBtn chooses the screen: 0 is the single-screen layout, 1 the first
 * dual screen (the HDMI_14 grid) and 2 the second (the HDMI_20 grid). The two JSON builders read
 * each region's ConentItem and emit a text, media or web object, or a type -1 placeholder when the
 * region is empty. They pair the region list with its mode string and wrap it with the project
 * name and the play_time block. The model lists, mode strings and projectNameToPreviewButton must
 * be filled before either builder runs, because the builders read those fields directly.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DSCreatorDuo.EntityItem;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Page = System.Windows.Controls.Page;
using System.Windows.Threading;
using akr.WPF.Controls;
using MessageBoxResult = System.Windows.MessageBoxResult;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBox = System.Windows.MessageBox;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Automation;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// CreateProjectAddContent.xaml 的互動邏輯
    /// </summary>
    public partial class CreateProjectAddContent : Page
    {
        /// <summary>
        /// Opens the media editor for the screen that recordWhichAddBtn names. Any value other than
        /// 0, 1 or 2 matches no branch and leaves the page unchanged. Each branch does the same
        /// steps on its own set of controls: hide the empty placeholder and add button, show the
        /// title bar and the media list, set the title from the ContentTypeDialogOption2 resource,
        /// then reset direction, speed, mute and the file list before setInitMediaItems runs.
        /// </summary>
        private void ShowContenMediaView()
        {
            // Writes a trace line to the console only; it has no effect on the page.
            Console.WriteLine("ShowContenMediaView");

            // Branch 0 touches only the single-screen controls, so both dual-screen editors keep
            // whatever state they had before.
            if (recordWhichAddBtn == 0)
            {
                //--- 隱藏初始專案介面 ---//
                //建立專案時的初始介面
                emptyGrid.Visibility = Visibility.Hidden;
                //鈕扣
                addButton.Visibility = Visibility.Hidden;

                //內容類型介面：標題列-顯示、內容-顯示
                //第一行：內容類型名稱
                titleBarGrid.Visibility = Visibility.Visible;
                //第二行：內容需求
                mediaScrollViewer.Visibility = Visibility.Visible;

                //--- 預設值 ---//
                //內容類型介面
                //1.在標題列上的內容類型名稱跟著改變
                contentTypeTitleText.Text = this.FindResource("ContentTypeDialogOption2") as string;
                //2.將各物件改為初始狀態
                //媒體檔
                directionComboBox.SelectedIndex = 0; //媒體檔的放映方向：橫向
                // SelectedIndex 0 is the first entry in each combo box's item list. Resetting
                // speed and direction here means a choice made while editing an earlier region
                // does not carry into a new media region.
                mSpeedComboBox.SelectedIndex = 0;  //媒體檔的播放速度：正常
                // Unchecked mute is the starting state for every new media region on this screen.
                muteCheckBox.IsChecked = false;  //媒體檔的聲音播放：有聲音
                // The list is emptied before setInitMediaItems runs, so whatever that call adds is
                // not mixed with files left from an earlier edit.
                mediaItems.Clear(); //媒體檔列表
                // The same call with no arguments ends all three branches, after the list for the
                // chosen screen has been cleared.
                setInitMediaItems(); //根據MediaItem資料格式來儲存目前檔案
            }
            else if (recordWhichAddBtn == 1)
            {
                //--- 雙螢幕模式：隱藏初始專案介面 ---//
                //建立專案時的初始介面
                dualEmptyGrid.Visibility = Visibility.Hidden;
                //鈕扣
                dualAddButton.Visibility = Visibility.Hidden;

                //內容類型介面：標題列-顯示、內容-顯示
                //第一行：內容類型名稱
                dualHDMI_14Grid.Visibility = Visibility.Visible;
                // Showing the HDMI_14 grid and hiding the HDMI_20 grid leaves only the first dual
                // screen's editor on view. Branch 2 does the reverse, so the two dual editors are
                // never shown together by this method.
                dualHDMI_20Grid.Visibility = Visibility.Hidden;
                // The first dual screen uses dualTitleBarGrid, while the second uses
                // dualTitleBar2Grid. The suffix 2 marks the second screen's controls throughout
                // this file.
                dualTitleBarGrid.Visibility = Visibility.Visible;
                //第二行：內容需求
                dualMediaScrollViewer.Visibility = Visibility.Visible;
                // Sizes come from the page's own Height and Width at the moment of the call. For a
                // page 900 high and 1400 wide, the scroll viewer gets 640 and the list 1224. A
                // later resize does not update them here.
                dualMediaScrollViewer.Height = this.Height - 260;
                dualMediaListView.Width = this.Width - 176;

                //--- 預設值 ---//
                //內容類型介面
                //1.在標題列上的內容類型名稱跟著改變
                dualContentTypeTitleText.Text = this.FindResource("ContentTypeDialogOption2") as string;
                //2.將各物件改為初始狀態
                //媒體檔
                dualDirectionComboBox.SelectedIndex = 0; //媒體檔的放映方向：橫向
                // Same reset as the single-screen branch, but applied to the first dual screen's
                // controls so the other screens keep their values.
                dualmSpeedComboBox.SelectedIndex = 0;  //媒體檔的播放速度：正常
                dualMuteCheckBox.IsChecked = false;  //媒體檔的聲音播放：有聲音
                // Clears only the first dual screen's file list. dualMedia2Items and mediaItems
                // are left as they are.
                dualMediaItems.Clear(); //媒體檔列表
                // Runs after the first dual screen's controls and list have been reset, as in the
                // other two branches.
                setInitMediaItems(); //根據MediaItem資料格式來儲存目前檔案
            }
            else if (recordWhichAddBtn == 2)
            {
                //--- 雙螢幕模式：隱藏初始專案介面 ---//
                //建立專案時的初始介面
                dualEmptyGrid.Visibility = Visibility.Hidden;
                //鈕扣
                dualAddButton.Visibility = Visibility.Hidden;

                //內容類型介面：標題列-顯示、內容-顯示
                //第一行：內容類型名稱
                dualHDMI_14Grid.Visibility = Visibility.Hidden;
                // Mirror of branch 1: the HDMI_20 grid is shown and the HDMI_14 grid hidden, so
                // the second dual screen's editor is the one on view.
                dualHDMI_20Grid.Visibility = Visibility.Visible;
                // The second dual screen has its own title bar, scroll viewer and list view, all
                // with the suffix 2.
                dualTitleBar2Grid.Visibility = Visibility.Visible;
                //第二行：內容需求
                dualMedia2ScrollViewer.Visibility = Visibility.Visible;
                // Uses the same margins as the first dual screen, height minus 260 and width minus
                // 176, so both dual editors get matching sizes for the same page size.
                dualMedia2ScrollViewer.Height = this.Height - 260;
                dualMedia2ListView.Width = this.Width - 176;

                //--- 預設值 ---//
                //內容類型介面
                //1.在標題列上的內容類型名稱跟著改變
                dualContentTypeTitle2Text.Text = this.FindResource("ContentTypeDialogOption2") as string;
                //2.將各物件改為初始狀態
                //媒體檔
                dualDirection2ComboBox.SelectedIndex = 0; //媒體檔的放映方向：橫向
                // Resets the second screen's speed choice to index 0, independent of the first
                // screen's combo box.
                dualmSpeed2ComboBox.SelectedIndex = 0;  //媒體檔的播放速度：正常
                dualMute2CheckBox.IsChecked = false;  //媒體檔的聲音播放：有聲音
                // Only the second dual screen's file list is cleared. The first screen's list and
                // the single-screen list are not touched.
                dualMedia2Items.Clear(); //媒體檔列表
                // Called last, after the second screen's list is empty.
                setInitMediaItems(); //根據MediaItem資料格式來儲存目前檔案
            }
        }

        /// <summary>
        /// Opens the web-link editor using the same screen choice as ShowContenMediaView. Values
        /// other than 0, 1 and 2 do nothing. This method leaves the dual scroll viewers at their
        /// current sizes; it only switches visibility, sets the title from the
        /// ContentTypeDialogOption3 resource and empties the link box.
        /// </summary>
        private void ShowContenWebView()
        {
            // Console trace only; it does not affect the page.
            Console.WriteLine("ShowContenWebView");

            // Branch 0 changes only the single-screen link controls.
            if (recordWhichAddBtn == 0)
            {
                //--- 隱藏初始專案介面 ---//
                //建立專案時的初始介面
                emptyGrid.Visibility = Visibility.Hidden;
                //鈕扣
                addButton.Visibility = Visibility.Hidden;

                //內容類型介面：標題列-顯示、內容-顯示
                //第一行：內容類型名稱
                titleBarGrid.Visibility = Visibility.Visible;
                //第二行：內容需求
                linkScrollViewer.Visibility = Visibility.Visible;

                //--- 預設值 ---//
                //將各物件改為初始狀態
                //連結
                contentTypeTitleText.Text = this.FindResource("ContentTypeDialogOption3") as string;
                // The link box is set to an empty string, not null, so a new web region starts
                // blank.
                linkTextBox.Text = "";
            }
            else if (recordWhichAddBtn == 1)
            {
                //--- 隱藏初始專案介面 ---//
                //建立專案時的初始介面
                dualEmptyGrid.Visibility = Visibility.Hidden;
                //鈕扣
                dualAddButton.Visibility = Visibility.Hidden;

                //內容類型介面：標題列-顯示、內容-顯示
                //第一行：內容類型名稱
                dualHDMI_14Grid.Visibility = Visibility.Visible;
                // As in the media view, only the first dual screen's grid stays visible for branch
                // 1.
                dualHDMI_20Grid.Visibility = Visibility.Hidden;
                dualTitleBarGrid.Visibility = Visibility.Visible;
                //第二行：內容需求
                dualLinkScrollViewer.Visibility = Visibility.Visible;

                //--- 預設值 ---//
                //將各物件改為初始狀態
                //連結
                dualContentTypeTitleText.Text = this.FindResource("ContentTypeDialogOption3") as string;
                // Empties the first dual screen's link box, leaving the second screen's box as it
                // was.
                dualLinkTextBox.Text = "";
            }
            else if (recordWhichAddBtn == 2)
            {
                //--- 隱藏初始專案介面 ---//
                //建立專案時的初始介面
                dualEmptyGrid.Visibility = Visibility.Hidden;
                //鈕扣
                dualAddButton.Visibility = Visibility.Hidden;

                //內容類型介面：標題列-顯示、內容-顯示
                //第一行：內容類型名稱
                dualHDMI_14Grid.Visibility = Visibility.Hidden;
                // Branch 2 shows the HDMI_20 grid and hides the HDMI_14 grid, so the second
                // screen's link editor is the one on view.
                dualHDMI_20Grid.Visibility = Visibility.Visible;
                dualTitleBar2Grid.Visibility = Visibility.Visible;
                //第二行：內容需求
                dualLink2ScrollViewer.Visibility = Visibility.Visible;

                //--- 預設值 ---//
                //將各物件改為初始狀態
                //連結
                dualContentTypeTitle2Text.Text = this.FindResource("ContentTypeDialogOption3") as string;
                // Empties only the second dual screen's link box.
                dualLink2TextBox.Text = "";
            }
        }

        /// <summary>
        /// Builds and saves the single-screen project. Any of the three single-region mode strings
        /// reads only modelItems[0]. Any other mode string reads exactly indexes 0, 1 and 2, so
        /// modelItems must hold at least three entries then, or indexing throws
        /// ArgumentOutOfRangeException. Entries past index 2 are never read. Each region yields one
        /// JObject, chosen by its ConentItem type.
        /// </summary>
        private void txtJsonSingle()
        {
            Console.WriteLine("AddContent txtJsonSingle");


            // Region objects are inserted at 0, 1 and 2 in order. List.Insert(n) needs n to be at
            // most Count, so each earlier step must have added exactly one object before the next
            // Insert runs.
            List<JObject> projectListInfo = new List<JObject>();

            // The comparison is exact and case-sensitive. Any other string, null included, goes to
            // the three-region branch.
            if (modeTypeTemp == "16_9_H_0" || modeTypeTemp == "9_16_V_0" || modeTypeTemp == "4_3_H_0")
            {
                // The type picks the serializer: 文本 takes the text settings, 媒体 takes a file array
                // plus playback settings, and 网页 takes the web content. A type matching none of
                // these adds nothing, leaving the list empty in this branch.
                if (modelItems[0].ConentItem.type == LayouType.文本)
                {
                    // Seven text values are passed positionally, so their order must follow
                    // changeToJSON_Text's parameter list.
                    projectListInfo.Insert(0, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                 modelItems[0].ConentItem.TextContent,
                                                                                 modelItems[0].ConentItem.TextSize,
                                                                                 modelItems[0].ConentItem.TextTextColor,
                                                                                 modelItems[0].ConentItem.TextBackgroundColor,
                                                                                 modelItems[0].ConentItem.TextAnimated,
                                                                                 modelItems[0].ConentItem.TextSpeed));
                }
                else if (modelItems[0].ConentItem.type == LayouType.媒体)
                {
                    // Files are added to the JArray in MediaContent order. An empty MediaContent
                    // yields an empty array, which is still attached to the region.
                    JArray mediaArr = new JArray();
                    for (int i = 0; i < modelItems[0].ConentItem.MediaContent.Count(); i++)
                    {
                        // Only file_md5_name, file_path and file_size go into each file's JSON;
                        // nothing else from the media item is written.
                        mediaArr.Add(MediaFileItem.changeToJSON(modelItems[0].ConentItem.MediaContent[i].file_md5_name,
                                                                modelItems[0].ConentItem.MediaContent[i].file_path,
                                                                modelItems[0].ConentItem.MediaContent[i].file_size));
                    }
                    // Animation, speed and mute are stored once for the region and apply to the
                    // whole file array passed with them.
                    projectListInfo.Insert(0, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                   modelItems[0].ConentItem.MediaAnimated,
                                                                                   modelItems[0].ConentItem.MediaSpeed,
                                                                                   modelItems[0].ConentItem.MediaMute,
                                                                                   mediaArr));
                }
                else if (modelItems[0].ConentItem.type == LayouType.网页)
                {
                    // A web region is written with only its WebContent value.
                    projectListInfo.Insert(0, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                 modelItems[0].ConentItem.WebContent));
                }
            }
            else
            {
                // In the three-region branch every region is null-checked. An unset region becomes
                // changeToJSON_None(-1), so it still takes its slot and the later regions keep
                // their positions.
                if (modelItems[0].ConentItem != null)
                {
                    if (modelItems[0].ConentItem.type == LayouType.文本)
                    {
                        // Same text serialization as the single-region branch, here for region 0
                        // of a three-region layout.
                        projectListInfo.Insert(0, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                     modelItems[0].ConentItem.TextContent,
                                                                                     modelItems[0].ConentItem.TextSize,
                                                                                     modelItems[0].ConentItem.TextTextColor,
                                                                                     modelItems[0].ConentItem.TextBackgroundColor,
                                                                                     modelItems[0].ConentItem.TextAnimated,
                                                                                     modelItems[0].ConentItem.TextSpeed));
                    }
                    else if (modelItems[0].ConentItem.type == LayouType.媒体)
                    {
                        // Builds region 0's file array in list order; an empty file list gives an
                        // empty array.
                        JArray mediaArr = new JArray();
                        for (int i = 0; i < modelItems[0].ConentItem.MediaContent.Count(); i++)
                        {
                            mediaArr.Add(MediaFileItem.changeToJSON(modelItems[0].ConentItem.MediaContent[i].file_md5_name,
                                                                    modelItems[0].ConentItem.MediaContent[i].file_path,
                                                                    modelItems[0].ConentItem.MediaContent[i].file_size));
                        }
                        projectListInfo.Insert(0, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                       modelItems[0].ConentItem.MediaAnimated,
                                                                                       modelItems[0].ConentItem.MediaSpeed,
                                                                                       modelItems[0].ConentItem.MediaMute,
                                                                                       mediaArr));
                    }
                    else if (modelItems[0].ConentItem.type == LayouType.网页)
                    {
                        // Web content for region 0 alone; no other settings are stored for a web
                        // region.
                        projectListInfo.Insert(0, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                     modelItems[0].ConentItem.WebContent));
                    }
                }
                else
                {
                    // -1 is the type value written for a region with no content.
                    projectListInfo.Insert(0, LayoutContentItem.changeToJSON_None(-1));
                }

                // Region 1 goes into slot 1. This needs slot 0 to have been filled just above,
                // which the placeholder branch ensures when ConentItem is null.
                if (modelItems[1].ConentItem != null)
                {
                    if (modelItems[1].ConentItem.type == LayouType.文本)
                    {
                        // Text serialization for region 1, with arguments in the same order as for
                        // region 0.
                        projectListInfo.Insert(1, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                    modelItems[1].ConentItem.TextContent,
                                                                                    modelItems[1].ConentItem.TextSize,
                                                                                    modelItems[1].ConentItem.TextTextColor,
                                                                                    modelItems[1].ConentItem.TextBackgroundColor,
                                                                                    modelItems[1].ConentItem.TextAnimated,
                                                                                    modelItems[1].ConentItem.TextSpeed));
                    }
                    else if (modelItems[1].ConentItem.type == LayouType.媒体)
                    {
                        // A fresh JArray for each region keeps region 1's files separate from
                        // region 0's.
                        JArray mediaArr = new JArray();
                        for (int i = 0; i < modelItems[1].ConentItem.MediaContent.Count(); i++)
                        {
                            mediaArr.Add(MediaFileItem.changeToJSON(modelItems[1].ConentItem.MediaContent[i].file_md5_name,
                                                                    modelItems[1].ConentItem.MediaContent[i].file_path,
                                                                    modelItems[1].ConentItem.MediaContent[i].file_size));
                        }
                        // Media settings and files for region 1 are inserted at index 1.
                        projectListInfo.Insert(1, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                    modelItems[1].ConentItem.MediaAnimated,
                                                                                    modelItems[1].ConentItem.MediaSpeed,
                                                                                    modelItems[1].ConentItem.MediaMute,
                                                                                    mediaArr));
                    }
                    else if (modelItems[1].ConentItem.type == LayouType.网页)
                    {
                        // Region 1's web content goes in slot 1.
                        projectListInfo.Insert(1, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                    modelItems[1].ConentItem.WebContent));
                    }
                }
                else
                {
                    // An unset region 1 still fills slot 1, so region 2 can be inserted at index
                    // 2.
                    projectListInfo.Insert(1, LayoutContentItem.changeToJSON_None(-1));
                }

                // Region 2 is the last region read. Even if modelItems holds more entries, the
                // three-region branch writes only three objects.
                if (modelItems[2].ConentItem != null)
                {
                    if (modelItems[2].ConentItem.type == LayouType.文本)
                    {
                        // Text serialization for region 2.
                        projectListInfo.Insert(2, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                     modelItems[2].ConentItem.TextContent,
                                                                                     modelItems[2].ConentItem.TextSize,
                                                                                     modelItems[2].ConentItem.TextTextColor,
                                                                                     modelItems[2].ConentItem.TextBackgroundColor,
                                                                                     modelItems[2].ConentItem.TextAnimated,
                                                                                     modelItems[2].ConentItem.TextSpeed));
                    }
                    else if (modelItems[2].ConentItem.type == LayouType.媒体)
                    {
                        // Region 2's files are collected in their list order.
                        JArray mediaArr = new JArray();
                        for (int i = 0; i < modelItems[2].ConentItem.MediaContent.Count(); i++)
                        {
                            mediaArr.Add(MediaFileItem.changeToJSON(modelItems[2].ConentItem.MediaContent[i].file_md5_name,
                                                                    modelItems[2].ConentItem.MediaContent[i].file_path,
                                                                    modelItems[2].ConentItem.MediaContent[i].file_size));
                        }
                        // Inserted at index 2 after slots 0 and 1 exist. Example: regions text,
                        // empty, media give a list of a text object, a -1 object and a media
                        // object.
                        projectListInfo.Insert(2, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                       modelItems[2].ConentItem.MediaAnimated,
                                                                                       modelItems[2].ConentItem.MediaSpeed,
                                                                                       modelItems[2].ConentItem.MediaMute,
                                                                                       mediaArr));
                    }
                    else if (modelItems[2].ConentItem.type == LayouType.网页)
                    {
                        // Region 2's web content goes into the last slot.
                        projectListInfo.Insert(2, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                     modelItems[2].ConentItem.WebContent));
                    }
                }
                else
                {
                    // Placeholder for an unset region 2, keeping three entries in the list.
                    projectListInfo.Insert(2, LayoutContentItem.changeToJSON_None(-1));
                }
            }
            // The schedule already in the file is kept, so an edited project keeps it. A file
            // without one gets the default values: the flag true, seven false flags and two zeros.
            writeToTheFile(ProjectItem.changeSingleJSON(projectNameToPreviewButton, ScreenItem.changeToJSON(modeTypeTemp, projectListInfo),
                                  getProjectContent(projectNameToPreviewButton)?["play_time"] as JObject
                                  ?? PlayTimeItem.changeToJSON(true, new List<bool>() { false, false, false, false, false, false, false }, 0, 0)));
        }

        /// <summary>
        /// Builds and saves a dual-screen project. It runs the same region rules as txtJsonSingle
        /// twice: once for screen 1 from dualModeTypeTemp1 and dualModelItems1, once for screen 2
        /// from dualModeTypeTemp2 and dualModelItems2. Example: screen 1 in "16_9_H_0" with a text
        /// region and an empty list for screen 2 gives one text object for screen 1 and three -1
        /// placeholders for screen 2.
        /// </summary>
        private void txtJsonDual()
        {
            Console.WriteLine("AddContent txtJsonDual");
            //1號螢幕的JSON

            List<JObject> dualListInfoFormmer = new List<JObject>();

            // An empty model list skips all mode checks and goes to the else branch, which writes
            // three placeholders.
            if (dualModelItems1.Count != 0)
            {
                // With a non-empty list and a single-region mode, only index 0 is read; a null
                // ConentItem (a screen never filled) becomes a type -1 placeholder.
                if (dualModeTypeTemp1 == "16_9_H_0" || dualModeTypeTemp1 == "9_16_V_0" || dualModeTypeTemp1 == "4_3_H_0")
                {
                    if (dualModelItems1[0].ConentItem == null)
                    {
                        dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_None(-1));
                    }
                    else if (dualModelItems1[0].ConentItem.type == LayouType.文本)
                    {
                        // Text serialization for screen 1's only region, using the same argument
                        // order as everywhere else in this file.
                        dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                 dualModelItems1[0].ConentItem.TextContent,
                                                                                 dualModelItems1[0].ConentItem.TextSize,
                                                                                 dualModelItems1[0].ConentItem.TextTextColor,
                                                                                 dualModelItems1[0].ConentItem.TextBackgroundColor,
                                                                                 dualModelItems1[0].ConentItem.TextAnimated,
                                                                                 dualModelItems1[0].ConentItem.TextSpeed));
                    }
                    else if (dualModelItems1[0].ConentItem.type == LayouType.媒体)
                    {
                        // Screen 1's file array follows MediaContent order. An empty list gives an
                        // empty array.
                        JArray mediaArr = new JArray();
                        for (int i = 0; i < dualModelItems1[0].ConentItem.MediaContent.Count(); i++)
                        {
                            mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems1[0].ConentItem.MediaContent[i].file_md5_name,
                                                                    dualModelItems1[0].ConentItem.MediaContent[i].file_path,
                                                                    dualModelItems1[0].ConentItem.MediaContent[i].file_size));
                        }
                        // Region-wide animation, speed and mute are stored with the file array for
                        // screen 1, slot 0.
                        dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                       dualModelItems1[0].ConentItem.MediaAnimated,
                                                                                       dualModelItems1[0].ConentItem.MediaSpeed,
                                                                                       dualModelItems1[0].ConentItem.MediaMute,
                                                                                       mediaArr));
                    }
                    else if (dualModelItems1[0].ConentItem.type == LayouType.网页)
                    {
                        // Web region for screen 1, stored with WebContent only.
                        dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                 dualModelItems1[0].ConentItem.WebContent));

                    }
                }
                else
                {
                    // Multi-region layouts on screen 1 read indexes 0 to 2, so dualModelItems1
                    // needs at least three entries here. Any other non-zero count throws
                    // ArgumentOutOfRangeException on indexing.
                    if (dualModelItems1[0].ConentItem != null)
                    {
                        if (dualModelItems1[0].ConentItem.type == LayouType.文本)
                        {
                            // Text serialization for screen 1, region 0.
                            dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                     dualModelItems1[0].ConentItem.TextContent,
                                                                                     dualModelItems1[0].ConentItem.TextSize,
                                                                                     dualModelItems1[0].ConentItem.TextTextColor,
                                                                                     dualModelItems1[0].ConentItem.TextBackgroundColor,
                                                                                     dualModelItems1[0].ConentItem.TextAnimated,
                                                                                     dualModelItems1[0].ConentItem.TextSpeed));
                        }
                        else if (dualModelItems1[0].ConentItem.type == LayouType.媒体)
                        {
                            // Files for screen 1, region 0, in list order.
                            JArray mediaArr = new JArray();
                            for (int i = 0; i < dualModelItems1[0].ConentItem.MediaContent.Count(); i++)
                            {
                                mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems1[0].ConentItem.MediaContent[i].file_md5_name,
                                                                        dualModelItems1[0].ConentItem.MediaContent[i].file_path,
                                                                        dualModelItems1[0].ConentItem.MediaContent[i].file_size));
                            }
                            dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                           dualModelItems1[0].ConentItem.MediaAnimated,
                                                                                           dualModelItems1[0].ConentItem.MediaSpeed,
                                                                                           dualModelItems1[0].ConentItem.MediaMute,
                                                                                           mediaArr));
                        }
                        else if (dualModelItems1[0].ConentItem.type == LayouType.网页)
                        {
                            // Screen 1, region 0, as web content only.
                            dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                     dualModelItems1[0].ConentItem.WebContent));
                        }
                    }
                    else
                    {
                        // An unset screen 1 region 0 becomes the -1 placeholder, keeping slot 0
                        // filled for the inserts that follow.
                        dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_None(-1));
                    }

                    // Screen 1, region 1, inserted at index 1 after slot 0 exists.
                    if (dualModelItems1[1].ConentItem != null)
                    {
                        if (dualModelItems1[1].ConentItem.type == LayouType.文本)
                        {
                            // Text serialization for screen 1, region 1.
                            dualListInfoFormmer.Insert(1, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                        dualModelItems1[1].ConentItem.TextContent,
                                                                                        dualModelItems1[1].ConentItem.TextSize,
                                                                                        dualModelItems1[1].ConentItem.TextTextColor,
                                                                                        dualModelItems1[1].ConentItem.TextBackgroundColor,
                                                                                        dualModelItems1[1].ConentItem.TextAnimated,
                                                                                        dualModelItems1[1].ConentItem.TextSpeed));
                        }
                        else if (dualModelItems1[1].ConentItem.type == LayouType.媒体)
                        {
                            // A fresh array per region keeps screen 1 region 1's files apart from
                            // the other regions.
                            JArray mediaArr = new JArray();
                            for (int i = 0; i < dualModelItems1[1].ConentItem.MediaContent.Count(); i++)
                            {
                                mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems1[1].ConentItem.MediaContent[i].file_md5_name,
                                                                        dualModelItems1[1].ConentItem.MediaContent[i].file_path,
                                                                        dualModelItems1[1].ConentItem.MediaContent[i].file_size));
                            }
                            // Media settings and files for screen 1, region 1.
                            dualListInfoFormmer.Insert(1, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                        dualModelItems1[1].ConentItem.MediaAnimated,
                                                                                        dualModelItems1[1].ConentItem.MediaSpeed,
                                                                                        dualModelItems1[1].ConentItem.MediaMute,
                                                                                        mediaArr));
                        }
                        else if (dualModelItems1[1].ConentItem.type == LayouType.网页)
                        {
                            dualListInfoFormmer.Insert(1, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                        dualModelItems1[1].ConentItem.WebContent));
                        }
                    }
                    else
                    {
                        // Placeholder for an unset screen 1 region 1.
                        dualListInfoFormmer.Insert(1, LayoutContentItem.changeToJSON_None(-1));
                    }

                    // Screen 1, region 2, the last one read for this screen.
                    if (dualModelItems1[2].ConentItem != null)
                    {
                        if (dualModelItems1[2].ConentItem.type == LayouType.文本)
                        {
                            dualListInfoFormmer.Insert(2, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                     dualModelItems1[2].ConentItem.TextContent,
                                                                                     dualModelItems1[2].ConentItem.TextSize,
                                                                                     dualModelItems1[2].ConentItem.TextTextColor,
                                                                                     dualModelItems1[2].ConentItem.TextBackgroundColor,
                                                                                     dualModelItems1[2].ConentItem.TextAnimated,
                                                                                     dualModelItems1[2].ConentItem.TextSpeed));
                        }
                        else if (dualModelItems1[2].ConentItem.type == LayouType.媒体)
                        {
                            // Files for screen 1, region 2, in list order.
                            JArray mediaArr = new JArray();
                            for (int i = 0; i < dualModelItems1[2].ConentItem.MediaContent.Count(); i++)
                            {
                                mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems1[2].ConentItem.MediaContent[i].file_md5_name,
                                                                        dualModelItems1[2].ConentItem.MediaContent[i].file_path,
                                                                        dualModelItems1[2].ConentItem.MediaContent[i].file_size));
                            }
                            // Screen 1 now has three objects in slot order.
                            dualListInfoFormmer.Insert(2, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                           dualModelItems1[2].ConentItem.MediaAnimated,
                                                                                           dualModelItems1[2].ConentItem.MediaSpeed,
                                                                                           dualModelItems1[2].ConentItem.MediaMute,
                                                                                           mediaArr));
                        }
                        else if (dualModelItems1[2].ConentItem.type == LayouType.网页)
                        {
                            dualListInfoFormmer.Insert(2, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                     dualModelItems1[2].ConentItem.WebContent));
                        }
                    }
                    else
                    {
                        // Placeholder for an unset screen 1 region 2.
                        dualListInfoFormmer.Insert(2, LayoutContentItem.changeToJSON_None(-1));
                    }
                }
            }
            else
            {
                // With no model items, screen 1 still gets three placeholders even when
                // dualModeTypeTemp1 is a single-region mode. Its saved list then holds three
                // entries, not one.
                dualListInfoFormmer.Insert(0, LayoutContentItem.changeToJSON_None(-1));
                dualListInfoFormmer.Insert(1, LayoutContentItem.changeToJSON_None(-1));
                dualListInfoFormmer.Insert(2, LayoutContentItem.changeToJSON_None(-1));
            }

            //2號螢幕的JSON

            List<JObject> dualListInfoLatter = new List<JObject>();

            // Screen 2 repeats screen 1's steps on the second set of fields, so a change to one
            // block needs the same change in the other.
            if (dualModelItems2.Count != 0)
            {
                // With a single-region mode, a null dualModelItems2[0].ConentItem becomes a type -1
                // placeholder, as for screen 1.
                if (dualModeTypeTemp2 == "16_9_H_0" || dualModeTypeTemp2 == "9_16_V_0" || dualModeTypeTemp2 == "4_3_H_0")
                {
                    if (dualModelItems2[0].ConentItem == null)
                    {
                        dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_None(-1));
                    }
                    else if (dualModelItems2[0].ConentItem.type == LayouType.文本)
                    {
                        // Text serialization for screen 2's only region.
                        dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                 dualModelItems2[0].ConentItem.TextContent,
                                                                                 dualModelItems2[0].ConentItem.TextSize,
                                                                                 dualModelItems2[0].ConentItem.TextTextColor,
                                                                                 dualModelItems2[0].ConentItem.TextBackgroundColor,
                                                                                 dualModelItems2[0].ConentItem.TextAnimated,
                                                                                 dualModelItems2[0].ConentItem.TextSpeed));
                    }
                    else if (dualModelItems2[0].ConentItem.type == LayouType.媒体)
                    {
                        // Screen 2's file array for the single-region case, in MediaContent order.
                        JArray mediaArr = new JArray();
                        for (int i = 0; i < dualModelItems2[0].ConentItem.MediaContent.Count(); i++)
                        {
                            mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems2[0].ConentItem.MediaContent[i].file_md5_name,
                                                                    dualModelItems2[0].ConentItem.MediaContent[i].file_path,
                                                                    dualModelItems2[0].ConentItem.MediaContent[i].file_size));
                        }
                        // Screen 2, slot 0, with region-wide media settings.
                        dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                       dualModelItems2[0].ConentItem.MediaAnimated,
                                                                                       dualModelItems2[0].ConentItem.MediaSpeed,
                                                                                       dualModelItems2[0].ConentItem.MediaMute,
                                                                                       mediaArr));
                    }
                    else if (dualModelItems2[0].ConentItem.type == LayouType.网页)
                    {
                        // Screen 2's single region, stored as web content only.
                        dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                 dualModelItems2[0].ConentItem.WebContent));

                    }
                }
                else
                {
                    // Multi-region layouts on screen 2 need at least three entries in
                    // dualModelItems2, as on screen 1.
                    if (dualModelItems2[0].ConentItem != null)
                    {
                        if (dualModelItems2[0].ConentItem.type == LayouType.文本)
                        {
                            // Text serialization for screen 2, region 0.
                            dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                     dualModelItems2[0].ConentItem.TextContent,
                                                                                     dualModelItems2[0].ConentItem.TextSize,
                                                                                     dualModelItems2[0].ConentItem.TextTextColor,
                                                                                     dualModelItems2[0].ConentItem.TextBackgroundColor,
                                                                                     dualModelItems2[0].ConentItem.TextAnimated,
                                                                                     dualModelItems2[0].ConentItem.TextSpeed));
                        }
                        else if (dualModelItems2[0].ConentItem.type == LayouType.媒体)
                        {
                            // Files for screen 2, region 0.
                            JArray mediaArr = new JArray();
                            for (int i = 0; i < dualModelItems2[0].ConentItem.MediaContent.Count(); i++)
                            {
                                mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems2[0].ConentItem.MediaContent[i].file_md5_name,
                                                                        dualModelItems2[0].ConentItem.MediaContent[i].file_path,
                                                                        dualModelItems2[0].ConentItem.MediaContent[i].file_size));
                            }
                            dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                           dualModelItems2[0].ConentItem.MediaAnimated,
                                                                                           dualModelItems2[0].ConentItem.MediaSpeed,
                                                                                           dualModelItems2[0].ConentItem.MediaMute,
                                                                                           mediaArr));
                        }
                        else if (dualModelItems2[0].ConentItem.type == LayouType.网页)
                        {
                            dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                     dualModelItems2[0].ConentItem.WebContent));
                        }
                    }
                    else
                    {
                        // Placeholder keeps slot 0 filled so the index 1 and index 2 inserts are
                        // valid.
                        dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_None(-1));
                    }

                    // Screen 2, region 1, inserted after slot 0.
                    if (dualModelItems2[1].ConentItem != null)
                    {
                        if (dualModelItems2[1].ConentItem.type == LayouType.文本)
                        {
                            dualListInfoLatter.Insert(1, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                        dualModelItems2[1].ConentItem.TextContent,
                                                                                        dualModelItems2[1].ConentItem.TextSize,
                                                                                        dualModelItems2[1].ConentItem.TextTextColor,
                                                                                        dualModelItems2[1].ConentItem.TextBackgroundColor,
                                                                                        dualModelItems2[1].ConentItem.TextAnimated,
                                                                                        dualModelItems2[1].ConentItem.TextSpeed));
                        }
                        else if (dualModelItems2[1].ConentItem.type == LayouType.媒体)
                        {
                            // Files for screen 2, region 1, in a separate array.
                            JArray mediaArr = new JArray();
                            for (int i = 0; i < dualModelItems2[1].ConentItem.MediaContent.Count(); i++)
                            {
                                mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems2[1].ConentItem.MediaContent[i].file_md5_name,
                                                                        dualModelItems2[1].ConentItem.MediaContent[i].file_path,
                                                                        dualModelItems2[1].ConentItem.MediaContent[i].file_size));
                            }
                            dualListInfoLatter.Insert(1, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                        dualModelItems2[1].ConentItem.MediaAnimated,
                                                                                        dualModelItems2[1].ConentItem.MediaSpeed,
                                                                                        dualModelItems2[1].ConentItem.MediaMute,
                                                                                        mediaArr));
                        }
                        else if (dualModelItems2[1].ConentItem.type == LayouType.网页)
                        {
                            dualListInfoLatter.Insert(1, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                        dualModelItems2[1].ConentItem.WebContent));
                        }
                    }
                    else
                    {
                        // Placeholder for an unset screen 2 region 1.
                        dualListInfoLatter.Insert(1, LayoutContentItem.changeToJSON_None(-1));
                    }

                    // Screen 2, region 2, the last slot.
                    if (dualModelItems2[2].ConentItem != null)
                    {
                        if (dualModelItems2[2].ConentItem.type == LayouType.文本)
                        {
                            dualListInfoLatter.Insert(2, LayoutContentItem.changeToJSON_Text(LayouType.文本,
                                                                                     dualModelItems2[2].ConentItem.TextContent,
                                                                                     dualModelItems2[2].ConentItem.TextSize,
                                                                                     dualModelItems2[2].ConentItem.TextTextColor,
                                                                                     dualModelItems2[2].ConentItem.TextBackgroundColor,
                                                                                     dualModelItems2[2].ConentItem.TextAnimated,
                                                                                     dualModelItems2[2].ConentItem.TextSpeed));
                        }
                        else if (dualModelItems2[2].ConentItem.type == LayouType.媒体)
                        {
                            // Files for screen 2, region 2, in list order.
                            JArray mediaArr = new JArray();
                            for (int i = 0; i < dualModelItems2[2].ConentItem.MediaContent.Count(); i++)
                            {
                                mediaArr.Add(MediaFileItem.changeToJSON(dualModelItems2[2].ConentItem.MediaContent[i].file_md5_name,
                                                                        dualModelItems2[2].ConentItem.MediaContent[i].file_path,
                                                                        dualModelItems2[2].ConentItem.MediaContent[i].file_size));
                            }
                            dualListInfoLatter.Insert(2, LayoutContentItem.changeToJSON_Media(LayouType.媒体,
                                                                                           dualModelItems2[2].ConentItem.MediaAnimated,
                                                                                           dualModelItems2[2].ConentItem.MediaSpeed,
                                                                                           dualModelItems2[2].ConentItem.MediaMute,
                                                                                           mediaArr));
                        }
                        else if (dualModelItems2[2].ConentItem.type == LayouType.网页)
                        {
                            dualListInfoLatter.Insert(2, LayoutContentItem.changeToJSON_Web(LayouType.网页,
                                                                                     dualModelItems2[2].ConentItem.WebContent));
                        }
                    }
                    else
                    {
                        // Placeholder for an unset screen 2 region 2.
                        dualListInfoLatter.Insert(2, LayoutContentItem.changeToJSON_None(-1));
                    }
                }
            }
            else
            {
                // An empty screen 2 list gets three placeholders whatever dualModeTypeTemp2 holds,
                // as for screen 1.
                dualListInfoLatter.Insert(0, LayoutContentItem.changeToJSON_None(-1));
                dualListInfoLatter.Insert(1, LayoutContentItem.changeToJSON_None(-1));
                dualListInfoLatter.Insert(2, LayoutContentItem.changeToJSON_None(-1));
            }

            // Screen 2's JSON is passed before screen 1's. This order must match changeDualJSON's
            // parameters, or the two screens trade places in the saved file. play_time is read
            // from the saved project, or defaulted, in the same way as for a single screen.
            writeToTheFile(ProjectItem.changeDualJSON(projectNameToPreviewButton, ScreenItem.changeToJSON(dualModeTypeTemp2, dualListInfoLatter),
                                   ScreenItem.changeToJSON(dualModeTypeTemp1, dualListInfoFormmer),
                                   getProjectContent(projectNameToPreviewButton)?["play_time"] as JObject
                                   ?? PlayTimeItem.changeToJSON(true, new List<bool>() { false, false, false, false, false, false, false }, 0, 0)));
        }

    }
}
