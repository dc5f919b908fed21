/*
 * Lets the user add, delete and style text content for the zones of a single-screen or dual-screen
 * layout, and writes every setting straight into the model item of the selected zone. The shared
 * field recordWhichZone picks the zone for all handlers: 1, 2 and 3 map to list indexes 0, 1 and
 * 2, and any other value writes nothing. Single-screen controls write to modelItems, screen-1 dual
 * controls to dualModelItems1 and screen-2 dual controls to dualModelItems2, each with its own
 * size, speed, animation, content and colour controls. Each text-size box runs through three
 * stages: keystroke filtering, range hints while typing, then a commit or a reset to 48 on lost
 * focus. Colour handlers skip their first call through an init flag and store colours as "#RRGGBB"
 * after stripping the alpha pair from the brush string.
 */
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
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
        /// 添加双屏内容
        /// </summary>
        private void dualAddButton_Click(object sender, RoutedEventArgs e)
        {
            // The HDMI1 radio button decides which screen the add applies to; when it is not
            // checked, everything below works on screen 2 (dualModeTypeTemp2 and dualModelItems2)
            // instead of screen 1.
            if(hdmi1RadioButton.IsChecked == true)
            {
                // Records screen 1 as the source of the add, so the content dialog and the delete
                // dialogs opened later get 1 as whichAddButton.
                recordWhichAddBtn = 1;

                //16:9 横屏 第1种和第2种的情况。 推荐在第3个中显示 竖屏区域2直接添加内容
                if (dualModeTypeTemp1 == "16_9_H_1" || dualModeTypeTemp1 == "16_9_H_2" || dualModeTypeTemp1 == "9_16_V_2")
                {
                    // For these three mode strings, zone 3 skips the type dialog and gets a text
                    // item right away; any other zone still opens ContentTypeDialog so the user
                    // can choose a type.
                    if (recordWhichZone == 3)
                    {
                        recordWhichZone = 3;
                        // Replaces the whole content item of index 2, so any earlier content in
                        // zone 3 of screen 1 is dropped; the list must hold at least three items.
                        // The 48 passed here is the same value the size boxes fall back to.
                        dualModelItems1[2].ConentItem = new EntityItem.LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
                        // After the zone holds a text item, the text editing view is shown, called
                        // with 0 as on every direct-add path in this method.
                        ShowContenTextView(0);
                    }
                    else
                    {
                        // The dialog gets the screen and zone numbers before ShowDialog, so it
                        // opens already knowing which screen and zone the add is for.
                        Dialog.ContentTypeDialog contentTypeDialog = new Dialog.ContentTypeDialog();
                        contentTypeDialog.whichAddButton = recordWhichAddBtn;
                        contentTypeDialog.whichZoneNum = recordWhichZone;
                        contentTypeDialog.ShowDialog();
                    }
                }
                //16:9 横屏 第3种和第4种的情况。 推荐在第1个中显示 横屏区域1直接添加内容
                else if (dualModeTypeTemp1 == "16_9_H_3" || dualModeTypeTemp1 == "16_9_H_4" || dualModeTypeTemp1 == "9_16_V_3")
                {
                    // For this second group of mode strings the direct-text zone is 1 instead of
                    // 3, and it writes to index 0 of the list.
                    if (recordWhichZone == 1)
                    {
                        recordWhichZone = 1;
                        // Overwrites index 0 with a fresh text item using the same default
                        // arguments as the zone-3 case, so screen 1 needs at least one item in its
                        // list.
                        dualModelItems1[0].ConentItem = new EntityItem.LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
                        ShowContenTextView(0);
                    }
                    else
                    {
                        Dialog.ContentTypeDialog contentTypeDialog = new Dialog.ContentTypeDialog();
                        contentTypeDialog.whichAddButton = recordWhichAddBtn;
                        contentTypeDialog.whichZoneNum = recordWhichZone;
                        contentTypeDialog.ShowDialog();
                    }
                }
                else
                {
                    // Any mode string outside the two groups, including an empty or unset one,
                    // always goes through the type dialog whatever the zone.
                    Dialog.ContentTypeDialog contentTypeDialog = new Dialog.ContentTypeDialog();
                    contentTypeDialog.whichAddButton = recordWhichAddBtn;
                    contentTypeDialog.whichZoneNum = recordWhichZone;
                    contentTypeDialog.ShowDialog();
                }
            }
            else
            {
                // Screen 2 path: mirrors the screen-1 branch step for step but reads
                // dualModeTypeTemp2 and writes dualModelItems2, and passes 2 as whichAddButton to
                // the dialogs.
                recordWhichAddBtn = 2;

                //16:9 横屏 第1种和第2种的情况。 推荐在第3个中显示 竖屏区域2直接添加内容
                if (dualModeTypeTemp2 == "16_9_H_1" || dualModeTypeTemp2 == "16_9_H_2" || dualModeTypeTemp2 == "9_16_V_2")
                {
                    if (recordWhichZone == 3)
                    {
                        recordWhichZone = 3;
                        // Same direct text item as on screen 1, stored in index 2 of the screen-2
                        // list.
                        dualModelItems2[2].ConentItem = new EntityItem.LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
                        ShowContenTextView(0);
                    }
                    else
                    {
                        Dialog.ContentTypeDialog contentTypeDialog = new Dialog.ContentTypeDialog();
                        contentTypeDialog.whichAddButton = recordWhichAddBtn;
                        contentTypeDialog.whichZoneNum = recordWhichZone;
                        contentTypeDialog.ShowDialog();
                    }
                }
                //16:9 横屏 第3种和第4种的情况。 推荐在第1个中显示 横屏区域1直接添加内容
                else if (dualModeTypeTemp2 == "16_9_H_3" || dualModeTypeTemp2 == "16_9_H_4" || dualModeTypeTemp2 == "9_16_V_3")
                {
                    if (recordWhichZone == 1)
                    {
                        recordWhichZone = 1;
                        // Same direct text item stored in index 0 of the screen-2 list.
                        dualModelItems2[0].ConentItem = new EntityItem.LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
                        ShowContenTextView(0);
                    }
                    else
                    {
                        Dialog.ContentTypeDialog contentTypeDialog = new Dialog.ContentTypeDialog();
                        contentTypeDialog.whichAddButton = recordWhichAddBtn;
                        contentTypeDialog.whichZoneNum = recordWhichZone;
                        contentTypeDialog.ShowDialog();
                    }
                }
                else
                {
                    // Fallback for unmatched screen-2 modes, identical to the screen-1 fallback
                    // apart from the button number it passes.
                    Dialog.ContentTypeDialog contentTypeDialog = new Dialog.ContentTypeDialog();
                    contentTypeDialog.whichAddButton = recordWhichAddBtn;
                    contentTypeDialog.whichZoneNum = recordWhichZone;
                    contentTypeDialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 单屏删除内容
        /// </summary>
        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            // The delete dialog is built with an empty string and gets the last add button and
            // zone recorded on this page, so it acts on whichever screen and zone were chosen most
            // recently, even from a dual-screen action.
            Dialog.DeleteProjectDialog deleteProjectDialog = new Dialog.DeleteProjectDialog("");
            deleteProjectDialog.whichAddButton = recordWhichAddBtn;
            deleteProjectDialog.whichZoneNum = recordWhichZone;
            deleteProjectDialog.ShowDialog();
        }

        /// <summary>
        /// 双屏删除内容
        /// </summary>
        private void dualDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Same setup as the single-screen delete; the two dual delete buttons pass the shared
            // recordWhichAddBtn rather than a fixed screen number.
            Dialog.DeleteProjectDialog deleteProjectDialog = new Dialog.DeleteProjectDialog("");
            deleteProjectDialog.whichAddButton = recordWhichAddBtn;
            deleteProjectDialog.whichZoneNum = recordWhichZone;
            deleteProjectDialog.ShowDialog();
        }

        /// <summary>
        /// 双屏删除内容
        /// </summary>
        private void dualDelete2Button_Click(object sender, RoutedEventArgs e)
        {
            // The screen-2 delete button is wired the same way, so recordWhichAddBtn, not the
            // button clicked, tells the dialog which screen is meant.
            Dialog.DeleteProjectDialog deleteProjectDialog = new Dialog.DeleteProjectDialog("");
            deleteProjectDialog.whichAddButton = recordWhichAddBtn;
            deleteProjectDialog.whichZoneNum = recordWhichZone;
            deleteProjectDialog.ShowDialog();
        }


        /// <summary>
        /// 只能输入数字
        /// </summary>
        private void textSizeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of one or more characters that are not ASCII digits, so
            // typed input such as "5" passes and "a", "-" or a space is rejected.
            Regex re1 = new Regex("[^0-9]+");
            // Marking the event handled stops the character from reaching the box; input that does
            // not come through this event, such as a paste, is left to the TextChanged and
            // LostFocus checks.
            e.Handled = re1.IsMatch(e.Text);
        }

        /// <summary>
        /// 只能输入24-160
        /// </summary>
        private void textSizeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // For empty text, or text that is not a whole number such as a space or a pasted word,
            // the hint visibility is left as it was. The range check only runs on a number.
            if(int.TryParse(textSizeTextBox.Text, out int size))
            {
                // Example: typing "20" shows only the too-small text, "200" shows only the
                // too-large text, and "48" shows the normal hint, so exactly one of the three is
                // visible after any numeric input.
                if (size < 24)
                {
                    textblockHint.Visibility = Visibility.Collapsed;
                    textblockBig.Visibility = Visibility.Collapsed;
                    textblockSmall.Visibility = Visibility.Visible;
                }
                else if (size > 160)
                {
                    textblockHint.Visibility = Visibility.Collapsed;
                    textblockBig.Visibility = Visibility.Visible;
                    textblockSmall.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Both bounds are inclusive: 24 and 160 fall through to this branch and show
                    // the normal hint.
                    textblockHint.Visibility = Visibility.Visible;
                    textblockBig.Visibility = Visibility.Collapsed;
                    textblockSmall.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 完成输入 不为空 24-160之间 统一赋值给文本特效
        /// </summary>
        private void textSizeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Empty, non-numeric or out-of-range text is reset to 48 when the box loses focus.
            if(!int.TryParse(textSizeTextBox.Text, out int size)
                || size < 24
                || size > 160)
            {
                // Writing the box text raises TextChanged, which then shows the normal hint
                // because 48 lies inside the range.
                textSizeTextBox.Text = "48";
                // Index 2 is the combo entry paired with the 48 fallback. Setting it raises
                // SelectionChanged only if the index actually changes, so that handler is run
                // here too, to store the size when the index was already 2.
                textSizeComboBox.SelectedIndex = 2;
                // The handler never reads its event-args parameter, so passing null is allowed; it
                // copies the selected item's content back into the box and stores it as the zone's
                // size.
                textSizeComboBox_SelectionChanged(textSizeComboBox, null);
            }
            else
            {
                // An empty model list skips the store, so a valid size typed before any zone
                // exists stays only in the text box.
                if(modelItems.Count > 0)
                {
                    // Zones 1, 2 and 3 map to indexes 0, 1 and 2; the list must hold enough items
                    // for the chosen zone.
                    if (recordWhichZone == 1)
                    {
                        // The text already parsed as size above, so int.Parse here gives the same
                        // value and cannot fail.
                        modelItems[0].ConentItem.TextSize = int.Parse(textSizeTextBox.Text);
                    }
                    else if(recordWhichZone == 2)
                    {
                        modelItems[1].ConentItem.TextSize = int.Parse(textSizeTextBox.Text);
                    }
                    else if(recordWhichZone == 3)
                    {
                        modelItems[2].ConentItem.TextSize = int.Parse(textSizeTextBox.Text);
                    }
                }
            }
        }

        /// <summary>
        /// 文本尺寸发生改变 也即 进行赋值
        /// </summary>
        private void textSizeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item is cast to ComboBoxItem, so the combo's entries must be
            // ComboBoxItem elements and one must be selected when this runs.
            ComboBoxItem temp = (ComboBoxItem)textSizeComboBox.SelectedItem;
            if (temp.Content != null)
            {
                // Copying the item's content into the text box keeps the typed and the picked size
                // in step; setting it raises TextChanged and updates the range hints.
                textSizeTextBox.Text = temp.Content.ToString();
            }
            if (modelItems.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // The size comes from the text box rather than the item, so the box must hold
                    // an integer at this point; an item whose content does not parse as a number
                    // would make int.Parse throw.
                    modelItems[0].ConentItem.TextSize = int.Parse(textSizeTextBox.Text);
                }
                else if (recordWhichZone == 2)
                {
                    modelItems[1].ConentItem.TextSize = int.Parse(textSizeTextBox.Text);
                }
                else if (recordWhichZone == 3)
                {
                    modelItems[2].ConentItem.TextSize = int.Parse(textSizeTextBox.Text);
                }
            }
        }

        /// <summary>
        /// 文本速度改变 进行赋值
        /// </summary>
        private void speedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The chosen entry's content is shown in the text block, while the model gets only the
            // index.
            ComboBoxItem temp = (ComboBoxItem)speedComboBox.SelectedItem;
            if (temp.Content != null)
            {
                speedTextBlock.Text = temp.Content.ToString();
            }
            if (modelItems.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // The stored speed is the item's position in the list, not its label, so
                    // reordering the combo's items changes what a stored value means.
                    modelItems[0].ConentItem.TextSpeed = speedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 2)
                {
                    modelItems[1].ConentItem.TextSpeed = speedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 3)
                {
                    modelItems[2].ConentItem.TextSpeed = speedComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 图文动画改变 进行赋值
        /// </summary>
        private void animatedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Works like the speed handler: the label goes to the text block and the selected
            // index is what gets stored.
            ComboBoxItem temp = (ComboBoxItem)animatedComboBox.SelectedItem;
            if (temp.Content != null)
            {
                animatedTextBlock.Text = temp.Content.ToString();
            }
            if (modelItems.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // As with speed, the animation is stored as a position in the combo's item
                    // list.
                    modelItems[0].ConentItem.TextAnimated = animatedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 2)
                {
                    modelItems[1].ConentItem.TextAnimated = animatedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 3)
                {
                    modelItems[2].ConentItem.TextAnimated = animatedComboBox.SelectedIndex;
                }
            }
        }


        /// <summary>
        /// 文本框 设置文本赋值标记
        /// </summary>
        private void contentTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            //点到了文本框内容后 才开始允许赋值的逻辑的执行
            contentTextChangeTag = true;
        }

        /// <summary>
        /// 内容发生改变则进行赋值操作
        /// </summary>
        private void contentTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //只有点击了文本输入框后 才允许赋值
            if (contentTextChangeTag)
            {
                //文本框不为空时
                if (contentTextBox.Text != "")
                {
                    //执行委托
                    mainWindowNextButtonDelegate(contentTextBox.Text);

                    //赋值操作 依据对应的区域来
                    if (recordWhichZone == 1)
                    {
                        // This is reached only after the box has had focus once and only for
                        // non-empty text; both branches pass the current text to the main window
                        // delegate, but empty text is never written, so clearing the box leaves
                        // the last non-empty content in the zone's item.
                        modelItems[0].ConentItem.TextContent = contentTextBox.Text;
                    }
                    else if (recordWhichZone == 2)
                    {
                        modelItems[1].ConentItem.TextContent = contentTextBox.Text;
                    }
                    else if (recordWhichZone == 3)
                    {
                        modelItems[2].ConentItem.TextContent = contentTextBox.Text;
                    }
                }
                //文本框为空时
                else
                {
                    //执行委托 无输入内容则不能执行下一步操作
                    mainWindowNextButtonDelegate(contentTextBox.Text);
                }
            }
        }

        /// <summary>
        /// 设置文字颜色值发生变化时 进行赋值
        /// </summary>
        private void textColorCanvas_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // The first call after the flag was cleared is skipped, so the event raised when the
            // page opens does not overwrite the zone's stored text colour.
            if (initColorText)  //进入页面时 必自动触发事件 tab键盘也会触发
            {
                //16进制颜色代码转换成颜色值
                BrushConverter brushConverter = new BrushConverter();
                // SelectedColor is read through .Value, so this runs on the assumption that the
                // canvas holds a colour; its string form is "#AARRGGBB", which BrushConverter
                // turns into a solid brush.
                Brush brush = (Brush)brushConverter.ConvertFromString(textColorCanvas.SelectedColor.Value.ToString());
                // The preview button's foreground shows the text colour, and its brush string is
                // the source of the stored value below.
                textBackgroundColorButton.Foreground = brush;

                if (recordWhichZone == 1)
                {
                    // The brush string has the form "#AARRGGBB"; Substring(3) removes "#" and the
                    // two alpha digits and "#" is put back, so "#FF1967FF" is stored as "#1967FF"
                    // and any alpha is dropped.
                    modelItems[0].ConentItem.TextTextColor = "#" + textBackgroundColorButton.Foreground.ToString().Substring(3);
                }
                else if (recordWhichZone == 2)
                {
                    modelItems[1].ConentItem.TextTextColor = "#" + textBackgroundColorButton.Foreground.ToString().Substring(3);
                }
                else if (recordWhichZone == 3)
                {
                    modelItems[2].ConentItem.TextTextColor = "#" + textBackgroundColorButton.Foreground.ToString().Substring(3);
                }
            }
            // Set after the check, so the first call only arms the flag and every later change is
            // stored.
            initColorText = true;
        }

        /// <summary>
        /// 设置提示框颜色值发生变化时 进行赋值
        /// </summary>
        private void backgroundColorCanvas_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // Same one-call skip as the text colour, using its own flag so the two canvases are
            // armed separately.
            if (initColorBack) //进入页面时 必自动触发事件 tab键盘也会触发
            {
                //16进制颜色代码转换成颜色值
                BrushConverter brushConverter = new BrushConverter();
                // As for the text colour, SelectedColor must be non-null because .Value is read
                // without a check.
                Brush brush = (Brush)brushConverter.ConvertFromString(backgroundColorCanvas.SelectedColor.Value.ToString());
                textBackgroundColorButton.Background = brush;

                if (recordWhichZone == 1)
                {
                    // Same trim as the text colour: "#FF336699" becomes "#336699", so only the RGB
                    // part of the background is stored.
                    modelItems[0].ConentItem.TextBackgroundColor = "#" + textBackgroundColorButton.Background.ToString().Substring(3);
                }
                else if (recordWhichZone == 2)
                {
                    modelItems[1].ConentItem.TextBackgroundColor = "#" + textBackgroundColorButton.Background.ToString().Substring(3);
                }
                else if (recordWhichZone == 3)
                {
                    modelItems[2].ConentItem.TextBackgroundColor = "#" + textBackgroundColorButton.Background.ToString().Substring(3);
                }
            }
            // Arms background-colour storing for every later change on this canvas.
            initColorBack = true;
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempColor1Button_Click(object sender, RoutedEventArgs e)
        {
            // Copies both brushes of the preset button onto the preview button, so the preview
            // shows the preset's text and background together.
            textBackgroundColorButton.Foreground = tempColor1Button.Foreground;
            textBackgroundColorButton.Background = tempColor1Button.Background;
            // The canvases get the brushes' string forms, "#AARRGGBB" for a solid colour brush;
            // the model items are not written here directly, only the preview button and the two
            // canvases change.
            textColorCanvas.HexString = tempColor1Button.Foreground.ToString();
            backgroundColorCanvas.HexString = tempColor1Button.Background.ToString();
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempColor2Button_Click(object sender, RoutedEventArgs e)
        {
            textBackgroundColorButton.Foreground = tempColor2Button.Foreground;
            textBackgroundColorButton.Background = tempColor2Button.Background;
            textColorCanvas.HexString = tempColor2Button.Foreground.ToString();
            backgroundColorCanvas.HexString = tempColor2Button.Background.ToString();
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempColor3Button_Click(object sender, RoutedEventArgs e)
        {
            textBackgroundColorButton.Foreground = tempColor3Button.Foreground;
            textBackgroundColorButton.Background = tempColor3Button.Background;
            textColorCanvas.HexString = tempColor3Button.Foreground.ToString();
            backgroundColorCanvas.HexString = tempColor3Button.Background.ToString();
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempColor4Button_Click(object sender, RoutedEventArgs e)
        {
            textBackgroundColorButton.Foreground = tempColor4Button.Foreground;
            textBackgroundColorButton.Background = tempColor4Button.Background;
            textColorCanvas.HexString = tempColor4Button.Foreground.ToString();
            backgroundColorCanvas.HexString = tempColor4Button.Background.ToString();
        }

        /// <summary>
        /// 只能输入数字
        /// </summary>
        private void dualTextSizeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same digit-only filter as the single-screen size box, here for the screen-1 dual
            // box.
            Regex re1 = new Regex("[^0-9]+");
            e.Handled = re1.IsMatch(e.Text);
        }

        /// <summary>
        /// 只能输入24-160
        /// </summary>
        private void dualTextSizeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or non-numeric text leaves the screen-1 hints untouched, and 24 to 160
            // inclusive counts as valid.
            if (int.TryParse(dualTextSizeTextBox.Text, out int size))
            {
                // Screen-1 dual hints: for example, 23 shows the too-small text and 161 the
                // too-large text.
                if (size < 24)
                {
                    dualTextblockHint.Visibility = Visibility.Collapsed;
                    dualTextblockBig.Visibility = Visibility.Collapsed;
                    dualTextblockSmall.Visibility = Visibility.Visible;
                }
                else if (size > 160)
                {
                    dualTextblockHint.Visibility = Visibility.Collapsed;
                    dualTextblockBig.Visibility = Visibility.Visible;
                    dualTextblockSmall.Visibility = Visibility.Collapsed;
                }
                else
                {
                    dualTextblockHint.Visibility = Visibility.Visible;
                    dualTextblockBig.Visibility = Visibility.Collapsed;
                    dualTextblockSmall.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 完成输入 不为空 24-160之间 统一赋值给文本特效
        /// </summary>
        private void dualTextSizeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // These are the screen-1 dual-mode size rules: empty, non-numeric or out-of-range text
            // falls back to 48 and combo index 2, whose handler stores it.
            if (!int.TryParse(dualTextSizeTextBox.Text, out int size)
               || size < 24
               || size > 160)
            {
                // Writing 48 raises this box's TextChanged, which resets the screen-1 hints to the
                // normal one.
                dualTextSizeTextBox.Text = "48";
                dualTextSizeComboBox.SelectedIndex = 2;
                // The handler ignores its event-args parameter, so null is passed on purpose; it
                // stores the size even when index 2 was already selected and no SelectionChanged
                // event fires.
                dualTextSizeComboBox_SelectionChanged(dualTextSizeComboBox, null);
            }
            else
            {
                // Screen-1 sizes go only to dualModelItems1; an empty list skips the store.
                if (dualModelItems1.Count > 0)
                {
                    if (recordWhichZone == 1)
                    {
                        // Same zone-to-index mapping as the single-screen version; int.Parse sees
                        // text that already parsed above.
                        dualModelItems1[0].ConentItem.TextSize = int.Parse(dualTextSizeTextBox.Text);
                    }
                    else if (recordWhichZone == 2)
                    {
                        dualModelItems1[1].ConentItem.TextSize = int.Parse(dualTextSizeTextBox.Text);
                    }
                    else if (recordWhichZone == 3)
                    {
                        dualModelItems1[2].ConentItem.TextSize = int.Parse(dualTextSizeTextBox.Text);
                    }
                }
            }
        }

        /// <summary>
        /// 文本尺寸发生改变 也即 进行赋值
        /// </summary>
        private void dualTextSizeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same cast as the single-screen combo: the screen-1 dual size combo must contain
            // ComboBoxItem entries and have a selection.
            ComboBoxItem temp = (ComboBoxItem)dualTextSizeComboBox.SelectedItem;
            if (temp.Content != null)
            {
                dualTextSizeTextBox.Text = temp.Content.ToString();
            }
            if (dualModelItems1.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // The box text, refreshed from the item just above when its content is set,
                    // must be an integer for int.Parse to succeed.
                    dualModelItems1[0].ConentItem.TextSize = int.Parse(dualTextSizeTextBox.Text);
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems1[1].ConentItem.TextSize = int.Parse(dualTextSizeTextBox.Text);
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems1[2].ConentItem.TextSize = int.Parse(dualTextSizeTextBox.Text);
                }
            }
        }

        /// <summary>
        /// 文本速度改变 进行赋值
        /// </summary>
        private void dualSpeedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows the chosen speed label on screen 1 and stores the selected index for the zone.
            ComboBoxItem temp = (ComboBoxItem)dualSpeedComboBox.SelectedItem;
            if (temp.Content != null)
            {
                dualSpeedTextBlock.Text = temp.Content.ToString();
            }
            if (dualModelItems1.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // Index, not label, is stored, as in the single-screen speed handler.
                    dualModelItems1[0].ConentItem.TextSpeed = dualSpeedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems1[1].ConentItem.TextSpeed = dualSpeedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems1[2].ConentItem.TextSpeed = dualSpeedComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 图文动画改变 进行赋值
        /// </summary>
        private void dualAnimatedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Screen-1 animation: the label goes to the text block and the selected index is
            // stored.
            ComboBoxItem temp = (ComboBoxItem)dualAnimatedComboBox.SelectedItem;
            if (temp.Content != null)
            {
                dualAnimatedTextBlock.Text = temp.Content.ToString();
            }
            if (dualModelItems1.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // Writes the selected index into the zone's item on screen 1.
                    dualModelItems1[0].ConentItem.TextAnimated = dualAnimatedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems1[1].ConentItem.TextAnimated = dualAnimatedComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems1[2].ConentItem.TextAnimated = dualAnimatedComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 文本框 设置文本赋值标记
        /// </summary>
        private void dualContentTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            //点到了文本框内容后 才开始允许赋值的逻辑的执行
            dualContentTextChangeTag = true;
        }

        /// <summary>
        /// 内容发生改变则进行赋值操作
        /// </summary>
        private void dualContentTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //只有点击了文本输入框后 才允许赋值
            if (dualContentTextChangeTag)
            {
                //文本框不为空时
                if (dualContentTextBox.Text != "")
                {
                    //执行委托
                    mainWindowNextButtonDelegate(dualContentTextBox.Text);

                    //赋值操作 依据对应的区域来
                    if (recordWhichZone == 1)
                    {
                        // Guarded by its own focus flag, separate from the single-screen and
                        // screen-2 boxes; empty text only goes to the delegate and leaves the
                        // stored content unchanged.
                        dualModelItems1[0].ConentItem.TextContent = dualContentTextBox.Text;
                    }
                    else if (recordWhichZone == 2)
                    {
                        dualModelItems1[1].ConentItem.TextContent = dualContentTextBox.Text;
                    }
                    else if (recordWhichZone == 3)
                    {
                        dualModelItems1[2].ConentItem.TextContent = dualContentTextBox.Text;
                    }
                }
                //文本框为空时
                else
                {
                    //执行委托 无输入内容则不能执行下一步操作
                    mainWindowNextButtonDelegate(dualContentTextBox.Text);
                }
            }
        }

        /// <summary>
        /// 设置文字颜色值发生变化时 进行赋值
        /// </summary>
        private void dualTextColorCanvas_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // Screen 1 has its own text-colour flag, so the first call on this canvas is skipped
            // independently of the other canvases.
            if (initColorText1)  //进入页面时 必自动触发事件 tab键盘也会触发
            {
                //16进制颜色代码转换成颜色值
                BrushConverter brushConverter = new BrushConverter();
                // Converts the "#AARRGGBB" string of the selected colour into a brush; the canvas
                // must hold a colour for .Value to work.
                Brush brush = (Brush)brushConverter.ConvertFromString(dualTextColorCanvas.SelectedColor.Value.ToString());
                dualTextBackgroundColorButton.Foreground = brush;

                if (recordWhichZone == 1)
                {
                    // The alpha pair is stripped as elsewhere, so "#FFFFFFFF" is stored as
                    // "#FFFFFF".
                    dualModelItems1[0].ConentItem.TextTextColor = "#" + dualTextBackgroundColorButton.Foreground.ToString().Substring(3);
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems1[1].ConentItem.TextTextColor = "#" + dualTextBackgroundColorButton.Foreground.ToString().Substring(3);
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems1[2].ConentItem.TextTextColor = "#" + dualTextBackgroundColorButton.Foreground.ToString().Substring(3);
                }
            }
            // Arms the screen-1 text-colour canvas for every later change.
            initColorText1 = true;
        }

        /// <summary>
        /// 设置提示框颜色值发生变化时 进行赋值
        /// </summary>
        private void dualBackgroundColorCanvas_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // Screen-1 background colour uses its own flag with the same skip-first-call rule.
            if (initColorBack1) //进入页面时 必自动触发事件 tab键盘也会触发
            {
                //16进制颜色代码转换成颜色值
                BrushConverter brushConverter = new BrushConverter();
                Brush brush = (Brush)brushConverter.ConvertFromString(dualBackgroundColorCanvas.SelectedColor.Value.ToString());
                dualTextBackgroundColorButton.Background = brush;

                if (recordWhichZone == 1)
                {
                    // Stores the background as "#RRGGBB" after the same Substring(3) trim of the
                    // brush string.
                    dualModelItems1[0].ConentItem.TextBackgroundColor = "#" + dualTextBackgroundColorButton.Background.ToString().Substring(3);
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems1[1].ConentItem.TextBackgroundColor = "#" + dualTextBackgroundColorButton.Background.ToString().Substring(3);
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems1[2].ConentItem.TextBackgroundColor = "#" + dualTextBackgroundColorButton.Background.ToString().Substring(3);
                }
            }
            // Arms the screen-1 background canvas after its first call.
            initColorBack1 = true;
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempDualColor1Button_Click(object sender, RoutedEventArgs e)
        {
            // Presets for screen 1 update only screen-1 controls: the preview button and the two
            // screen-1 canvases.
            dualTextBackgroundColorButton.Foreground = tempDualColor1Button.Foreground;
            dualTextBackgroundColorButton.Background = tempDualColor1Button.Background;
            // The canvases get the preset brushes' strings; the model items are not written in
            // this handler.
            dualTextColorCanvas.HexString = tempDualColor1Button.Foreground.ToString();
            dualBackgroundColorCanvas.HexString = tempDualColor1Button.Background.ToString();
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempDualColor2Button_Click(object sender, RoutedEventArgs e)
        {
            dualTextBackgroundColorButton.Foreground = tempDualColor2Button.Foreground;
            dualTextBackgroundColorButton.Background = tempDualColor2Button.Background;
            dualTextColorCanvas.HexString = tempDualColor2Button.Foreground.ToString();
            dualBackgroundColorCanvas.HexString = tempDualColor2Button.Background.ToString();
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempDualColor3Button_Click(object sender, RoutedEventArgs e)
        {
            dualTextBackgroundColorButton.Foreground = tempDualColor3Button.Foreground;
            dualTextBackgroundColorButton.Background = tempDualColor3Button.Background;
            dualTextColorCanvas.HexString = tempDualColor3Button.Foreground.ToString();
            dualBackgroundColorCanvas.HexString = tempDualColor3Button.Background.ToString();
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempDualColor4Button_Click(object sender, RoutedEventArgs e)
        {
            dualTextBackgroundColorButton.Foreground = tempDualColor4Button.Foreground;
            dualTextBackgroundColorButton.Background = tempDualColor4Button.Background;
            dualTextColorCanvas.HexString = tempDualColor4Button.Foreground.ToString();
            dualBackgroundColorCanvas.HexString = tempDualColor4Button.Background.ToString();
        }


        /// <summary>
        /// 只能输入数字
        /// </summary>
        private void dualTextSize2TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Digit-only filter for the screen-2 size box, same pattern as the other two.
            Regex re1 = new Regex("[^0-9]+");
            e.Handled = re1.IsMatch(e.Text);
        }

        /// <summary>
        /// 只能输入24-160
        /// </summary>
        private void dualTextSize2TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The screen-2 hints follow the same rules: nothing changes on empty or non-numeric
            // text, and below 24 or above 160 shows the matching warning.
            if (int.TryParse(dualTextSize2TextBox.Text, out int size))
            {
                // Example on screen 2: "12" shows the too-small text and "48" the normal hint.
                if (size < 24)
                {
                    dualTextblockHint2.Visibility = Visibility.Collapsed;
                    dualTextblockBig2.Visibility = Visibility.Collapsed;
                    dualTextblockSmall2.Visibility = Visibility.Visible;
                }
                else if (size > 160)
                {
                    dualTextblockHint2.Visibility = Visibility.Collapsed;
                    dualTextblockBig2.Visibility = Visibility.Visible;
                    dualTextblockSmall2.Visibility = Visibility.Collapsed;
                }
                else
                {
                    dualTextblockHint2.Visibility = Visibility.Visible;
                    dualTextblockBig2.Visibility = Visibility.Collapsed;
                    dualTextblockSmall2.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 完成输入 不为空 24-160之间 统一赋值给文本特效
        /// </summary>
        private void dualTextSize2TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Screen-2 commit: empty, non-numeric or out-of-range text falls back to 48 and index
            // 2, and only a valid size is written into dualModelItems2.
            if (!int.TryParse(dualTextSize2TextBox.Text, out int size)
               || size < 24
               || size > 160)
            {
                // Writing 48 resets the screen-2 hints through this box's TextChanged.
                dualTextSize2TextBox.Text = "48";
                dualTextSize2ComboBox.SelectedIndex = 2;
                // Called with null event args so the size is stored even when index 2 was already
                // selected.
                dualTextSize2ComboBox_SelectionChanged(dualTextSize2ComboBox, null);
            }
            else
            {
                // An empty screen-2 list skips the store.
                if (dualModelItems2.Count > 0)
                {
                    if (recordWhichZone == 1)
                    {
                        // Zone 1 maps to index 0 of the screen-2 list; the text already parsed
                        // above, so int.Parse gives the same value.
                        dualModelItems2[0].ConentItem.TextSize = int.Parse(dualTextSize2TextBox.Text);
                    }
                    else if (recordWhichZone == 2)
                    {
                        dualModelItems2[1].ConentItem.TextSize = int.Parse(dualTextSize2TextBox.Text);
                    }
                    else if (recordWhichZone == 3)
                    {
                        dualModelItems2[2].ConentItem.TextSize = int.Parse(dualTextSize2TextBox.Text);
                    }
                }
            }
        }

        /// <summary>
        /// 文本尺寸发生改变 也即 进行赋值
        /// </summary>
        private void dualTextSize2ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The screen-2 size combo must also hold ComboBoxItem entries and have a selection for
            // this cast.
            ComboBoxItem temp = (ComboBoxItem)dualTextSize2ComboBox.SelectedItem;
            if (temp.Content != null)
            {
                dualTextSize2TextBox.Text = temp.Content.ToString();
            }
            if (dualModelItems2.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // As on the other screens, the box text must parse as an integer here.
                    dualModelItems2[0].ConentItem.TextSize = int.Parse(dualTextSize2TextBox.Text);
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems2[1].ConentItem.TextSize = int.Parse(dualTextSize2TextBox.Text);
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems2[2].ConentItem.TextSize = int.Parse(dualTextSize2TextBox.Text);
                }
            }
        }

        /// <summary>
        /// 文本速度改变 进行赋值
        /// </summary>
        private void dualSpeed2ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows the screen-2 speed label and stores the selected index.
            ComboBoxItem temp = (ComboBoxItem)dualSpeed2ComboBox.SelectedItem;
            if (temp.Content != null)
            {
                dualSpeed2TextBlock.Text = temp.Content.ToString();
            }
            if (dualModelItems2.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // The index goes into the zone's item on screen 2.
                    dualModelItems2[0].ConentItem.TextSpeed = dualSpeed2ComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems2[1].ConentItem.TextSpeed = dualSpeed2ComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems2[2].ConentItem.TextSpeed = dualSpeed2ComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 图文动画改变 进行赋值
        /// </summary>
        private void dualAnimated2ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows the screen-2 animation label and stores the selected index.
            ComboBoxItem temp = (ComboBoxItem)dualAnimated2ComboBox.SelectedItem;
            if (temp.Content != null)
            {
                dualAnimated2TextBlock.Text = temp.Content.ToString();
            }
            if (dualModelItems2.Count > 0)
            {
                if (recordWhichZone == 1)
                {
                    // The index goes into the zone's item on screen 2.
                    dualModelItems2[0].ConentItem.TextAnimated = dualAnimated2ComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems2[1].ConentItem.TextAnimated = dualAnimated2ComboBox.SelectedIndex;
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems2[2].ConentItem.TextAnimated = dualAnimated2ComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 文本框 设置文本赋值标记
        /// </summary>
        private void dualContent2TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            //点到了文本框内容后 才开始允许赋值的逻辑的执行
            dualContentText2ChangeTag = true;
        }

        /// <summary>
        /// 内容发生改变则进行赋值操作
        /// </summary>
        private void dualContent2TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //只有点击了文本输入框后 才允许赋值
            if (dualContentText2ChangeTag)
            {
                //文本框不为空时
                if (dualContent2TextBox.Text != "")
                {
                    //执行委托
                    mainWindowNextButtonDelegate(dualContent2TextBox.Text);

                    //赋值操作 依据对应的区域来
                    if (recordWhichZone == 1)
                    {
                        // Runs only after the screen-2 box has had focus once; empty text is
                        // passed to the delegate but not written, so the previous content stays.
                        dualModelItems2[0].ConentItem.TextContent = dualContent2TextBox.Text;
                    }
                    else if (recordWhichZone == 2)
                    {
                        dualModelItems2[1].ConentItem.TextContent = dualContent2TextBox.Text;
                    }
                    else if (recordWhichZone == 3)
                    {
                        dualModelItems2[2].ConentItem.TextContent = dualContent2TextBox.Text;
                    }
                }
                //文本框为空时
                else
                {
                    //执行委托 无输入内容则不能执行下一步操作
                    mainWindowNextButtonDelegate(dualContent2TextBox.Text);
                }
            }
        }

        /// <summary>
        /// 设置文字颜色值发生变化时 进行赋值
        /// </summary>
        private void dualText2ColorCanvas_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // Screen 2 keeps its own text-colour flag, so its first call is skipped independently
            // of screen 1.
            if (initColorText2)  //进入页面时 必自动触发事件 tab键盘也会触发
            {
                //16进制颜色代码转换成颜色值
                BrushConverter brushConverter = new BrushConverter();
                Brush brush = (Brush)brushConverter.ConvertFromString(dualText2ColorCanvas.SelectedColor.Value.ToString());
                dualTextBackgroundColor2Button.Foreground = brush;

                if (recordWhichZone == 1)
                {
                    // Stores the screen-2 text colour with the alpha pair stripped, for example
                    // "#FF000000" becomes "#000000".
                    dualModelItems2[0].ConentItem.TextTextColor = "#" + dualTextBackgroundColor2Button.Foreground.ToString().Substring(3);
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems2[1].ConentItem.TextTextColor = "#" + dualTextBackgroundColor2Button.Foreground.ToString().Substring(3);
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems2[2].ConentItem.TextTextColor = "#" + dualTextBackgroundColor2Button.Foreground.ToString().Substring(3);
                }
            }
            // Arms the screen-2 text-colour canvas after the first call.
            initColorText2 = true;
        }

        /// <summary>
        /// 设置提示框颜色值发生变化时 进行赋值
        /// </summary>
        private void dualBackground2ColorCanvas_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // Screen-2 background colour, same skip-first-call rule with its own flag.
            if (initColorBack2) //进入页面时 必自动触发事件 tab键盘也会触发
            {
                //16进制颜色代码转换成颜色值
                BrushConverter brushConverter = new BrushConverter();
                Brush brush = (Brush)brushConverter.ConvertFromString(dualBackground2ColorCanvas.SelectedColor.Value.ToString());
                dualTextBackgroundColor2Button.Background = brush;

                if (recordWhichZone == 1)
                {
                    // Stores the screen-2 background colour as "#RRGGBB".
                    dualModelItems2[0].ConentItem.TextBackgroundColor = "#" + dualTextBackgroundColor2Button.Background.ToString().Substring(3);
                }
                else if (recordWhichZone == 2)
                {
                    dualModelItems2[1].ConentItem.TextBackgroundColor = "#" + dualTextBackgroundColor2Button.Background.ToString().Substring(3);
                }
                else if (recordWhichZone == 3)
                {
                    dualModelItems2[2].ConentItem.TextBackgroundColor = "#" + dualTextBackgroundColor2Button.Background.ToString().Substring(3);
                }
            }
            // Arms the screen-2 background canvas after the first call.
            initColorBack2 = true;
        }

        /// <summary>
        /// 预设颜色赋值
        /// </summary>
        private void tempDualColor5Button_Click(object sender, RoutedEventArgs e)
        {
            // The screen-2 preset changes only the screen-2 preview button and canvases.
            dualTextBackgroundColor2Button.Foreground = tempDualColor5Button.Foreground;
            dualTextBackgroundColor2Button.Background = tempDualColor5Button.Background;
            // The canvases get the preset brushes' "#AARRGGBB" strings; the model items are not
            // written in this handler.
            dualText2ColorCanvas.HexString = tempDualColor5Button.Foreground.ToString();
            dualBackground2ColorCanvas.HexString = tempDualColor5Button.Background.ToString();
        }
    }
}
