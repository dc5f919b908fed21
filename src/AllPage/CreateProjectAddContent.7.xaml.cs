using akr.WPF.Controls;
using DSCreatorDuo.EntityItem;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// CreateProjectAddContent.xaml 的交互逻辑
    /// </summary>
    public partial class CreateProjectAddContent : Page
    {
        //显示遮罩
        public delegate void MaskShow();
        //隐藏遮罩
        public delegate void MaskDismiss();
        //发送层级按钮状态的数据
        public delegate void SendLayoutTemplateForEditButton(string layoutTemplate1, string layoutTemplate2);
        //发送导入文本数据
        public delegate void TxtLoadJsonSingle(List<ModelTypeItem> items);
        //发送导入文本数据
        public delegate void TxtLoadJsonDual(List<ModelTypeItem> item1, List<ModelTypeItem> item2);
        //发送创建项目数据参数
        public delegate void SendParameterToMainWindow(string projectName, List<ModelTypeItem> item1, List<ModelTypeItem> item2);
        //下一步
        public delegate void MainWindowCreateProjectNextButton(string text);
        //编辑按钮触发
        public delegate void MainWindowCreateProjectNextButtonForEditButton(bool isEditBtn);
        //多媒体计数
        public delegate void MainWindowCreateProjectNextButtonMedia(int mediaCount1, int mediaCount2);

        //页面元素, 由 InitializeComponent 建立
        private bool _contentLoaded;
        private Grid singleModeGrid, topBarGrid, projectModelGrid, emptyGrid, titleBarGrid, bottomBarGrid,
            dualModeGrid, dualTopBarGrid, dualProjectModelGrid, dualEmptyGrid, dualHDMI_14Grid, dualHDMI_20Grid,
            dualBottomBarGrid, dualTitleBarGrid, dualTitleBar2Grid;
        private Button infoButton, deleteButton, textBackgroundColorButton, tempColor1Button, tempColor2Button,
            tempColor3Button, tempColor4Button, changeLayoutButton, previewButton, addButton, dualInfoButton,
            dualChangeLayoutButton, dualPreviewButton, dualAddButton, dualDeleteButton,
            dualTextBackgroundColorButton, tempDualColor1Button, tempDualColor2Button, tempDualColor3Button,
            tempDualColor4Button, dualDelete2Button, dualTextBackgroundColor2Button, tempDualColor5Button,
            tempDualColor6Button, tempDualColor7Button, tempDualColor8Button;
        private Line singleLine1, singleLine2, dualLine1, dualLine2;
        private ListView modelListView, mediaSingleListView, dualModelListView1, dualModelListView2,
            dualMediaListView, dualMedia2ListView;
        private TextBlock contentTypeTitleText, textblockHint, textblockBig, textblockSmall, speedTextBlock,
            animatedTextBlock, directionTextBlock, mSpeedTextBlock, dualContentTypeTitleText, dualTextblockHint,
            dualTextblockBig, dualTextblockSmall, dualSpeedTextBlock, dualAnimatedTextBlock, dualDirectionTextBlock,
            dualmSpeedTextBlock, dualContentTypeTitle2Text, dualTextblockHint2, dualTextblockBig2,
            dualTextblockSmall2, dualSpeed2TextBlock, dualAnimated2TextBlock, dualDirection2TextBlock,
            dualmSpeed2TextBlock;
        private ComboBox textSizeComboBox, speedComboBox, animatedComboBox, directionComboBox, mSpeedComboBox,
            dualTextSizeComboBox, dualSpeedComboBox, dualAnimatedComboBox, dualDirectionComboBox, dualmSpeedComboBox,
            dualTextSize2ComboBox, dualSpeed2ComboBox, dualAnimated2ComboBox, dualDirection2ComboBox,
            dualmSpeed2ComboBox;
        private TextBox textSizeTextBox, contentTextBox, linkTextBox, dualTextSizeTextBox, dualContentTextBox,
            dualLinkTextBox, dualTextSize2TextBox, dualContent2TextBox, dualLink2TextBox;
        private ColorPicker textColorCanvas, backgroundColorCanvas, dualTextColorCanvas, dualBackgroundColorCanvas,
            dualText2ColorCanvas, dualBackground2ColorCanvas;
        private ScrollViewer textScrollViewer, mediaScrollViewer, linkScrollViewer, dualTextScrollViewer,
            dualMediaScrollViewer, dualLinkScrollViewer, dualText2ScrollViewer, dualMedia2ScrollViewer,
            dualLink2ScrollViewer;
        private CheckBox muteCheckBox, dualMuteCheckBox, dualMute2CheckBox;
        private RadioButton hdmi1RadioButton, hdmi2RadioButton;

        /// <summary>
        /// 构建页面布局
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;

            Loaded += Page_Loaded;
            SizeChanged += Page_SizeChanged;

            Grid rootGrid = new Grid();
            rootGrid.Children.Add(CreateSingleModeLayout());
            rootGrid.Children.Add(CreateDualModeLayout());
            Content = rootGrid;
        }

        #region 单档模式布局
        private Grid CreateSingleModeLayout()
        {
            // This Grid and dualModeGrid are both placed in the same single cell of rootGrid, so
            // they overlap; the visible mode has to be chosen by hiding one of them.
            singleModeGrid = new Grid();

            //顶部栏
            topBarGrid = new Grid();
            infoButton = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            infoButton.Click += infoButton_Click;
            topBarGrid.Children.Add(infoButton);
            AddRow(singleModeGrid, topBarGrid, GridLength.Auto);

            singleLine1 = CreateLine();
            AddRow(singleModeGrid, singleLine1, GridLength.Auto);

            //型号列表
            projectModelGrid = new Grid();
            // Only this list gets an item template; the two dual-mode model lists are created
            // without one, so their items render through the default ListView item presentation.
            modelListView = new ListView { ItemTemplate = CreateModelItemTemplate() };
            projectModelGrid.Children.Add(modelListView);
            // Star sizes here and on the content row give a 1:2 split of the leftover height. For
            // example, 600 px left after the Auto rows gives 200 for the model list and 400 for
            // editing.
            AddRow(singleModeGrid, projectModelGrid, new GridLength(1, GridUnitType.Star));

            singleLine2 = CreateLine();
            AddRow(singleModeGrid, singleLine2, GridLength.Auto);

            //内容编辑
            emptyGrid = new Grid();
            titleBarGrid = new Grid();
            contentTypeTitleText = new TextBlock();
            deleteButton = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            deleteButton.Click += deleteButton_Click;
            titleBarGrid.Children.Add(contentTypeTitleText);
            titleBarGrid.Children.Add(deleteButton);
            AddRow(emptyGrid, titleBarGrid, GridLength.Auto);

            //文本
            textblockHint = new TextBlock();
            textblockBig = new TextBlock();
            textblockSmall = new TextBlock();
            textSizeComboBox = new ComboBox();
            textSizeComboBox.SelectionChanged += textSizeComboBox_SelectionChanged;
            textSizeTextBox = new TextBox();
            // PreviewTextInput runs before the text changes, so filtering in that handler can
            // reject characters. LostFocus and TextChanged then see only what got through.
            textSizeTextBox.PreviewTextInput += textSizeTextBox_PreviewTextInput;
            textSizeTextBox.LostFocus += textSizeTextBox_LostFocus;
            textSizeTextBox.TextChanged += textSizeTextBox_TextChanged;
            speedTextBlock = new TextBlock();
            speedComboBox = new ComboBox();
            speedComboBox.SelectionChanged += speedComboBox_SelectionChanged;
            animatedTextBlock = new TextBlock();
            animatedComboBox = new ComboBox();
            animatedComboBox.SelectionChanged += animatedComboBox_SelectionChanged;
            contentTextBox = new TextBox();
            contentTextBox.GotFocus += contentTextBox_GotFocus;
            // GotFocus and TextChanged are both wired, so any placeholder handling on focus has to
            // allow for TextChanged firing when the text is set from code.
            contentTextBox.TextChanged += contentTextBox_TextChanged;
            textBackgroundColorButton = new Button();
            tempColor1Button = new Button();
            tempColor1Button.Click += tempColor1Button_Click;
            tempColor2Button = new Button();
            tempColor2Button.Click += tempColor2Button_Click;
            tempColor3Button = new Button();
            tempColor3Button.Click += tempColor3Button_Click;
            tempColor4Button = new Button();
            tempColor4Button.Click += tempColor4Button_Click;
            textColorCanvas = new ColorPicker();
            textColorCanvas.SelectedColorChanged += textColorCanvas_SelectedColorChanged;
            backgroundColorCanvas = new ColorPicker();
            backgroundColorCanvas.SelectedColorChanged += backgroundColorCanvas_SelectedColorChanged;
            textScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(textblockHint, textblockBig, textblockSmall, textSizeComboBox, textSizeTextBox,
                    speedTextBlock, speedComboBox, animatedTextBlock, animatedComboBox, contentTextBox,
                    textBackgroundColorButton, tempColor1Button, tempColor2Button, tempColor3Button, tempColor4Button,
                    textColorCanvas, backgroundColorCanvas)
            };
            // Text, media and link viewers all share row 1 of emptyGrid and overlap there; which
            // one shows has to be decided by visibility elsewhere, since all three are added
            // unconditionally.
            AddToRow(emptyGrid, textScrollViewer, 1);

            //媒体
            directionTextBlock = new TextBlock();
            directionComboBox = new ComboBox();
            directionComboBox.SelectionChanged += directionComboBox_SelectionChanged;
            mSpeedTextBlock = new TextBlock();
            mSpeedComboBox = new ComboBox();
            mSpeedComboBox.SelectionChanged += mSpeedComboBox_SelectionChanged;
            muteCheckBox = new CheckBox();
            // Click is used rather than Checked/Unchecked, so only user clicks reach the handler.
            // Setting IsChecked from code does not raise it.
            muteCheckBox.Click += muteCheckBox_Click;
            mediaSingleListView = new ListView { ItemTemplate = CreateMediaItemTemplate() };
            mediaScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(directionTextBlock, directionComboBox, mSpeedTextBlock, mSpeedComboBox,
                    muteCheckBox, mediaSingleListView)
            };
            // Same row 1 as the text viewer; whichever of the overlapping children has the higher
            // index among visible ones is drawn on top, so the order of these AddToRow calls
            // matters when more than one is visible.
            AddToRow(emptyGrid, mediaScrollViewer, 1);

            //链接
            linkTextBox = new TextBox();
            linkTextBox.GotFocus += linkTextBox_GotFocus;
            linkTextBox.TextChanged += linkTextBox_TextChanged;
            linkScrollViewer = new ScrollViewer { Content = linkTextBox };
            // Third occupant of row 1; because it is added last, it sits on top if text, media and
            // link are all visible together.
            AddToRow(emptyGrid, linkScrollViewer, 1);

            // The content area takes 2 of the 3 star shares; the dual layout uses the same 1:2
            // ratio so both modes look alike.
            AddRow(singleModeGrid, emptyGrid, new GridLength(2, GridUnitType.Star));

            //底部栏
            bottomBarGrid = new Grid();
            changeLayoutButton = new Button { HorizontalAlignment = HorizontalAlignment.Left };
            changeLayoutButton.Click += changeLayoutButton_Click;
            previewButton = new Button { HorizontalAlignment = HorizontalAlignment.Center };
            previewButton.Click += previewButton_Click;
            addButton = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            addButton.Click += addButton_Click;
            bottomBarGrid.Children.Add(changeLayoutButton);
            bottomBarGrid.Children.Add(previewButton);
            bottomBarGrid.Children.Add(addButton);
            AddRow(singleModeGrid, bottomBarGrid, GridLength.Auto);

            return singleModeGrid;
        }
        #endregion

        #region 双档模式布局
        private Grid CreateDualModeLayout()
        {
            dualModeGrid = new Grid();

            //顶部栏
            dualTopBarGrid = new Grid();
            hdmi1RadioButton = new RadioButton();
            hdmi1RadioButton.Checked += hdmi1RadioButton_Checked;
            hdmi2RadioButton = new RadioButton();
            hdmi2RadioButton.Checked += hdmi2RadioButton_Checked;
            dualInfoButton = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            dualInfoButton.Click += dualInfoButton_Click;
            // The two output selectors are laid out horizontally; the info button sits in the same
            // cell aligned right, so the two overlap if the window is narrow.
            StackPanel hdmiPanel = CreatePanel(hdmi1RadioButton, hdmi2RadioButton);
            hdmiPanel.Orientation = Orientation.Horizontal;
            dualTopBarGrid.Children.Add(hdmiPanel);
            dualTopBarGrid.Children.Add(dualInfoButton);
            AddRow(dualModeGrid, dualTopBarGrid, GridLength.Auto);

            dualLine1 = CreateLine();
            AddRow(dualModeGrid, dualLine1, GridLength.Auto);

            //型号列表
            dualProjectModelGrid = new Grid();
            // Two equal star columns, one per output; each model list goes into the column that
            // matches its output.
            dualProjectModelGrid.ColumnDefinitions.Add(new ColumnDefinition());
            dualProjectModelGrid.ColumnDefinitions.Add(new ColumnDefinition());
            dualModelListView1 = new ListView();
            dualModelListView2 = new ListView();
            // Only the second list gets a column set; the first stays in the default column 0.
            Grid.SetColumn(dualModelListView2, 1);
            dualProjectModelGrid.Children.Add(dualModelListView1);
            dualProjectModelGrid.Children.Add(dualModelListView2);
            AddRow(dualModeGrid, dualProjectModelGrid, new GridLength(1, GridUnitType.Star));

            dualLine2 = CreateLine();
            AddRow(dualModeGrid, dualLine2, GridLength.Auto);

            //内容编辑
            dualEmptyGrid = new Grid();
            dualEmptyGrid.ColumnDefinitions.Add(new ColumnDefinition());
            dualEmptyGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The builders assign their fields as they run, so the titles and controls for both
            // outputs exist once these two calls return.
            dualHDMI_14Grid = CreateDualFirstContent();
            dualHDMI_20Grid = CreateDualSecondContent();
            // Output one's content is in column 0 by default, output two's in column 1, so both
            // are edited side by side.
            Grid.SetColumn(dualHDMI_20Grid, 1);
            dualEmptyGrid.Children.Add(dualHDMI_14Grid);
            dualEmptyGrid.Children.Add(dualHDMI_20Grid);
            AddRow(dualModeGrid, dualEmptyGrid, new GridLength(2, GridUnitType.Star));

            //底部栏
            dualBottomBarGrid = new Grid();
            dualChangeLayoutButton = new Button { HorizontalAlignment = HorizontalAlignment.Left };
            dualChangeLayoutButton.Click += dualChangeLayoutButton_Click;
            dualPreviewButton = new Button { HorizontalAlignment = HorizontalAlignment.Center };
            dualPreviewButton.Click += dualPreviewButton_Click;
            dualAddButton = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            dualAddButton.Click += dualAddButton_Click;
            dualBottomBarGrid.Children.Add(dualChangeLayoutButton);
            dualBottomBarGrid.Children.Add(dualPreviewButton);
            dualBottomBarGrid.Children.Add(dualAddButton);
            AddRow(dualModeGrid, dualBottomBarGrid, GridLength.Auto);

            return dualModeGrid;
        }

        //一档内容
        private Grid CreateDualFirstContent()
        {
            Grid contentGrid = new Grid();

            // This builder sets instance fields directly rather than returning them, so calling it
            // twice would overwrite the references to the first set of controls.
            dualTitleBarGrid = new Grid();
            dualContentTypeTitleText = new TextBlock();
            dualDeleteButton = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            dualDeleteButton.Click += dualDeleteButton_Click;
            dualTitleBarGrid.Children.Add(dualContentTypeTitleText);
            dualTitleBarGrid.Children.Add(dualDeleteButton);
            AddRow(contentGrid, dualTitleBarGrid, GridLength.Auto);

            //文本
            dualTextblockHint = new TextBlock();
            dualTextblockBig = new TextBlock();
            dualTextblockSmall = new TextBlock();
            dualTextSizeComboBox = new ComboBox();
            dualTextSizeComboBox.SelectionChanged += dualTextSizeComboBox_SelectionChanged;
            dualTextSizeTextBox = new TextBox();
            dualTextSizeTextBox.PreviewTextInput += dualTextSizeTextBox_PreviewTextInput;
            dualTextSizeTextBox.LostFocus += dualTextSizeTextBox_LostFocus;
            dualTextSizeTextBox.TextChanged += dualTextSizeTextBox_TextChanged;
            dualSpeedTextBlock = new TextBlock();
            dualSpeedComboBox = new ComboBox();
            dualSpeedComboBox.SelectionChanged += dualSpeedComboBox_SelectionChanged;
            dualAnimatedTextBlock = new TextBlock();
            dualAnimatedComboBox = new ComboBox();
            dualAnimatedComboBox.SelectionChanged += dualAnimatedComboBox_SelectionChanged;
            dualContentTextBox = new TextBox();
            dualContentTextBox.GotFocus += dualContentTextBox_GotFocus;
            dualContentTextBox.TextChanged += dualContentTextBox_TextChanged;
            dualTextBackgroundColorButton = new Button();
            tempDualColor1Button = new Button();
            tempDualColor1Button.Click += tempDualColor1Button_Click;
            tempDualColor2Button = new Button();
            tempDualColor2Button.Click += tempDualColor2Button_Click;
            tempDualColor3Button = new Button();
            tempDualColor3Button.Click += tempDualColor3Button_Click;
            tempDualColor4Button = new Button();
            tempDualColor4Button.Click += tempDualColor4Button_Click;
            dualTextColorCanvas = new ColorPicker();
            dualTextColorCanvas.SelectedColorChanged += dualTextColorCanvas_SelectedColorChanged;
            dualBackgroundColorCanvas = new ColorPicker();
            dualBackgroundColorCanvas.SelectedColorChanged += dualBackgroundColorCanvas_SelectedColorChanged;
            dualTextScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(dualTextblockHint, dualTextblockBig, dualTextblockSmall, dualTextSizeComboBox,
                    dualTextSizeTextBox, dualSpeedTextBlock, dualSpeedComboBox, dualAnimatedTextBlock, dualAnimatedComboBox,
                    dualContentTextBox, dualTextBackgroundColorButton, tempDualColor1Button, tempDualColor2Button,
                    tempDualColor3Button, tempDualColor4Button, dualTextColorCanvas, dualBackgroundColorCanvas)
            };
            AddToRow(contentGrid, dualTextScrollViewer, 1);

            //媒体
            dualDirectionTextBlock = new TextBlock();
            dualDirectionComboBox = new ComboBox();
            dualDirectionComboBox.SelectionChanged += dualDirectionComboBox_SelectionChanged;
            dualmSpeedTextBlock = new TextBlock();
            dualmSpeedComboBox = new ComboBox();
            dualmSpeedComboBox.SelectionChanged += dualmSpeedComboBox_SelectionChanged;
            dualMuteCheckBox = new CheckBox();
            dualMuteCheckBox.Click += dualMuteCheckBox_Click;
            dualMediaListView = new ListView();
            dualMediaScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(dualDirectionTextBlock, dualDirectionComboBox, dualmSpeedTextBlock,
                    dualmSpeedComboBox, dualMuteCheckBox, dualMediaListView)
            };
            AddToRow(contentGrid, dualMediaScrollViewer, 1);

            //链接
            dualLinkTextBox = new TextBox();
            dualLinkTextBox.GotFocus += dualLinkTextBox_GotFocus;
            dualLinkTextBox.TextChanged += dualLinkTextBox_TextChanged;
            dualLinkScrollViewer = new ScrollViewer { Content = dualLinkTextBox };
            AddToRow(contentGrid, dualLinkScrollViewer, 1);

            return contentGrid;
        }

        //二档内容
        private Grid CreateDualSecondContent()
        {
            Grid contentGrid = new Grid();

            // Mirrors CreateDualFirstContent with the "2" fields and colour buttons 5 to 8; any
            // change there usually needs the same change here.
            dualTitleBar2Grid = new Grid();
            dualContentTypeTitle2Text = new TextBlock();
            dualDelete2Button = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            dualDelete2Button.Click += dualDelete2Button_Click;
            dualTitleBar2Grid.Children.Add(dualContentTypeTitle2Text);
            dualTitleBar2Grid.Children.Add(dualDelete2Button);
            AddRow(contentGrid, dualTitleBar2Grid, GridLength.Auto);

            //文本
            dualTextblockHint2 = new TextBlock();
            dualTextblockBig2 = new TextBlock();
            dualTextblockSmall2 = new TextBlock();
            dualTextSize2ComboBox = new ComboBox();
            dualTextSize2ComboBox.SelectionChanged += dualTextSize2ComboBox_SelectionChanged;
            dualTextSize2TextBox = new TextBox();
            dualTextSize2TextBox.PreviewTextInput += dualTextSize2TextBox_PreviewTextInput;
            dualTextSize2TextBox.LostFocus += dualTextSize2TextBox_LostFocus;
            dualTextSize2TextBox.TextChanged += dualTextSize2TextBox_TextChanged;
            dualSpeed2TextBlock = new TextBlock();
            dualSpeed2ComboBox = new ComboBox();
            dualSpeed2ComboBox.SelectionChanged += dualSpeed2ComboBox_SelectionChanged;
            dualAnimated2TextBlock = new TextBlock();
            dualAnimated2ComboBox = new ComboBox();
            dualAnimated2ComboBox.SelectionChanged += dualAnimated2ComboBox_SelectionChanged;
            dualContent2TextBox = new TextBox();
            dualContent2TextBox.GotFocus += dualContent2TextBox_GotFocus;
            dualContent2TextBox.TextChanged += dualContent2TextBox_TextChanged;
            dualTextBackgroundColor2Button = new Button();
            tempDualColor5Button = new Button();
            tempDualColor5Button.Click += tempDualColor5Button_Click;
            tempDualColor6Button = new Button();
            tempDualColor6Button.Click += tempDualColor6Button_Click;
            tempDualColor7Button = new Button();
            tempDualColor7Button.Click += tempDualColor7Button_Click;
            tempDualColor8Button = new Button();
            tempDualColor8Button.Click += tempDualColor8Button_Click;
            dualText2ColorCanvas = new ColorPicker();
            dualText2ColorCanvas.SelectedColorChanged += dualText2ColorCanvas_SelectedColorChanged;
            dualBackground2ColorCanvas = new ColorPicker();
            dualBackground2ColorCanvas.SelectedColorChanged += dualBackground2ColorCanvas_SelectedColorChanged;
            dualText2ScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(dualTextblockHint2, dualTextblockBig2, dualTextblockSmall2, dualTextSize2ComboBox,
                    dualTextSize2TextBox, dualSpeed2TextBlock, dualSpeed2ComboBox, dualAnimated2TextBlock, dualAnimated2ComboBox,
                    dualContent2TextBox, dualTextBackgroundColor2Button, tempDualColor5Button, tempDualColor6Button,
                    tempDualColor7Button, tempDualColor8Button, dualText2ColorCanvas, dualBackground2ColorCanvas)
            };
            AddToRow(contentGrid, dualText2ScrollViewer, 1);

            //媒体
            dualDirection2TextBlock = new TextBlock();
            dualDirection2ComboBox = new ComboBox();
            dualDirection2ComboBox.SelectionChanged += dualDirection2ComboBox_SelectionChanged;
            dualmSpeed2TextBlock = new TextBlock();
            dualmSpeed2ComboBox = new ComboBox();
            dualmSpeed2ComboBox.SelectionChanged += dualmSpeed2ComboBox_SelectionChanged;
            dualMute2CheckBox = new CheckBox();
            dualMute2CheckBox.Click += dualMute2CheckBox_Click;
            dualMedia2ListView = new ListView();
            dualMedia2ScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(dualDirection2TextBlock, dualDirection2ComboBox, dualmSpeed2TextBlock,
                    dualmSpeed2ComboBox, dualMute2CheckBox, dualMedia2ListView)
            };
            AddToRow(contentGrid, dualMedia2ScrollViewer, 1);

            //链接
            dualLink2TextBox = new TextBox();
            dualLink2TextBox.GotFocus += dualLink2TextBox_GotFocus;
            dualLink2TextBox.TextChanged += dualLink2TextBox_TextChanged;
            dualLink2ScrollViewer = new ScrollViewer { Content = dualLink2TextBox };
            AddToRow(contentGrid, dualLink2ScrollViewer, 1);

            return contentGrid;
        }
        #endregion

        #region 模板
        /// <summary>
        /// 型号列表项模板
        /// </summary>
        private DataTemplate CreateModelItemTemplate()
        {
            FrameworkElementFactory itemGrid = new FrameworkElementFactory(typeof(Grid));
            // The handler is attached to the template's root Grid, so every generated row raises
            // FirstItemGrid_MouseDown, including clicks that land on the RadioButton itself.
            itemGrid.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(FirstItemGrid_MouseDown));

            FrameworkElementFactory radioButton = new FrameworkElementFactory(typeof(RadioButton));
            radioButton.SetBinding(ContentControl.ContentProperty, new Binding("ModelName"));
            // IsChecked is bound to SelectedRadioButton using the default binding mode for that
            // property, so a check made in the UI can write back into the ModelTypeItem as well as
            // reflect it.
            radioButton.SetBinding(ToggleButton.IsCheckedProperty, new Binding("SelectedRadioButton"));
            // Checked fires both for a user click and when the binding sets IsChecked to true from
            // the data, so this handler also runs when items are loaded with SelectedRadioButton
            // already true.
            radioButton.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ModelTypeItemRadioButton_Checked));
            itemGrid.AppendChild(radioButton);

            // The DataType is ModelTypeItem, matching the items the TxtLoadJson and
            // SendParameterToMainWindow delegates pass around.
            return new DataTemplate(typeof(ModelTypeItem)) { VisualTree = itemGrid };
        }

        /// <summary>
        /// 媒体列表项模板
        /// </summary>
        private DataTemplate CreateMediaItemTemplate()
        {
            FrameworkElementFactory itemPanel = new FrameworkElementFactory(typeof(StackPanel));
            itemPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            // Three buttons in a fixed order: delete, move back, move forward. The handlers are
            // shared across all rows, so each must work out its item from the sender's
            // DataContext.
            itemPanel.AppendChild(CreateTemplateButton(DeleteMediaButton_Click));
            itemPanel.AppendChild(CreateTemplateButton(MediaIndexBackButton_Click));
            itemPanel.AppendChild(CreateTemplateButton(MediaIndexForwardButton_Click));

            // Only mediaSingleListView uses this template; dualMediaListView and
            // dualMedia2ListView are created without one.
            return new DataTemplate(typeof(ListViewMediaItem)) { VisualTree = itemPanel };
        }

        private static FrameworkElementFactory CreateTemplateButton(RoutedEventHandler handler)
        {
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
            button.AddHandler(ButtonBase.ClickEvent, handler);
            return button;
        }
        #endregion

        #region 布局工具
        private static void AddRow(Grid grid, UIElement element, GridLength height)
        {
            // A new row is appended for each call, so the order of AddRow calls in the builders is
            // the top-to-bottom order of the page. For example, singleModeGrid ends up with top
            // bar, line, model list, line, content, bottom bar in rows 0 to 5.
            grid.RowDefinitions.Add(new RowDefinition { Height = height });
            // The index is Count - 1 after the add, so the element goes into the row just created.
            // Calling this with zero rows would never happen here, because the Add comes first.
            AddToRow(grid, element, grid.RowDefinitions.Count - 1);
        }

        /// <summary>
        /// Unlike AddRow, no RowDefinition is added. If the target row index does not exist, WPF
        /// places the element in the last existing row.
        /// </summary>
        private static void AddToRow(Grid grid, UIElement element, int row)
        {
            // Grid.SetRow is an attached property. When several elements are given the same row,
            // as the three content viewers are, they overlap in that cell rather than stacking.
            Grid.SetRow(element, row);
            grid.Children.Add(element);
        }

        private static StackPanel CreatePanel(params UIElement[] children)
        {
            StackPanel panel = new StackPanel();
            // Children are added in argument order, so the parameter order at each call site is
            // the vertical order of the controls.
            foreach (UIElement child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        private static Line CreateLine()
        {
            // X1=0 to X2=1 with Stretch.Fill makes the one-unit line stretch to the full width of
            // its cell, giving a horizontal divider however wide the row is.
            return new Line { X1 = 0, X2 = 1, Stretch = Stretch.Fill, Stroke = Brushes.LightGray, StrokeThickness = 1 };
        }
        #endregion
    }
}
