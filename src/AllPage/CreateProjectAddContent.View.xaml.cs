/*
 * Builds the whole page in code rather than markup. InitializeComponent is guarded by
 * _contentLoaded, so a second call does nothing. On its first call it hooks Loaded and SizeChanged
 * and puts a single-output layout and a dual-output layout in the same cell of one root grid; the
 * dual layout is drawn on top because it is added later. Each builder creates its controls, stores
 * them in the fields declared below and subscribes them to the page's handlers, so those handlers
 * can use the fields only after InitializeComponent has run. No part gets a Visibility here, so
 * every overlapping panel starts visible.
 */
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
        /// <summary>
        /// Containers set by the builders. Each name without "dual" has a matching "dual" field for
        /// the first output of dual mode and, where one exists, a "2" field for the second output.
        /// </summary>
        private Grid singleModeGrid, topBarGrid, projectModelGrid, emptyGrid, titleBarGrid, bottomBarGrid,
            dualModeGrid, dualTopBarGrid, dualProjectModelGrid, dualEmptyGrid, dualHDMI_14Grid, dualHDMI_20Grid,
            dualBottomBarGrid, dualTitleBarGrid, dualTitleBar2Grid;
        /// <summary>
        /// Click handlers are attached where each button is created. The four quick-colour buttons
        /// of each text editor are numbered 1 to 4 in single mode, 1 to 4 for the first dual output
        /// and 5 to 8 for the second.
        /// </summary>
        private Button infoButton, deleteButton, textBackgroundColorButton, tempColor1Button, tempColor2Button,
            tempColor3Button, tempColor4Button, changeLayoutButton, previewButton, addButton, dualInfoButton,
            dualChangeLayoutButton, dualPreviewButton, dualAddButton, dualDeleteButton,
            dualTextBackgroundColorButton, tempDualColor1Button, tempDualColor2Button, tempDualColor3Button,
            tempDualColor4Button, dualDelete2Button, dualTextBackgroundColor2Button, tempDualColor5Button,
            tempDualColor6Button, tempDualColor7Button, tempDualColor8Button;
        /// <summary>
        /// Thin dividers placed between the top bar and the model list, and between the model list
        /// and the content area, in each layout.
        /// </summary>
        private Line singleLine1, singleLine2, dualLine1, dualLine2;
        /// <summary>
        /// Model lists use the template from CreateModelItemTemplate and media lists use the one
        /// from CreateMediaItemTemplate; each list gets its own template instance.
        /// </summary>
        private ListView modelListView, mediaSingleListView, dualModelListView1, dualModelListView2,
            dualMediaListView, dualMedia2ListView;
        /// <summary>
        /// Every text editor has a hint, a too-large and a too-small TextBlock with fixed texts for
        /// the 24 to 160 size range. The speed, animation, direction and media speed labels get no
        /// text in the builders.
        /// </summary>
        private TextBlock contentTypeTitleText, textblockHint, textblockBig, textblockSmall, speedTextBlock,
            animatedTextBlock, directionTextBlock, mSpeedTextBlock, dualContentTypeTitleText, dualTextblockHint,
            dualTextblockBig, dualTextblockSmall, dualSpeedTextBlock, dualAnimatedTextBlock, dualDirectionTextBlock,
            dualmSpeedTextBlock, dualContentTypeTitle2Text, dualTextblockHint2, dualTextblockBig2,
            dualTextblockSmall2, dualSpeed2TextBlock, dualAnimated2TextBlock, dualDirection2TextBlock,
            dualmSpeed2TextBlock;
        /// <summary>
        /// Each editor has five combo boxes filled from the static arrays below, so a SelectedIndex
        /// is a position in that array.
        /// </summary>
        private ComboBox textSizeComboBox, speedComboBox, animatedComboBox, directionComboBox, mSpeedComboBox,
            dualTextSizeComboBox, dualSpeedComboBox, dualAnimatedComboBox, dualDirectionComboBox, dualmSpeedComboBox,
            dualTextSize2ComboBox, dualSpeed2ComboBox, dualAnimated2ComboBox, dualDirection2ComboBox,
            dualmSpeed2ComboBox;
        /// <summary>
        /// Each text editor has a size box, a content box and a link box, each wired to its own
        /// handlers.
        /// </summary>
        private TextBox textSizeTextBox, contentTextBox, linkTextBox, dualTextSizeTextBox, dualContentTextBox,
            dualLinkTextBox, dualTextSize2TextBox, dualContent2TextBox, dualLink2TextBox;
        /// <summary>
        /// Each text editor has two pickers: one raises its handler for the text colour, the other
        /// for the background colour.
        /// </summary>
        private ColorPicker textColorCanvas, backgroundColorCanvas, dualTextColorCanvas, dualBackgroundColorCanvas,
            dualText2ColorCanvas, dualBackground2ColorCanvas;
        /// <summary>
        /// Three viewers per editor (text, media, link) occupy the same row of their content grid
        /// and overlap.
        /// </summary>
        private ScrollViewer textScrollViewer, mediaScrollViewer, linkScrollViewer, dualTextScrollViewer,
            dualMediaScrollViewer, dualLinkScrollViewer, dualText2ScrollViewer, dualMedia2ScrollViewer,
            dualLink2ScrollViewer;
        /// <summary>
        /// One mute box per media editor, raising its handler on Click.
        /// </summary>
        private CheckBox muteCheckBox, dualMuteCheckBox, dualMute2CheckBox;
        /// <summary>
        /// These two buttons have no GroupName and share a parent panel, so WPF makes them
        /// exclusive: checking one unchecks the other, and each raises only its own Checked
        /// handler.
        /// </summary>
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
        /// <summary>
        /// Produces a grid with five rows: top bar, divider, model list, divider, content. The
        /// model row is 1* and the content row is 2*, so they split the height left after the Auto
        /// rows one to two. For example, 600 pixels left gives the list 200 and the content 400.
        /// </summary>
        private Grid CreateSingleModeLayout()
        {
            singleModeGrid = new Grid();

            //顶部栏
            topBarGrid = new Grid();
            // Right alignment keeps the button at the right edge of the top bar instead of
            // stretching it across the row.
            infoButton = new Button { Content = "Info", HorizontalAlignment = HorizontalAlignment.Right };
            infoButton.Click += infoButton_Click;
            topBarGrid.Children.Add(infoButton);
            // The first AddRow call, so the top bar lands in row 0 at its natural height.
            AddRow(singleModeGrid, topBarGrid, GridLength.Auto);

            singleLine1 = CreateLine();
            AddRow(singleModeGrid, singleLine1, GridLength.Auto);

            //型号列表
            projectModelGrid = new Grid();
            // The two dual-mode model lists use the same item template.
            modelListView = new ListView { ItemTemplate = CreateModelItemTemplate() };
            projectModelGrid.Children.Add(modelListView);
            // Row 2 at 1*, sharing the remaining height with the 2* content row.
            AddRow(singleModeGrid, projectModelGrid, new GridLength(1, GridUnitType.Star));

            singleLine2 = CreateLine();
            AddRow(singleModeGrid, singleLine2, GridLength.Auto);

            //内容编辑
            // emptyGrid is the panel shown while the zone has no content; it shares the cell with
            // the title bar and the three editors, which are shown and hidden on their own.
            Grid contentGrid = new Grid();
            // A fresh empty panel is built per call because one element cannot sit in two parents.
            emptyGrid = CreateEmptyPanel();
            // The span is set before contentGrid has any rows; WPF applies it once rows 0 and 1
            // exist, so the empty panel covers both the title bar row and the editor row. Added
            // first, it lies beneath every later child.
            Grid.SetRowSpan(emptyGrid, 2);
            contentGrid.Children.Add(emptyGrid);
            titleBarGrid = new Grid();
            contentTypeTitleText = new TextBlock();
            deleteButton = new Button { Content = "Delete", HorizontalAlignment = HorizontalAlignment.Right };
            deleteButton.Click += deleteButton_Click;
            titleBarGrid.Children.Add(contentTypeTitleText);
            titleBarGrid.Children.Add(deleteButton);
            // Row 0, sized to the title text and the Delete button.
            AddRow(contentGrid, titleBarGrid, GridLength.Auto);
            // Row 1 with the default star height; it takes all the rest of contentGrid and is the
            // row all three viewers below are placed in.
            contentGrid.RowDefinitions.Add(new RowDefinition());

            //文本
            textblockHint = new TextBlock { Text = "Text size: 24 to 160" };
            // Shown or hidden together with the hint and the too-small text, all stacked in the
            // text editor.
            textblockBig = new TextBlock { Text = "Too large: at most 160" };
            textblockSmall = new TextBlock { Text = "Too small: at least 24" };
            // No SelectedIndex is set, so the combo starts with no selection (-1) until code or
            // the user picks one.
            textSizeComboBox = CreateComboBox(TextSizes);
            textSizeComboBox.SelectionChanged += textSizeComboBox_SelectionChanged;
            textSizeTextBox = new TextBox();
            // PreviewTextInput runs before typed characters reach the box and can refuse them.
            // TextChanged follows each accepted change, and LostFocus runs when the user leaves
            // the box.
            textSizeTextBox.PreviewTextInput += textSizeTextBox_PreviewTextInput;
            textSizeTextBox.LostFocus += textSizeTextBox_LostFocus;
            textSizeTextBox.TextChanged += textSizeTextBox_TextChanged;
            speedTextBlock = new TextBlock();
            speedComboBox = CreateComboBox(TextSpeeds);
            speedComboBox.SelectionChanged += speedComboBox_SelectionChanged;
            animatedTextBlock = new TextBlock();
            animatedComboBox = CreateComboBox(TextAnimations);
            animatedComboBox.SelectionChanged += animatedComboBox_SelectionChanged;
            contentTextBox = new TextBox();
            // GotFocus fires when the box is entered, before any edit, separately from TextChanged
            // on each edit.
            contentTextBox.GotFocus += contentTextBox_GotFocus;
            contentTextBox.TextChanged += contentTextBox_TextChanged;
            textBackgroundColorButton = new Button { Content = "Aa" };
            tempColor1Button = new Button { Content = "Aa" };
            tempColor1Button.Click += tempColor1Button_Click;
            tempColor2Button = new Button { Content = "Aa" };
            tempColor2Button.Click += tempColor2Button_Click;
            tempColor3Button = new Button { Content = "Aa" };
            tempColor3Button.Click += tempColor3Button_Click;
            tempColor4Button = new Button { Content = "Aa" };
            tempColor4Button.Click += tempColor4Button_Click;
            // Selecting a colour in either picker raises its own handler; the two are not linked
            // to each other here.
            textColorCanvas = new ColorPicker();
            textColorCanvas.SelectedColorChanged += textColorCanvas_SelectedColorChanged;
            backgroundColorCanvas = new ColorPicker();
            backgroundColorCanvas.SelectedColorChanged += backgroundColorCanvas_SelectedColorChanged;
            // CreatePanel stacks its arguments top to bottom in the order passed, so this argument
            // list is the visual order of the text editor.
            textScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(textblockHint, textblockBig, textblockSmall, textSizeComboBox, textSizeTextBox,
                    speedTextBlock, speedComboBox, animatedTextBlock, animatedComboBox, contentTextBox,
                    textBackgroundColorButton, tempColor1Button, tempColor2Button, tempColor3Button, tempColor4Button,
                    textColorCanvas, backgroundColorCanvas)
            };
            // Text, media and link viewers all share row 1 of contentGrid and overlap there; which
            // one shows has to be decided by visibility elsewhere, since all three are added
            // unconditionally.
            AddToRow(contentGrid, textScrollViewer, 1);

            //媒体
            directionTextBlock = new TextBlock();
            directionComboBox = CreateComboBox(MediaAnimations);
            directionComboBox.SelectionChanged += directionComboBox_SelectionChanged;
            mSpeedTextBlock = new TextBlock();
            mSpeedComboBox = CreateComboBox(MediaSpeeds);
            mSpeedComboBox.SelectionChanged += mSpeedComboBox_SelectionChanged;
            muteCheckBox = new CheckBox { Content = "Mute" };
            muteCheckBox.Click += muteCheckBox_Click;
            // Inside a vertical StackPanel the list is measured with unlimited height, so it does
            // not scroll on its own; mediaScrollViewer scrolls the whole editor instead.
            mediaSingleListView = new ListView { ItemTemplate = CreateMediaItemTemplate() };
            mediaScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(directionTextBlock, directionComboBox, mSpeedTextBlock, mSpeedComboBox,
                    muteCheckBox, mediaSingleListView)
            };
            // Same row 1 as the text viewer, added after it, so when both are visible the media
            // viewer draws over it.
            AddToRow(contentGrid, mediaScrollViewer, 1);

            //链接
            linkTextBox = new TextBox();
            linkTextBox.GotFocus += linkTextBox_GotFocus;
            linkTextBox.TextChanged += linkTextBox_TextChanged;
            // The link box is the viewer's only content, so this viewer holds a single control.
            linkScrollViewer = new ScrollViewer { Content = linkTextBox };
            // Added last, this viewer is topmost of the three in row 1 when all are visible.
            AddToRow(contentGrid, linkScrollViewer, 1);

            // Row 4, at 2* height.
            AddRow(singleModeGrid, contentGrid, new GridLength(2, GridUnitType.Star));

            //底部栏
            // The page places the bottom bar and the add button by their top and left margins
            // (Page_SizeChanged and the init views), so both lie over all rows, aligned top-left.
            bottomBarGrid = new Grid { VerticalAlignment = VerticalAlignment.Top };
            // In bottomBarGrid both buttons share the one cell; left and centre alignment keep
            // them from covering each other.
            changeLayoutButton = new Button { Content = "Change layout", HorizontalAlignment = HorizontalAlignment.Left };
            changeLayoutButton.Click += changeLayoutButton_Click;
            previewButton = new Button { Content = "Preview", HorizontalAlignment = HorizontalAlignment.Center };
            previewButton.Click += previewButton_Click;
            // Top-left alignment makes the button only as large as its content, so margins set on
            // it place it exactly.
            addButton = new Button { Content = "Add", HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
            addButton.Click += addButton_Click;
            bottomBarGrid.Children.Add(changeLayoutButton);
            bottomBarGrid.Children.Add(previewButton);
            // Must follow the last AddRow call: the span is the row count at this moment (five
            // here), and an earlier call would cover fewer rows.
            AddOverRows(singleModeGrid, bottomBarGrid);
            // Added after bottomBarGrid, so the Add button draws above the bar where they overlap.
            AddOverRows(singleModeGrid, addButton);

            return singleModeGrid;
        }
        #endregion

        #region 双档模式布局
        /// <summary>
        /// Has the same five-row shape and 1* to 2* split as the single layout, but adds output
        /// selectors in the top bar, two side-by-side model lists and one editor set per output.
        /// </summary>
        private Grid CreateDualModeLayout()
        {
            dualModeGrid = new Grid();

            //顶部栏
            dualTopBarGrid = new Grid();
            // Toggling between these two buttons raises the checked button's own Checked handler;
            // unchecking raises nothing here.
            hdmi1RadioButton = new RadioButton { Content = "HDMI 1.4" };
            hdmi1RadioButton.Checked += hdmi1RadioButton_Checked;
            hdmi2RadioButton = new RadioButton { Content = "HDMI 2.0" };
            hdmi2RadioButton.Checked += hdmi2RadioButton_Checked;
            dualInfoButton = new Button { Content = "Info", HorizontalAlignment = HorizontalAlignment.Right };
            dualInfoButton.Click += dualInfoButton_Click;
            // CreatePanel returns a vertical panel; it is switched to horizontal so the two
            // choices sit in one line.
            StackPanel hdmiPanel = CreatePanel(hdmi1RadioButton, hdmi2RadioButton);
            hdmiPanel.Orientation = Orientation.Horizontal;
            // The panel and the Info button share the top bar cell; the button's right alignment
            // keeps it clear of the choices on the left.
            dualTopBarGrid.Children.Add(hdmiPanel);
            dualTopBarGrid.Children.Add(dualInfoButton);
            AddRow(dualModeGrid, dualTopBarGrid, GridLength.Auto);

            dualLine1 = CreateLine();
            AddRow(dualModeGrid, dualLine1, GridLength.Auto);

            //型号列表
            dualProjectModelGrid = new Grid();
            // Two equal star columns, so each model list gets half the width.
            dualProjectModelGrid.ColumnDefinitions.Add(new ColumnDefinition());
            dualProjectModelGrid.ColumnDefinitions.Add(new ColumnDefinition());
            dualModelListView1 = new ListView { ItemTemplate = CreateModelItemTemplate() };
            dualModelListView2 = new ListView { ItemTemplate = CreateModelItemTemplate() };
            // The first list keeps the default column 0; only the second needs a column set.
            Grid.SetColumn(dualModelListView2, 1);
            dualProjectModelGrid.Children.Add(dualModelListView1);
            dualProjectModelGrid.Children.Add(dualModelListView2);
            AddRow(dualModeGrid, dualProjectModelGrid, new GridLength(1, GridUnitType.Star));

            dualLine2 = CreateLine();
            AddRow(dualModeGrid, dualLine2, GridLength.Auto);

            //内容编辑
            // dualEmptyGrid is the panel shown while the zone has no content. It shares the cell
            // with the two outputs' editors, of which the code shows one at a time.
            Grid dualContentGrid = new Grid();
            dualEmptyGrid = CreateEmptyPanel();
            // Both editor grids are built before being added, so all their fields are filled by
            // the time dualContentGrid is returned.
            dualHDMI_14Grid = CreateDualFirstContent();
            dualHDMI_20Grid = CreateDualSecondContent();
            // dualContentGrid has no row or column definitions, so the empty panel and both editor
            // grids share one cell. The later-added second output's grid draws on top when all are
            // visible.
            dualContentGrid.Children.Add(dualEmptyGrid);
            dualContentGrid.Children.Add(dualHDMI_14Grid);
            dualContentGrid.Children.Add(dualHDMI_20Grid);
            // Row 4 at 2*, the same proportion as the single layout.
            AddRow(dualModeGrid, dualContentGrid, new GridLength(2, GridUnitType.Star));

            //底部栏
            // The page places the bottom bar and the add button by their top and left margins
            // (Page_SizeChanged and the init views), so both lie over all rows, aligned top-left.
            dualBottomBarGrid = new Grid { VerticalAlignment = VerticalAlignment.Top };
            dualChangeLayoutButton = new Button { Content = "Change layout", HorizontalAlignment = HorizontalAlignment.Left };
            dualChangeLayoutButton.Click += dualChangeLayoutButton_Click;
            dualPreviewButton = new Button { Content = "Preview", HorizontalAlignment = HorizontalAlignment.Center };
            dualPreviewButton.Click += dualPreviewButton_Click;
            dualAddButton = new Button { Content = "Add", HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
            dualAddButton.Click += dualAddButton_Click;
            dualBottomBarGrid.Children.Add(dualChangeLayoutButton);
            dualBottomBarGrid.Children.Add(dualPreviewButton);
            // Called after the fifth AddRow, so the bar spans rows 0 to 4.
            AddOverRows(dualModeGrid, dualBottomBarGrid);
            AddOverRows(dualModeGrid, dualAddButton);

            return dualModeGrid;
        }

        //一档内容
        private Grid CreateDualFirstContent()
        {
            // Unlike the single layout's content grid, this one has no empty panel; dualEmptyGrid
            // lies beside it in dualContentGrid instead.
            Grid contentGrid = new Grid();

            dualTitleBarGrid = new Grid();
            dualContentTypeTitleText = new TextBlock();
            dualDeleteButton = new Button { Content = "Delete", HorizontalAlignment = HorizontalAlignment.Right };
            dualDeleteButton.Click += dualDeleteButton_Click;
            dualTitleBarGrid.Children.Add(dualContentTypeTitleText);
            dualTitleBarGrid.Children.Add(dualDeleteButton);
            // Row 0 of this editor grid, sized to its title and Delete button.
            AddRow(contentGrid, dualTitleBarGrid, GridLength.Auto);
            // Star row 1, which the three overlapping viewers below fill.
            contentGrid.RowDefinitions.Add(new RowDefinition());

            //文本
            dualTextblockHint = new TextBlock { Text = "Text size: 24 to 160" };
            dualTextblockBig = new TextBlock { Text = "Too large: at most 160" };
            dualTextblockSmall = new TextBlock { Text = "Too small: at least 24" };
            // Fresh ComboBoxItems from the same size list as the single editor, so equal indexes
            // mean equal sizes across editors.
            dualTextSizeComboBox = CreateComboBox(TextSizes);
            dualTextSizeComboBox.SelectionChanged += dualTextSizeComboBox_SelectionChanged;
            dualTextSizeTextBox = new TextBox();
            // The same three-event pattern as the single size box, wired to the first output's
            // handlers.
            dualTextSizeTextBox.PreviewTextInput += dualTextSizeTextBox_PreviewTextInput;
            dualTextSizeTextBox.LostFocus += dualTextSizeTextBox_LostFocus;
            dualTextSizeTextBox.TextChanged += dualTextSizeTextBox_TextChanged;
            dualSpeedTextBlock = new TextBlock();
            dualSpeedComboBox = CreateComboBox(TextSpeeds);
            dualSpeedComboBox.SelectionChanged += dualSpeedComboBox_SelectionChanged;
            dualAnimatedTextBlock = new TextBlock();
            dualAnimatedComboBox = CreateComboBox(TextAnimations);
            dualAnimatedComboBox.SelectionChanged += dualAnimatedComboBox_SelectionChanged;
            dualContentTextBox = new TextBox();
            dualContentTextBox.GotFocus += dualContentTextBox_GotFocus;
            dualContentTextBox.TextChanged += dualContentTextBox_TextChanged;
            dualTextBackgroundColorButton = new Button { Content = "Aa" };
            tempDualColor1Button = new Button { Content = "Aa" };
            tempDualColor1Button.Click += tempDualColor1Button_Click;
            tempDualColor2Button = new Button { Content = "Aa" };
            tempDualColor2Button.Click += tempDualColor2Button_Click;
            tempDualColor3Button = new Button { Content = "Aa" };
            tempDualColor3Button.Click += tempDualColor3Button_Click;
            tempDualColor4Button = new Button { Content = "Aa" };
            tempDualColor4Button.Click += tempDualColor4Button_Click;
            dualTextColorCanvas = new ColorPicker();
            dualTextColorCanvas.SelectedColorChanged += dualTextColorCanvas_SelectedColorChanged;
            dualBackgroundColorCanvas = new ColorPicker();
            dualBackgroundColorCanvas.SelectedColorChanged += dualBackgroundColorCanvas_SelectedColorChanged;
            // Argument order gives the same vertical arrangement as the single text editor.
            dualTextScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(dualTextblockHint, dualTextblockBig, dualTextblockSmall, dualTextSizeComboBox,
                    dualTextSizeTextBox, dualSpeedTextBlock, dualSpeedComboBox, dualAnimatedTextBlock, dualAnimatedComboBox,
                    dualContentTextBox, dualTextBackgroundColorButton, tempDualColor1Button, tempDualColor2Button,
                    tempDualColor3Button, tempDualColor4Button, dualTextColorCanvas, dualBackgroundColorCanvas)
            };
            // Viewers of the first output are placed in row 1 of this grid, not of
            // dualContentGrid.
            AddToRow(contentGrid, dualTextScrollViewer, 1);

            //媒体
            dualDirectionTextBlock = new TextBlock();
            dualDirectionComboBox = CreateComboBox(MediaAnimations);
            dualDirectionComboBox.SelectionChanged += dualDirectionComboBox_SelectionChanged;
            dualmSpeedTextBlock = new TextBlock();
            dualmSpeedComboBox = CreateComboBox(MediaSpeeds);
            dualmSpeedComboBox.SelectionChanged += dualmSpeedComboBox_SelectionChanged;
            dualMuteCheckBox = new CheckBox { Content = "Mute" };
            dualMuteCheckBox.Click += dualMuteCheckBox_Click;
            // A separate list from the single and second-output media lists; each output keeps its
            // own media items.
            dualMediaListView = new ListView { ItemTemplate = CreateMediaItemTemplate() };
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
            // Topmost of the three viewers in this grid when all are visible.
            AddToRow(contentGrid, dualLinkScrollViewer, 1);

            return contentGrid;
        }

        //二档内容
        private Grid CreateDualSecondContent()
        {
            // Builds a copy of the first output's editor, stored in the "2" fields and using
            // quick-colour buttons 5 to 8.
            Grid contentGrid = new Grid();

            dualTitleBar2Grid = new Grid();
            dualContentTypeTitle2Text = new TextBlock();
            dualDelete2Button = new Button { Content = "Delete", HorizontalAlignment = HorizontalAlignment.Right };
            dualDelete2Button.Click += dualDelete2Button_Click;
            dualTitleBar2Grid.Children.Add(dualContentTypeTitle2Text);
            dualTitleBar2Grid.Children.Add(dualDelete2Button);
            // Row 0 for the second output's title and Delete button.
            AddRow(contentGrid, dualTitleBar2Grid, GridLength.Auto);
            contentGrid.RowDefinitions.Add(new RowDefinition());

            //文本
            dualTextblockHint2 = new TextBlock { Text = "Text size: 24 to 160" };
            dualTextblockBig2 = new TextBlock { Text = "Too large: at most 160" };
            dualTextblockSmall2 = new TextBlock { Text = "Too small: at least 24" };
            // Same size list as the other editors, so a shared index picks the same size.
            dualTextSize2ComboBox = CreateComboBox(TextSizes);
            dualTextSize2ComboBox.SelectionChanged += dualTextSize2ComboBox_SelectionChanged;
            dualTextSize2TextBox = new TextBox();
            // Wired to the second output's own size-box handlers, separate from the first
            // output's.
            dualTextSize2TextBox.PreviewTextInput += dualTextSize2TextBox_PreviewTextInput;
            dualTextSize2TextBox.LostFocus += dualTextSize2TextBox_LostFocus;
            dualTextSize2TextBox.TextChanged += dualTextSize2TextBox_TextChanged;
            dualSpeed2TextBlock = new TextBlock();
            dualSpeed2ComboBox = CreateComboBox(TextSpeeds);
            dualSpeed2ComboBox.SelectionChanged += dualSpeed2ComboBox_SelectionChanged;
            dualAnimated2TextBlock = new TextBlock();
            dualAnimated2ComboBox = CreateComboBox(TextAnimations);
            dualAnimated2ComboBox.SelectionChanged += dualAnimated2ComboBox_SelectionChanged;
            dualContent2TextBox = new TextBox();
            dualContent2TextBox.GotFocus += dualContent2TextBox_GotFocus;
            dualContent2TextBox.TextChanged += dualContent2TextBox_TextChanged;
            dualTextBackgroundColor2Button = new Button { Content = "Aa" };
            tempDualColor5Button = new Button { Content = "Aa" };
            tempDualColor5Button.Click += tempDualColor5Button_Click;
            tempDualColor6Button = new Button { Content = "Aa" };
            tempDualColor6Button.Click += tempDualColor6Button_Click;
            tempDualColor7Button = new Button { Content = "Aa" };
            tempDualColor7Button.Click += tempDualColor7Button_Click;
            tempDualColor8Button = new Button { Content = "Aa" };
            tempDualColor8Button.Click += tempDualColor8Button_Click;
            dualText2ColorCanvas = new ColorPicker();
            dualText2ColorCanvas.SelectedColorChanged += dualText2ColorCanvas_SelectedColorChanged;
            dualBackground2ColorCanvas = new ColorPicker();
            dualBackground2ColorCanvas.SelectedColorChanged += dualBackground2ColorCanvas_SelectedColorChanged;
            // Same vertical order as the other text editors.
            dualText2ScrollViewer = new ScrollViewer
            {
                Content = CreatePanel(dualTextblockHint2, dualTextblockBig2, dualTextblockSmall2, dualTextSize2ComboBox,
                    dualTextSize2TextBox, dualSpeed2TextBlock, dualSpeed2ComboBox, dualAnimated2TextBlock, dualAnimated2ComboBox,
                    dualContent2TextBox, dualTextBackgroundColor2Button, tempDualColor5Button, tempDualColor6Button,
                    tempDualColor7Button, tempDualColor8Button, dualText2ColorCanvas, dualBackground2ColorCanvas)
            };
            // Row 1 of the second output's grid.
            AddToRow(contentGrid, dualText2ScrollViewer, 1);

            //媒体
            dualDirection2TextBlock = new TextBlock();
            dualDirection2ComboBox = CreateComboBox(MediaAnimations);
            dualDirection2ComboBox.SelectionChanged += dualDirection2ComboBox_SelectionChanged;
            dualmSpeed2TextBlock = new TextBlock();
            dualmSpeed2ComboBox = CreateComboBox(MediaSpeeds);
            dualmSpeed2ComboBox.SelectionChanged += dualmSpeed2ComboBox_SelectionChanged;
            dualMute2CheckBox = new CheckBox { Content = "Mute" };
            dualMute2CheckBox.Click += dualMute2CheckBox_Click;
            // The second output's own media list, using a fresh instance of the shared media
            // template.
            dualMedia2ListView = new ListView { ItemTemplate = CreateMediaItemTemplate() };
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
            // Topmost of this grid's three viewers when all are visible.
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
            // A FrameworkElementFactory tree describes the row; WPF builds a new Grid, RadioButton
            // and Image from it for every ModelTypeItem shown.
            FrameworkElementFactory itemGrid = new FrameworkElementFactory(typeof(Grid));
            // The handler is attached to the template's root Grid, so a click on the row outside
            // the RadioButton raises FirstItemGrid_MouseDown.
            itemGrid.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(FirstItemGrid_MouseDown));

            // The zone's image is the radio button's content; the selected image replaces it while
            // the button is checked.
            FrameworkElementFactory zoneImage = new FrameworkElementFactory(typeof(Image), "zoneImage");
            // Fixed height of 60 pixels; with the Image's default Uniform stretch, the width
            // follows the picture's aspect ratio.
            zoneImage.SetValue(FrameworkElement.HeightProperty, 60.0);
            // No Source is given, so the path is resolved against the row's DataContext, the
            // ModelTypeItem.
            zoneImage.SetBinding(Image.SourceProperty, new Binding("ModelTypeImageSource"));

            // The name zoneRadioButton is what the trigger's SourceName refers to, so the two
            // strings must stay equal.
            FrameworkElementFactory radioButton = new FrameworkElementFactory(typeof(RadioButton), "zoneRadioButton");
            // Rows of one list share one group, so checking a zone unchecks the others of its list.
            radioButton.SetBinding(RadioButton.GroupNameProperty, new Binding("ModelTypeGroupName"));
            // IsChecked writes back into ModelTypeIsChecked, which the hdmi handlers read to find
            // the current zone.
            radioButton.SetBinding(ToggleButton.IsCheckedProperty, new Binding("ModelTypeIsChecked") { Mode = BindingMode.TwoWay });
            // Checked fires both for a user click and when the binding sets IsChecked to true from
            // the data, so this handler also runs when the rows are built.
            radioButton.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ModelTypeItemRadioButton_Checked));
            // Nesting is Grid > RadioButton > Image, so the image is the button's content and a
            // click on it checks the button.
            radioButton.AppendChild(zoneImage);
            itemGrid.AppendChild(radioButton);

            // With the template set directly as ItemTemplate, the DataType passed here does not
            // choose the template; it only records the expected item type.
            DataTemplate template = new DataTemplate(typeof(ModelTypeItem)) { VisualTree = itemGrid };
            // The trigger watches the named RadioButton's IsChecked and applies only while it
            // equals true.
            Trigger checkedTrigger = new Trigger { SourceName = "zoneRadioButton", Property = ToggleButton.IsCheckedProperty, Value = true };
            // Values set through the factory count as template values, which a template trigger
            // overrides. While the row is checked the image shows SelectModelTypeImageSource; when
            // unchecked, the ModelTypeImageSource binding returns. A value set directly on the
            // Image in code would beat the trigger.
            checkedTrigger.Setters.Add(new Setter(Image.SourceProperty, new Binding("SelectModelTypeImageSource"), "zoneImage"));
            template.Triggers.Add(checkedTrigger);
            return template;
        }

        /// <summary>
        /// 媒体列表项模板
        /// </summary>
        private DataTemplate CreateMediaItemTemplate()
        {
            // One horizontal row per ListViewMediaItem, holding the add tile, the media part and
            // the button group side by side.
            FrameworkElementFactory itemPanel = new FrameworkElementFactory(typeof(StackPanel));
            itemPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            // The add tile: only the placeholder row (MediaIndex "0") shows it.
            FrameworkElementFactory addButton = CreateTemplateButton(AddMediaButton_Click, "Add image or video");
            // Each of the three parts takes its visibility from its own item property, so one
            // template can draw either an add tile or a media entry.
            addButton.SetBinding(UIElement.VisibilityProperty, new Binding("AddVisibility"));
            itemPanel.AppendChild(addButton);

            // The media part: number, thumbnail and file name.
            FrameworkElementFactory mediaPanel = new FrameworkElementFactory(typeof(StackPanel));
            mediaPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            // Hiding this panel hides the number, thumbnail and file name together.
            mediaPanel.SetBinding(UIElement.VisibilityProperty, new Binding("MediaVisibility"));
            FrameworkElementFactory indexText = new FrameworkElementFactory(typeof(TextBlock));
            indexText.SetBinding(TextBlock.TextProperty, new Binding("MediaIndex"));
            // A fixed 24-pixel width keeps thumbnails aligned in a column, whatever the number's
            // length.
            indexText.SetValue(FrameworkElement.WidthProperty, 24.0);
            FrameworkElementFactory thumbnail = new FrameworkElementFactory(typeof(Image));
            thumbnail.SetBinding(Image.SourceProperty, new Binding("MediaImageSource"));
            // The same 60-pixel height as the model images; the width follows the aspect ratio.
            thumbnail.SetValue(FrameworkElement.HeightProperty, 60.0);
            FrameworkElementFactory fileText = new FrameworkElementFactory(typeof(TextBlock));
            fileText.SetBinding(TextBlock.TextProperty, new Binding("MediaFileName"));
            // Eight pixels on each side keep the file name off the thumbnail and the buttons.
            fileText.SetValue(FrameworkElement.MarginProperty, new Thickness(8, 0, 8, 0));
            mediaPanel.AppendChild(indexText);
            mediaPanel.AppendChild(thumbnail);
            mediaPanel.AppendChild(fileText);
            itemPanel.AppendChild(mediaPanel);

            // Three buttons in a fixed order: delete, move back, move forward. The handlers are
            // shared across all rows and read the row's MediaIndex from the button's Tag.
            FrameworkElementFactory buttonPanel = new FrameworkElementFactory(typeof(StackPanel));
            buttonPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            // Bound to ButtonVisibility, separate from MediaVisibility, so an item can show its
            // media without its buttons or the reverse.
            buttonPanel.SetBinding(UIElement.VisibilityProperty, new Binding("ButtonVisibility"));
            buttonPanel.AppendChild(CreateTemplateButton(DeleteMediaButton_Click, "Delete"));
            buttonPanel.AppendChild(CreateTemplateButton(MediaIndexBackButton_Click, "Move up"));
            buttonPanel.AppendChild(CreateTemplateButton(MediaIndexForwardButton_Click, "Move down"));
            itemPanel.AppendChild(buttonPanel);

            // mediaSingleListView, dualMediaListView and dualMedia2ListView all use this template.
            return new DataTemplate(typeof(ListViewMediaItem)) { VisualTree = itemPanel };
        }

        /// <summary>
        /// Every button made here, the add tile included, has its Tag bound to the row's MediaIndex
        /// and its Click routed to the given handler. The handler therefore receives the sender
        /// whose Tag identifies the row.
        /// </summary>
        private static FrameworkElementFactory CreateTemplateButton(RoutedEventHandler handler, string text)
        {
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentControl.ContentProperty, text);
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(2));
            // A relative binding, resolved against each generated row's ListViewMediaItem.
            button.SetBinding(FrameworkElement.TagProperty, new Binding("MediaIndex"));
            // AddHandler on the factory attaches the handler to each button built from the
            // template, not to one shared button.
            button.AddHandler(ButtonBase.ClickEvent, handler);
            return button;
        }
        #endregion

        #region 布局工具
        // Combo box items, in the order of the indexes the code stores: the text size list has
        // "48" at index 2; text speed 0 to 3 and direction 0 (left) or 1 (right), as the preview
        // reads them; media animation 0 (fade) or 1 (slide); media speed labels begin with their
        // number of seconds, which is what the page stores.
        private static readonly string[] TextSizes = { "24", "36", "48", "60", "72", "96", "120", "160" };
        /// <summary>
        /// Four entries, so valid text speed indexes are 0 to 3.
        /// </summary>
        private static readonly string[] TextSpeeds = { "Slow", "Normal", "Fast", "Fastest" };
        private static readonly string[] TextAnimations = { "Scroll left", "Scroll right" };
        /// <summary>
        /// Two entries, so a valid media animation index is 0 or 1.
        /// </summary>
        private static readonly string[] MediaAnimations = { "Fade", "Slide" };
        /// <summary>
        /// Four entries in steps of five seconds, so indexes 0 to 3 match 5 to 20 seconds.
        /// </summary>
        private static readonly string[] MediaSpeeds = { "5 seconds", "10 seconds", "15 seconds", "20 seconds" };

        /// <summary>
        /// Used for every combo box of all three editors; each call gets its own items.
        /// </summary>
        private static ComboBox CreateComboBox(string[] items)
        {
            ComboBox comboBox = new ComboBox();
            foreach (string item in items)
            {
                // A new ComboBoxItem is made for every combo, because a ComboBoxItem is an element
                // and can sit in only one ComboBox.
                comboBox.Items.Add(new ComboBoxItem { Content = item });
            }
            return comboBox;
        }

        /// <summary>
        /// Called once for each layout; a new panel is returned every time, since emptyGrid and
        /// dualEmptyGrid need separate elements.
        /// </summary>
        private static Grid CreateEmptyPanel()
        {
            Grid panel = new Grid();
            // The message is centred in its cell and sits under any editor drawn over it.
            panel.Children.Add(new TextBlock
            {
                Text = "This zone has no content yet. Press Add to give it text, media or a web page.",
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            });
            return panel;
        }

        private static void AddRow(Grid grid, UIElement element, GridLength height)
        {
            // A new row is appended for each call, so the order of AddRow calls in the builders is
            // the top-to-bottom order of the page. For example, singleModeGrid ends up with top
            // bar, line, model list, line, content in rows 0 to 4.
            grid.RowDefinitions.Add(new RowDefinition { Height = height });
            // The new row is the last one, so its index is the count minus one; the third AddRow
            // call on a grid places its element in row 2.
            AddToRow(grid, element, grid.RowDefinitions.Count - 1);
        }

        private static void AddToRow(Grid grid, UIElement element, int row)
        {
            // Row is an attached property and can be set before the element joins the grid; WPF
            // uses it once the element is added.
            Grid.SetRow(element, row);
            grid.Children.Add(element);
        }

        private static void AddOverRows(Grid grid, UIElement element)
        {
            // WPF rejects a RowSpan below 1, so the grid must already have at least one row. With
            // five rows the element covers rows 0 to 4.
            Grid.SetRowSpan(element, grid.RowDefinitions.Count);
            grid.Children.Add(element);
        }

        private static StackPanel CreatePanel(params UIElement[] children)
        {
            // A new StackPanel is vertical by default; callers needing a horizontal one change
            // Orientation afterwards.
            StackPanel panel = new StackPanel();
            foreach (UIElement child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        private static Line CreateLine()
        {
            // A one-unit horizontal segment that Stretch.Fill scales to the width the row gives
            // it, drawn one pixel thick in light grey.
            return new Line { X1 = 0, X2 = 1, Stretch = Stretch.Fill, Stroke = Brushes.LightGray, StrokeThickness = 1 };
        }
        #endregion
    }
}
