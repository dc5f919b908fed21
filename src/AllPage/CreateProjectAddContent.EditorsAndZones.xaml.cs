/*
 * Connects a layout page's content editors to the zones they edit. There is a single-screen editor
 * and two dual-screen editors, and each holds text, media or web-link settings for one of up to
 * three zones. The field recordWhichAddBtn picks the screen: 0 is the single screen and 1 and 2
 * are the dual screens, backed by modelItems, dualModelItems1 and dualModelItems2. The field
 * recordWhichZone picks zone 1 to 3, used as list index zone minus one. Selecting a zone row sets
 * both fields and loads the zone's stored values into the controls; from then on the change
 * handlers write each edit straight back into that zone's ConentItem. Helpers switch a screen
 * between its empty placeholder and an editor, reset controls to defaults and fill the preset
 * colour buttons from four stored slots.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;
using DSCreatorDuo.EntityItem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// CreateProjectAddContent.xaml 的交互逻辑
    /// </summary>
    public partial class CreateProjectAddContent : Page
    {
        /// <summary>
        /// 双色模式的颜色方案6点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tempDualColor6Button_Click(object sender, RoutedEventArgs e)
        {
            // tempDualColor6Button is the second preset button of the second dual screen, which
            // historyColor fills from MainWindow.color2. Clicking it copies the preset's text and
            // background brushes onto that screen's colour button, so the button previews the
            // chosen pair.
            dualTextBackgroundColor2Button.Foreground = tempDualColor6Button.Foreground;
            dualTextBackgroundColor2Button.Background = tempDualColor6Button.Background;
            // The colour pickers receive each brush's string form, which for a solid colour brush
            // is #AARRGGBB text. A preset built from "#1967FF" therefore reaches the canvas as
            // "#FF1967FF".
            dualText2ColorCanvas.HexString = tempDualColor6Button.Foreground.ToString();
            dualBackground2ColorCanvas.HexString = tempDualColor6Button.Background.ToString();
        }
        /// <summary>
        /// 双色模式的颜色方案7点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tempDualColor7Button_Click(object sender, RoutedEventArgs e)
        {
            // Same copy as preset 6, taken from the third stored slot (MainWindow.color3), into
            // the second dual screen's colour button and pickers.
            dualTextBackgroundColor2Button.Foreground = tempDualColor7Button.Foreground;
            dualTextBackgroundColor2Button.Background = tempDualColor7Button.Background;
            dualText2ColorCanvas.HexString = tempDualColor7Button.Foreground.ToString();
            dualBackground2ColorCanvas.HexString = tempDualColor7Button.Background.ToString();
        }
        /// <summary>
        /// 双色模式的颜色方案8点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tempDualColor8Button_Click(object sender, RoutedEventArgs e)
        {
            // Same copy, taken from the fourth slot (MainWindow.color4). When that slot is empty,
            // historyColor collapses this button, so it cannot be clicked.
            dualTextBackgroundColor2Button.Foreground = tempDualColor8Button.Foreground;
            dualTextBackgroundColor2Button.Background = tempDualColor8Button.Background;
            dualText2ColorCanvas.HexString = tempDualColor8Button.Foreground.ToString();
            dualBackground2ColorCanvas.HexString = tempDualColor8Button.Background.ToString();
        }
        /// <summary>
        /// 单色模式视频媒体动态选择变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void directionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared. Skipping that case keeps -1 out
            // of MediaAnimated and avoids casting a null SelectedItem.
            if (directionComboBox.SelectedIndex != -1)
            {
                ComboBoxItem select = (ComboBoxItem)directionComboBox.SelectedItem;
                if (select.Content != null)
                {
                    directionTextBlock.Text = select.Content.ToString();
                }
                // The selected index itself is stored as the animation code, so the item order in
                // the combo box defines the stored values. Reordering the items changes what
                // already saved zones mean. A zone number outside 1 to 3 stores nothing.
                if (modelItems.Count > 0)
                {
                    if (recordWhichZone == 1)
                    {
                        modelItems[0].ConentItem.MediaAnimated = directionComboBox.SelectedIndex;
                    }
                    else if (recordWhichZone == 2)
                    {
                        modelItems[1].ConentItem.MediaAnimated = directionComboBox.SelectedIndex;
                    }
                    else if (recordWhichZone == 3)
                    {
                        modelItems[2].ConentItem.MediaAnimated = directionComboBox.SelectedIndex;
                    }
                }
            }
        }
        /// <summary>
        /// 单色模式视频媒体速度动态选择变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mSpeedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // As for the direction box, an index of -1 means nothing is selected, and the handler
            // then neither updates the label nor touches the zone.
            if (mSpeedComboBox.SelectedIndex != -1)
            {
                ComboBoxItem select = (ComboBoxItem)mSpeedComboBox.SelectedItem;
                if (select.Content != null)
                {
                    mSpeedTextBlock.Text = select.Content.ToString();
                }

                // The zone list may still be empty while the page is being built; in that case
                // only the label is updated.
                if (modelItems.Count > 0)
                {
                    if (recordWhichZone == 1)
                    {
                        // The speed is read from the label's leading digits. A label containing
                        // 10, 15 or 20 is read as two characters, so "15 s" gives 15. Any other
                        // label is read from its first character only, so "5 s" gives 5. A new
                        // two-digit option would need adding to this test, or it would be read as
                        // one digit.
                        if (mSpeedTextBlock.Text.Contains("10") || mSpeedTextBlock.Text.Contains("15") || mSpeedTextBlock.Text.Contains("20"))
                        {
                            modelItems[0].ConentItem.MediaSpeed = int.Parse(mSpeedTextBlock.Text.Substring(0, 2));
                        }
                        else
                        {
                            modelItems[0].ConentItem.MediaSpeed = int.Parse(mSpeedTextBlock.Text.Substring(0, 1));
                        }
                    }
                    else if (recordWhichZone == 2)
                    {
                        if (mSpeedTextBlock.Text.Contains("10") || mSpeedTextBlock.Text.Contains("15") || mSpeedTextBlock.Text.Contains("20"))
                        {
                            modelItems[1].ConentItem.MediaSpeed = int.Parse(mSpeedTextBlock.Text.Substring(0, 2));
                        }
                        else
                        {
                            modelItems[1].ConentItem.MediaSpeed = int.Parse(mSpeedTextBlock.Text.Substring(0, 1));
                        }
                    }
                    else if (recordWhichZone == 3)
                    {
                        if (mSpeedTextBlock.Text.Contains("10") || mSpeedTextBlock.Text.Contains("15") || mSpeedTextBlock.Text.Contains("20"))
                        {
                            modelItems[2].ConentItem.MediaSpeed = int.Parse(mSpeedTextBlock.Text.Substring(0, 2));
                        }
                        else
                        {
                            modelItems[2].ConentItem.MediaSpeed = int.Parse(mSpeedTextBlock.Text.Substring(0, 1));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 单色模式视频媒体静音动态选择变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void muteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked from code does not raise Click, so this handler runs only when the
            // user clicks. That lets setValueFunction set the box without writing back. The zone
            // list is indexed directly here, so the current zone's entry and its ConentItem must
            // exist when the box is clicked.
            if ((sender as CheckBox).IsChecked == true)
            {
                muteCheckBox.IsChecked = true;
                if (recordWhichZone == 1)
                {
                    modelItems[0].ConentItem.MediaMute = true;
                }
                else if (recordWhichZone == 2)
                {
                    modelItems[1].ConentItem.MediaMute = true;
                }
                else if (recordWhichZone == 3)
                {
                    modelItems[2].ConentItem.MediaMute = true;
                }
            }
            else
            {
                muteCheckBox.IsChecked = false;
                if (recordWhichZone == 1)
                {
                    modelItems[0].ConentItem.MediaMute = false;
                }
                else if (recordWhichZone == 2)
                {
                    modelItems[1].ConentItem.MediaMute = false;
                }
                else if (recordWhichZone == 3)
                {
                    modelItems[2].ConentItem.MediaMute = false;
                }
            }
        }
        /// <summary>
        /// 双色内容1模式视频媒体动态选择变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualDirectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike the single-screen handler there is no -1 check here, so the cast and the
            // Content read rely on an item being selected whenever this event fires.
            ComboBoxItem select = (ComboBoxItem)dualDirectionComboBox.SelectedItem;
            if (select.Content != null)
            {
                dualDirectionTextBlock.Text = select.Content.ToString();
            }
            // Each zone's ConentItem is checked for null before the write, so a zone with no
            // content yet is left untouched. The list must still hold an entry at the zone's
            // index.
            if (dualModelItems1.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    if (dualModelItems1[0].ConentItem != null)
                    {
                        dualModelItems1[0].ConentItem.MediaAnimated = dualDirectionComboBox.SelectedIndex;
                    }
                }
                else if (recordWhichZone == 2)
                {
                    if (dualModelItems1[1].ConentItem != null)
                    {
                        dualModelItems1[1].ConentItem.MediaAnimated = dualDirectionComboBox.SelectedIndex;
                    }
                }
                else if (recordWhichZone == 3)
                {
                    if (dualModelItems1[2].ConentItem != null)
                    {
                        dualModelItems1[2].ConentItem.MediaAnimated = dualDirectionComboBox.SelectedIndex;
                    }
                }
            }
        }
        /// <summary>
        /// 双色内容1模式视频媒体速度动态选择变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualmSpeedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The label is parsed exactly as in mSpeedComboBox_SelectionChanged (two digits for
            // 10, 15 or 20, otherwise one), but the result goes into dualModelItems1 for the first
            // dual screen.
            ComboBoxItem select = (ComboBoxItem)dualmSpeedComboBox.SelectedItem;
            if (select.Content != null)
            {
                dualmSpeedTextBlock.Text = select.Content.ToString();
            }

            if (dualModelItems1.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    if (dualmSpeedTextBlock.Text.Contains("10") || dualmSpeedTextBlock.Text.Contains("15") || dualmSpeedTextBlock.Text.Contains("20"))
                    {
                        dualModelItems1[0].ConentItem.MediaSpeed = int.Parse(dualmSpeedTextBlock.Text.Substring(0, 2));
                    }
                    else
                    {
                        dualModelItems1[0].ConentItem.MediaSpeed = int.Parse(dualmSpeedTextBlock.Text.Substring(0, 1));
                    }
                }
                else if (recordWhichZone == 2)
                {
                    if (dualmSpeedTextBlock.Text.Contains("10") || dualmSpeedTextBlock.Text.Contains("15") || dualmSpeedTextBlock.Text.Contains("20"))
                    {
                        dualModelItems1[1].ConentItem.MediaSpeed = int.Parse(dualmSpeedTextBlock.Text.Substring(0, 2));
                    }
                    else
                    {
                        dualModelItems1[1].ConentItem.MediaSpeed = int.Parse(dualmSpeedTextBlock.Text.Substring(0, 1));
                    }
                }
                else if (recordWhichZone == 3)
                {
                    if (dualmSpeedTextBlock.Text.Contains("10") || dualmSpeedTextBlock.Text.Contains("15") || dualmSpeedTextBlock.Text.Contains("20"))
                    {
                        dualModelItems1[2].ConentItem.MediaSpeed = int.Parse(dualmSpeedTextBlock.Text.Substring(0, 2));
                    }
                    else
                    {
                        dualModelItems1[2].ConentItem.MediaSpeed = int.Parse(dualmSpeedTextBlock.Text.Substring(0, 1));
                    }
                }
            }
        }
        /// <summary>
        /// 双色内容1模式视频媒体静音动态变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualMuteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Same behaviour as muteCheckBox_Click, but for the current zone of the first dual
            // screen in dualModelItems1. It runs only on user clicks.
            if ((sender as CheckBox).IsChecked == true)
            {
                dualMuteCheckBox.IsChecked = true;
                if (recordWhichZone == 1)
                {
                    dualModelItems1[0].ConentItem.MediaMute = true;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems1[1].ConentItem.MediaMute = true;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems1[2].ConentItem.MediaMute = true;
                }
            }
            else
            {
                dualMuteCheckBox.IsChecked = false;
                if (recordWhichZone == 1)
                {
                    dualModelItems1[0].ConentItem.MediaMute = false;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems1[1].ConentItem.MediaMute = false;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems1[2].ConentItem.MediaMute = false;
                }
            }
        }
        /// <summary>
        /// 双色内容2模式视频媒体动态选择变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualDirection2ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirror of the first dual screen's direction handler. It reads dualDirection2ComboBox
            // and stores the selected index in dualModelItems2, skipping zones whose ConentItem is
            // null.
            ComboBoxItem select = (ComboBoxItem)dualDirection2ComboBox.SelectedItem;
            if (select.Content != null)
            {
                dualDirection2TextBlock.Text = select.Content.ToString();
            }
            if (dualModelItems2.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    if (dualModelItems2[0].ConentItem != null)
                    {
                        dualModelItems2[0].ConentItem.MediaAnimated = dualDirection2ComboBox.SelectedIndex;
                    }
                }
                else if (recordWhichZone == 2)
                {
                    if (dualModelItems2[1].ConentItem != null)
                    {
                        dualModelItems2[1].ConentItem.MediaAnimated = dualDirection2ComboBox.SelectedIndex;
                    }
                }
                else if (recordWhichZone == 3)
                {
                    if (dualModelItems2[2].ConentItem != null)
                    {
                        dualModelItems2[2].ConentItem.MediaAnimated = dualDirection2ComboBox.SelectedIndex;
                    }
                }
            }
        }
        /// <summary>
        /// 双色内容2模式视频媒体速度动态选择变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualmSpeed2ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Speed handler for the second dual screen. It uses the same one- or two-digit label
            // parsing, so "10 s" gives 10, and writes into dualModelItems2.
            ComboBoxItem select = (ComboBoxItem)dualmSpeed2ComboBox.SelectedItem;
            if (select.Content != null)
            {
                dualmSpeed2TextBlock.Text = select.Content.ToString();
            }

            if (dualModelItems2.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    if (dualmSpeed2TextBlock.Text.Contains("10") || dualmSpeed2TextBlock.Text.Contains("15") || dualmSpeed2TextBlock.Text.Contains("20"))
                    {
                        dualModelItems2[0].ConentItem.MediaSpeed = int.Parse(dualmSpeed2TextBlock.Text.Substring(0, 2));
                    }
                    else
                    {
                        dualModelItems2[0].ConentItem.MediaSpeed = int.Parse(dualmSpeed2TextBlock.Text.Substring(0, 1));
                    }
                }
                else if (recordWhichZone == 2)
                {
                    if (dualmSpeed2TextBlock.Text.Contains("10") || dualmSpeed2TextBlock.Text.Contains("15") || dualmSpeed2TextBlock.Text.Contains("20"))
                    {
                        dualModelItems2[1].ConentItem.MediaSpeed = int.Parse(dualmSpeed2TextBlock.Text.Substring(0, 2));
                    }
                    else
                    {
                        dualModelItems2[1].ConentItem.MediaSpeed = int.Parse(dualmSpeed2TextBlock.Text.Substring(0, 1));
                    }
                }
                else if (recordWhichZone == 3)
                {
                    if (dualmSpeed2TextBlock.Text.Contains("10") || dualmSpeed2TextBlock.Text.Contains("15") || dualmSpeed2TextBlock.Text.Contains("20"))
                    {
                        dualModelItems2[2].ConentItem.MediaSpeed = int.Parse(dualmSpeed2TextBlock.Text.Substring(0, 2));
                    }
                    else
                    {
                        dualModelItems2[2].ConentItem.MediaSpeed = int.Parse(dualmSpeed2TextBlock.Text.Substring(0, 1));
                    }
                }
            }
        }
        /// <summary>
        /// 双色内容2模式视频媒体静音动态变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualMute2CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Mute handler for the second dual screen's current zone in dualModelItems2. Only user
            // clicks raise it.
            if ((sender as CheckBox).IsChecked == true)
            {
                dualMute2CheckBox.IsChecked = true;
                if (recordWhichZone == 1)
                {
                    dualModelItems2[0].ConentItem.MediaMute = true;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems2[1].ConentItem.MediaMute = true;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems2[2].ConentItem.MediaMute = true;
                }
            }
            else
            {
                dualMute2CheckBox.IsChecked = false;
                if (recordWhichZone == 1)
                {
                    dualModelItems2[0].ConentItem.MediaMute = false;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems2[1].ConentItem.MediaMute = false;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems2[2].ConentItem.MediaMute = false;
                }
            }
        }
        /// <summary>
        /// 单色模式链接内容聚焦事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Arms linkTextBox_TextChanged. While the flag is false, text changes are ignored, so
            // text assigned by code before the user first focuses the box neither calls the main
            // window nor writes a zone.
            linkTextChangeTag = true;
        }
        /// <summary>
        /// 单色模式链接内容输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Once armed, every change is reported to the main window through
            // mainWindowNextButtonDelegate, whether the text is empty or not. Only non-empty text
            // is stored, so clearing the box leaves the zone's previous WebContent in place.
            if (linkTextChangeTag)
            {
                if (linkTextBox.Text != "")
                {
                    mainWindowNextButtonDelegate(linkTextBox.Text);
                    if (recordWhichZone == 1)
                    {
                        modelItems[0].ConentItem.WebContent = linkTextBox.Text;
                    }
                    else if (recordWhichZone == 2)
                    {
                        modelItems[1].ConentItem.WebContent = linkTextBox.Text;
                    }
                    else if (recordWhichZone == 3)
                    {
                        modelItems[2].ConentItem.WebContent = linkTextBox.Text;
                    }
                }
                else
                {
                    mainWindowNextButtonDelegate(linkTextBox.Text);
                }
            }
        }
        /// <summary>
        /// 双色内容1模式链接内容聚焦事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualLinkTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Arms dualLinkTextBox_TextChanged in the same way as the single-screen link box.
            dualLinkTextChangeTag = true;
        }
        /// <summary>
        /// 双色内容1模式链接内容输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualLinkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rules as the single-screen link box: every change goes to the main window, and
            // only non-empty text is stored in dualModelItems1 for the current zone.
            if (dualLinkTextChangeTag)
            {
                if (dualLinkTextBox.Text != "")
                {
                    mainWindowNextButtonDelegate(dualLinkTextBox.Text);
                    if (recordWhichZone == 1)
                    {
                        dualModelItems1[0].ConentItem.WebContent = dualLinkTextBox.Text;
                    }
                    else if (recordWhichZone == 2)
                    {
                        dualModelItems1[1].ConentItem.WebContent = dualLinkTextBox.Text;
                    }
                    else if (recordWhichZone == 3)
                    {
                        dualModelItems1[2].ConentItem.WebContent = dualLinkTextBox.Text;
                    }
                }
                else
                {
                    mainWindowNextButtonDelegate(dualLinkTextBox.Text);
                }
            }
        }
        /// <summary>
        /// 双色内容2模式链接内容聚焦事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualLink2TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Arms dualLink2TextBox_TextChanged; before this, changes to the second dual screen's
            // link text are ignored.
            dualLinkText2ChangeTag = true;
        }
        /// <summary>
        /// 双色内容2模式链接内容输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dualLink2TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rules again, with non-empty text stored in dualModelItems2.
            if (dualLinkText2ChangeTag)
            {
                if (dualLink2TextBox.Text != "")
                {
                    mainWindowNextButtonDelegate(dualLink2TextBox.Text);
                    if (recordWhichZone == 1)
                    {
                        dualModelItems2[0].ConentItem.WebContent = dualLink2TextBox.Text;
                    }
                    else if (recordWhichZone == 2)
                    {
                        dualModelItems2[1].ConentItem.WebContent = dualLink2TextBox.Text;
                    }
                    else if (recordWhichZone == 3)
                    {
                        dualModelItems2[2].ConentItem.WebContent = dualLink2TextBox.Text;
                    }
                }
                else
                {
                    mainWindowNextButtonDelegate(dualLink2TextBox.Text);
                }
            }
        }

        /// <summary>
        /// 清除编辑界面的颜色数值
        /// </summary>
        private void ClearContenView()
        {
            // Returns the current screen to its empty state: the placeholder grid and the add
            // button are shown and every editor panel of that screen is hidden.
            Console.WriteLine("ContenViewClear");
            // Any recordWhichAddBtn other than 0, 1 or 2 changes no visibility.
            if (recordWhichAddBtn == 0)
            {
                emptyGrid.Visibility = Visibility.Visible;
                addButton.Visibility = Visibility.Visible;
                titleBarGrid.Visibility = Visibility.Hidden;
                textScrollViewer.Visibility = Visibility.Hidden;
                mediaScrollViewer.Visibility = Visibility.Hidden;
                linkScrollViewer.Visibility = Visibility.Hidden;
            }
            else if (recordWhichAddBtn == 1)
            {
                dualEmptyGrid.Visibility = Visibility.Visible;
                dualAddButton.Visibility = Visibility.Visible;
                // The two dual screens share dualEmptyGrid and dualAddButton. For the first dual
                // screen dualHDMI_14Grid is shown and dualHDMI_20Grid hidden, and the branch for
                // screen 2 swaps them. This keeps the grid that belongs to the current screen in
                // view.
                dualHDMI_14Grid.Visibility = Visibility.Visible;
                dualTitleBarGrid.Visibility = Visibility.Hidden;
                dualTextScrollViewer.Visibility = Visibility.Hidden;
                dualMediaScrollViewer.Visibility = Visibility.Hidden;
                dualLinkScrollViewer.Visibility = Visibility.Hidden;
                dualHDMI_20Grid.Visibility = Visibility.Hidden;
                dualTitleBar2Grid.Visibility = Visibility.Hidden;
                dualText2ScrollViewer.Visibility = Visibility.Hidden;
                dualMedia2ScrollViewer.Visibility = Visibility.Hidden;
                dualLink2ScrollViewer.Visibility = Visibility.Hidden;
            }
            else if (recordWhichAddBtn == 2)
            {
                dualEmptyGrid.Visibility = Visibility.Visible;
                dualAddButton.Visibility = Visibility.Visible;
                dualHDMI_14Grid.Visibility = Visibility.Hidden;
                dualTitleBarGrid.Visibility = Visibility.Hidden;
                dualTextScrollViewer.Visibility = Visibility.Hidden;
                dualMediaScrollViewer.Visibility = Visibility.Hidden;
                dualLinkScrollViewer.Visibility = Visibility.Hidden;
                dualHDMI_20Grid.Visibility = Visibility.Visible;
                dualTitleBar2Grid.Visibility = Visibility.Hidden;
                dualText2ScrollViewer.Visibility = Visibility.Hidden;
                dualMedia2ScrollViewer.Visibility = Visibility.Hidden;
                dualLink2ScrollViewer.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 清除赋值编辑界面的数值
        /// </summary>
        /// <param name="whichDelete"></param>
        private void ClearContenValue(int whichDelete)
        {
            Console.WriteLine("ClearContenValue");
            // isEditButton is cleared for every whichDelete value. Values other than 1 and 2 reset
            // no controls.
            isEditButton = false;
            if (whichDelete == 1)
            {
                // whichDelete 1 resets only the editor of the current screen.
                if (recordWhichAddBtn == 0)
                {
                    // Defaults: text size 48, speed index 1, the first animation, and white text
                    // on #FF1967FF. ShowContenTextView applies the same text defaults.
                    textSizeTextBox.Text = "48";
                    speedComboBox.SelectedIndex = 1;
                    animatedComboBox.SelectedIndex = 0;
                    textBackgroundColorButton.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    textBackgroundColorButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    contentTextBox.Text = "";
                    // Setting SelectedIndex raises SelectionChanged when the index actually
                    // changes. The media handlers may therefore write these defaults into the
                    // current zone's content. The mute box is not affected, because setting
                    // IsChecked raises no Click.
                    directionComboBox.SelectedIndex = 0;
                    mSpeedComboBox.SelectedIndex = 0;
                    muteCheckBox.IsChecked = false;
                    // The media list is emptied before setInitMediaItems runs, so that call starts
                    // from an empty list.
                    mediaItems.Clear();
                    setInitMediaItems();
                    linkTextBox.Text = "";
                }
                else if (recordWhichAddBtn == 1)
                {
                    dualTextSizeTextBox.Text = "48";
                    dualSpeedComboBox.SelectedIndex = 1;
                    dualAnimatedComboBox.SelectedIndex = 0;
                    dualTextBackgroundColorButton.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    dualTextBackgroundColorButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    dualContentTextBox.Text = "";
                    dualDirectionComboBox.SelectedIndex = 0;
                    dualmSpeedComboBox.SelectedIndex = 0;
                    dualMuteCheckBox.IsChecked = false;
                    dualMediaItems.Clear();
                    setInitMediaItems();
                    dualLinkTextBox.Text = "";
                }
                else if (recordWhichAddBtn == 2)
                {
                    dualTextSize2TextBox.Text = "48";
                    dualSpeed2ComboBox.SelectedIndex = 1;
                    dualAnimated2ComboBox.SelectedIndex = 0;
                    dualTextBackgroundColor2Button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    dualTextBackgroundColor2Button.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    dualContent2TextBox.Text = "";
                    dualDirection2ComboBox.SelectedIndex = 0;
                    dualmSpeed2ComboBox.SelectedIndex = 0;
                    dualMute2CheckBox.IsChecked = false;
                    dualMedia2Items.Clear();
                    setInitMediaItems();
                    dualLink2TextBox.Text = "";
                }
            }
            else if (whichDelete == 2)
            {
                // whichDelete 2 resets the single-screen editor, or both dual editors together
                // when either dual screen is current.
                if (recordWhichAddBtn == 0)
                {
                    textSizeTextBox.Text = "48";
                    speedComboBox.SelectedIndex = 1;
                    animatedComboBox.SelectedIndex = 0;
                    textBackgroundColorButton.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    textBackgroundColorButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    contentTextBox.Text = "";
                    directionComboBox.SelectedIndex = 0;
                    mSpeedComboBox.SelectedIndex = 0;
                    muteCheckBox.IsChecked = false;
                    mediaItems.Clear();
                    setInitMediaItems();
                    linkTextBox.Text = "";
                }
                else if (recordWhichAddBtn == 1 || recordWhichAddBtn == 2)
                {
                    dualTextSizeTextBox.Text = "48";
                    dualSpeedComboBox.SelectedIndex = 1;
                    dualAnimatedComboBox.SelectedIndex = 0;
                    dualTextBackgroundColorButton.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    dualTextBackgroundColorButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    dualContentTextBox.Text = "";
                    dualDirectionComboBox.SelectedIndex = 0;
                    dualmSpeedComboBox.SelectedIndex = 0;
                    dualMuteCheckBox.IsChecked = false;
                    dualMediaItems.Clear();
                    setInitMediaItems();
                    dualLinkTextBox.Text = "";
                    dualTextSize2TextBox.Text = "48";
                    dualSpeed2ComboBox.SelectedIndex = 1;
                    dualAnimated2ComboBox.SelectedIndex = 0;
                    dualTextBackgroundColor2Button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    dualTextBackgroundColor2Button.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    dualContent2TextBox.Text = "";
                    dualDirection2ComboBox.SelectedIndex = 0;
                    dualmSpeed2ComboBox.SelectedIndex = 0;
                    dualMute2CheckBox.IsChecked = false;
                    dualMedia2Items.Clear();
                    setInitMediaItems();
                    dualLink2TextBox.Text = "";
                }
            }
        }
        /// <summary>
        /// 显示编辑界面
        /// </summary>
        /// <param name="showType"></param>
        private void ShowContenTextView(int showType)
        {
            Console.WriteLine("ShowContenTextView");
            // Opens the text editor on the current screen and sets its title from the
            // ContentTypeDialogOption1 resource string.
            if (recordWhichAddBtn == 0)
            {
                emptyGrid.Visibility = Visibility.Hidden;
                addButton.Visibility = Visibility.Hidden;
                titleBarGrid.Visibility = Visibility.Visible;
                textScrollViewer.Visibility = Visibility.Visible;
                contentTypeTitleText.Text = this.FindResource("ContentTypeDialogOption1") as string;
            }
            else if (recordWhichAddBtn == 1)
            {
                dualEmptyGrid.Visibility = Visibility.Hidden;
                dualAddButton.Visibility = Visibility.Hidden;
                dualHDMI_14Grid.Visibility = Visibility.Visible;
                dualHDMI_20Grid.Visibility = Visibility.Hidden;
                dualTitleBarGrid.Visibility = Visibility.Visible;
                dualTextScrollViewer.Visibility = Visibility.Visible;
                // The dual text viewers are sized to the page Height less 148, so a page 900 high
                // gives them 752. The single-screen viewer is not resized here.
                dualTextScrollViewer.Height = Height - 148;
                dualContentTypeTitleText.Text = this.FindResource("ContentTypeDialogOption1") as string;
            }
            else if (recordWhichAddBtn == 2)
            {
                dualEmptyGrid.Visibility = Visibility.Hidden;
                dualAddButton.Visibility = Visibility.Hidden;
                dualHDMI_14Grid.Visibility = Visibility.Hidden;
                dualHDMI_20Grid.Visibility = Visibility.Visible;
                dualTitleBar2Grid.Visibility = Visibility.Visible;
                dualText2ScrollViewer.Visibility = Visibility.Visible;
                dualText2ScrollViewer.Height = Height - 148;
                dualContentTypeTitle2Text.Text = this.FindResource("ContentTypeDialogOption1") as string;
            }
            // Only showType 0 resets the text controls to defaults. setValueFunction passes 1,
            // because it fills the controls with stored values right afterwards.
            if (showType == 0)
            {
                if (recordWhichAddBtn == 0)
                {
                    textSizeTextBox.Text = "48";
                    textSizeComboBox.SelectedIndex = 2;
                    speedComboBox.SelectedIndex = 1;
                    animatedComboBox.SelectedIndex = 0;
                    textBackgroundColorButton.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    textBackgroundColorButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    contentTextBox.Text = "";
                    // historyColor runs before the picker is reset, so the preset buttons show the
                    // four slots as they are now.
                    historyColor();
                    // Only the background picker is reset to the default here; the text colour
                    // picker keeps its last value.
                    backgroundColorCanvas.HexString = "#FF1967FF";
                }
                else if (recordWhichAddBtn == 1)
                {
                    dualTextSizeTextBox.Text = "48";
                    dualTextSizeComboBox.SelectedIndex = 2;
                    dualSpeedComboBox.SelectedIndex = 1;
                    dualAnimatedComboBox.SelectedIndex = 0;
                    dualTextBackgroundColorButton.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    dualTextBackgroundColorButton.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    dualContentTextBox.Text = "";
                    historyColor();
                    dualBackgroundColorCanvas.HexString = "#FF1967FF";
                }
                else if (recordWhichAddBtn == 2)
                {
                    dualTextSize2TextBox.Text = "48";
                    dualTextSize2ComboBox.SelectedIndex = 2;
                    dualSpeed2ComboBox.SelectedIndex = 1;
                    dualAnimated2ComboBox.SelectedIndex = 0;
                    dualTextBackgroundColor2Button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
                    dualTextBackgroundColor2Button.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1967FF"));
                    dualContent2TextBox.Text = "";
                    historyColor();
                    dualBackground2ColorCanvas.HexString = "#FF1967FF";
                }
            }
        }
    

        /// <summary>
        /// 预设颜色: MainWindow.color1 to color4 hold "#RRGGBB_#RRGGBB", text colour then
        /// background colour, as SaveColorDelegate stores them. Each screen's four buttons show
        /// them in that order; an empty slot hides its button.
        /// </summary>
        private void historyColor()
        {
            // The three button rows are the single screen and the two dual screens. Every row gets
            // the same four slots, so slot i fills button i of each row.
            string[] colors = { MainWindow.color1, MainWindow.color2, MainWindow.color3, MainWindow.color4 };
            Button[][] buttons =
            {
                new[] { tempColor1Button, tempColor2Button, tempColor3Button, tempColor4Button },
                new[] { tempDualColor1Button, tempDualColor2Button, tempDualColor3Button, tempDualColor4Button },
                new[] { tempDualColor5Button, tempDualColor6Button, tempDualColor7Button, tempDualColor8Button }
            };
            BrushConverter brushConverter = new BrushConverter();
            foreach (Button[] screenButtons in buttons)
            {
                for (int i = 0; i < colors.Length; i++)
                {
                    if (string.IsNullOrEmpty(colors[i]))
                    {
                        screenButtons[i].Visibility = Visibility.Collapsed;
                        continue;
                    }
                    // Substring(0, 7) takes the text colour before the separator and Substring(8)
                    // takes everything after it. For "#FFFFFF_#1967FF" that gives "#FFFFFF" and
                    // "#1967FF". A non-empty slot shorter than eight characters throws here.
                    screenButtons[i].Foreground = (Brush)brushConverter.ConvertFromString(colors[i].Substring(0, 7));
                    screenButtons[i].Background = (Brush)brushConverter.ConvertFromString(colors[i].Substring(8));
                    // Visible is set again for filled slots, so a button collapsed for an empty
                    // slot on an earlier call reappears once its slot holds a colour.
                    screenButtons[i].Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Maps a screen number to its zone list. Any value other than 0 or 1 yields
        /// dualModelItems2.
        /// </summary>
        private List<ModelTypeItem> zoneItems(int screen)
        {
            return screen == 0 ? modelItems : screen == 1 ? dualModelItems1 : dualModelItems2;
        }

        /// <summary>
        /// 显示区域内容: shows the stored content of a zone in its editor. screen 0 is the single
        /// screen, 1 and 2 the dual screens; zone is 1 to 3. The values are read before the editor
        /// opens, because its handlers write every control change back into the current zone.
        /// </summary>
        private void setValueFunction(int screen, int zone)
        {
            // zone is 1-based, so zone 3 reads index 2. The list must hold that entry and the
            // entry a non-null ConentItem; selectZone checks this before calling.
            LayoutContentItem content = zoneItems(screen)[zone - 1].ConentItem;
            // The current screen and zone are set before any control changes, so handlers that
            // fire while the editor is filled write into this same zone.
            recordWhichAddBtn = screen;
            recordWhichZone = zone;
            // The screen is first reset to its empty state, which hides panels of other content
            // types before the matching editor is shown.
            ClearContenView();
            if (content.type == LayouType.文本)
            {
                string text = content.TextContent, textColor = content.TextTextColor, backgroundColor = content.TextBackgroundColor;
                int size = content.TextSize, speed = content.TextSpeed, animated = content.TextAnimated;
                // Passing 1 skips ShowContenTextView's default reset. historyColor is called again
                // so the presets are current before the stored colours are applied.
                ShowContenTextView(1);
                historyColor();
                // new[] { ... }[screen] picks the given screen's control: index 0 is the single
                // screen, 1 the first dual screen and 2 the second. A screen outside 0 to 2 throws
                // IndexOutOfRangeException.
                new[] { speedComboBox, dualSpeedComboBox, dualSpeed2ComboBox }[screen].SelectedIndex = speed;
                new[] { animatedComboBox, dualAnimatedComboBox, dualAnimated2ComboBox }[screen].SelectedIndex = animated;
                new[] { textSizeTextBox, dualTextSizeTextBox, dualTextSize2TextBox }[screen].Text = size.ToString();
                new[] { contentTextBox, dualContentTextBox, dualContent2TextBox }[screen].Text = text;
                Button colorButton = new[] { textBackgroundColorButton, dualTextBackgroundColorButton, dualTextBackgroundColor2Button }[screen];
                // The stored colours are strings that BrushConverter parses, such as "#FF1967FF".
                // The same strings are handed to the colour pickers.
                colorButton.Foreground = (Brush)new BrushConverter().ConvertFromString(textColor);
                colorButton.Background = (Brush)new BrushConverter().ConvertFromString(backgroundColor);
                new[] { textColorCanvas, dualTextColorCanvas, dualText2ColorCanvas }[screen].HexString = textColor;
                new[] { backgroundColorCanvas, dualBackgroundColorCanvas, dualBackground2ColorCanvas }[screen].HexString = backgroundColor;
            }
            else if (content.type == LayouType.媒体)
            {
                // The media values are copied before ShowContenMediaView for the same reason as
                // the text values: later control changes can overwrite the zone.
                int animated = content.MediaAnimated, speed = content.MediaSpeed;
                bool mute = content.MediaMute;
                ShowContenMediaView();
                new[] { directionComboBox, dualDirectionComboBox, dualDirection2ComboBox }[screen].SelectedIndex = animated;
                // The speed labels begin with their number of seconds.
                ComboBox speedBox = new[] { mSpeedComboBox, dualmSpeedComboBox, dualmSpeed2ComboBox }[screen];
                // Every option is tested and the last match wins. Matching the number plus a space
                // keeps speed 1 from picking a label that begins "10 ". If no label matches, the
                // previous selection stays.
                foreach (ComboBoxItem option in speedBox.Items)
                {
                    if (option.Content.ToString().StartsWith(speed + " "))
                    {
                        speedBox.SelectedItem = option;
                    }
                }
                // Setting IsChecked from code raises no Click, so the mute handler does not run
                // and MediaMute keeps the value read above.
                new[] { muteCheckBox, dualMuteCheckBox, dualMute2CheckBox }[screen].IsChecked = mute;
                // Writing the saved animation and speed back replaces whatever the
                // SelectionChanged handlers stored while the combo boxes were being set. This
                // leaves the zone as it was read.
                content.MediaAnimated = animated;
                content.MediaSpeed = speed;
                showMediaRows(content.MediaContent);
            }
            else if (content.type == LayouType.网页)
            {
                string link = content.WebContent;
                // Once the link box has had focus, setting its text below runs its TextChanged
                // handler. That handler reports the link to the main window and stores the same
                // link back.
                ShowContenWebView();
                new[] { linkTextBox, dualLinkTextBox, dualLink2TextBox }[screen].Text = link;
            }
        }

        /// <summary>
        /// 选择区域: the clicked row's zone becomes the current one, on the screen whose list holds
        /// it, and its content or the empty editor is shown.
        /// </summary>
        private void FirstItemGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            selectZone((FrameworkElement)sender);
        }

        /// <summary>
        /// Checking a row's radio button selects its zone, the same as clicking the row.
        /// </summary>
        private void ModelTypeItemRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            selectZone((FrameworkElement)sender);
        }

        private void selectZone(FrameworkElement row)
        {
            // The row's DataContext is its ModelTypeItem; a row bound to anything else is ignored.
            ModelTypeItem item = row.DataContext as ModelTypeItem;
            // The rows of a hidden list are checked as they are built; only the list in view
            // changes the current zone.
            if (item == null || !row.IsVisible)
            {
                return;
            }
            // The screen is found from the list that holds the item. An item in neither of the
            // first two lists is treated as belonging to the second dual screen.
            recordWhichAddBtn = modelItems.Contains(item) ? 0 : dualModelItems1.Contains(item) ? 1 : 2;
            // ModelTypeIndex holds the zone number as text, so "2" gives zone 2 and list index 1.
            // int.Parse throws if the text is not a number.
            recordWhichZone = int.Parse(item.ModelTypeIndex);
            // A zone without content shows its screen's empty editor. The current screen and zone
            // already point at it, so the next edit goes to this zone.
            if (item.ConentItem != null)
            {
                setValueFunction(recordWhichAddBtn, recordWhichZone);
            }
            else
            {
                ClearContenView();
            }
        }
    }
}
