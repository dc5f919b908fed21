/*
 * Drives the page where a user fills the zones of a chosen layout with content, on one screen or
 * on two. Page_Loaded picks one of two paths. In edit mode it reads the saved project file through
 * setTxtView and hands the parsing to a background loader; otherwise it resets to a fresh single
 * or dual view. The fields recordWhichAddBtn (0 single, 1 first dual screen, 2 second) and
 * recordWhichZone (1 to 3) record where the user is, and they steer sizing, the add button and the
 * dialogs it opens. The page talks to MainWindow and several dialogs through static events,
 * raising some and subscribing to others in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using akr.WPF.Controls;
using DSCreatorDuo.Dialog;
using DSCreatorDuo.EntityItem;
using Image = System.Windows.Controls.Image;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Wpf;
using Microsoft.Web.WebView2.Core;
using System.Threading;
using System.Windows.Documents;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// CreateProjectAddContent.xaml 的互動邏輯
    /// </summary>
    public partial class CreateProjectAddContent : Page
    {
        /// <summary>
        /// 1 selects the single-screen views and 2 the dual-screen ones. Any other value makes
        /// Page_Loaded and setInitMediaItems skip their screen-specific work.
        /// </summary>
        public int screenType;
        /// <summary>
        /// Layout template code for the single screen. addButton_Click compares it against fixed
        /// codes to decide whether a zone gets text directly.
        /// </summary>
        private string modeTypeTemp;
        private string dualModeTypeTemp1;
        private string dualModeTypeTemp2;
        /// <summary>
        /// Zone being edited, from 1 to 3. The model lists are indexed with it minus one, so zone 3
        /// reads entry [2].
        /// </summary>
        private int recordWhichZone = 1;
        /// <summary>
        /// 0 means the single screen, 1 the first dual screen and 2 the second. It is set by
        /// addButton_Click, dualInitView and the two radio handlers, and read by Page_SizeChanged
        /// and passed to ContentTypeDialog.
        /// </summary>
        private int recordWhichAddBtn;
        /// <summary>
        /// When true, Page_Loaded reloads the whole page from the project file instead of starting
        /// empty.
        /// </summary>
        private bool isEditButton;
        /// <summary>
        /// When true and not editing, Page_Loaded leaves the current state untouched, so returning
        /// to the page keeps what was entered.
        /// </summary>
        private bool backToAddContentTag;
        /// <summary>
        /// Counts switches to the second screen; only the first switch may build that screen's
        /// layout list.
        /// </summary>
        private int countHDMI2;

        /// <summary>
        /// Name of the project file without extension. setTxtView, preview and writeToTheFile all
        /// build their paths or windows from it.
        /// </summary>
        public string projectNameToPreviewButton;

        /// <summary>
        /// Media list for the single screen; the next two serve the two dual screens, in the same
        /// order as the model lists.
        /// </summary>
        public ObservableCollection<ListViewMediaItem> mediaItems = new ObservableCollection<ListViewMediaItem>();
        public ObservableCollection<ListViewMediaItem> dualMediaItems = new ObservableCollection<ListViewMediaItem>();
        public ObservableCollection<ListViewMediaItem> dualMedia2Items = new ObservableCollection<ListViewMediaItem>();

        /// <summary>
        /// The setter replaces the field only; a ListView already bound keeps showing the old
        /// collection until its ItemsSource is set again.
        /// </summary>
        public ObservableCollection<ListViewMediaItem> mediasItemlists
        {
            get { return mediaItems; }
            set { mediaItems = value; }
        }
        public ObservableCollection<ListViewMediaItem> dualMediasItemlists
        {
            get { return dualMediaItems; }
            set { dualMediaItems = value; }
        }
        public ObservableCollection<ListViewMediaItem> dualMedias2Itemlists
        {
            get { return dualMedia2Items; }
            set { dualMedia2Items = value; }
        }

        /// <summary>
        /// One entry per layout zone, indexed 0 to 2 for zones 1 to 3. Each entry carries the
        /// zone's checked state and its content item, or null when the zone is empty.
        /// </summary>
        public List<ModelTypeItem> modelItems = new List<ModelTypeItem>();
        public List<ModelTypeItem> dualModelItems1 = new List<ModelTypeItem>();
        public List<ModelTypeItem> dualModelItems2 = new List<ModelTypeItem>();

        private bool contentTextChangeTag;
        private bool initColorText;
        private bool initColorBack;
        private bool dualContentTextChangeTag;
        private bool initColorText1;
        private bool initColorBack1;
        private bool dualContentText2ChangeTag;
        private bool initColorText2;
        private bool initColorBack2;

        private bool linkTextChangeTag;
        private bool dualLinkTextChangeTag;
        private bool dualLinkText2ChangeTag;
        /// <summary>
        /// Expanded with Environment.ExpandEnvironmentVariables before use; a project named Demo
        /// maps to the expanded folder plus \Demo.txt.
        /// </summary>
        private readonly string projectFilePath = @"%LOCALAPPDATA%\Northwind Displays";//path
        private readonly string tempMediaFolderPath = @"%LOCALAPPDATA%\Northwind Displays\tempMedia";//tempMedia folderpath
        /// <summary>
        /// Static events raised by this page. They are invoked directly without a null check, so
        /// each one needs at least one subscriber, because invoking an event with none throws
        /// NullReferenceException.
        /// </summary>
        public static event SendLayoutTemplateForEditButton sendLayoutTemplateForEditBtnDelegate;

        public static event MainWindowCreateProjectNextButtonForEditButton mainWindowNextBtnForEditBtnDelegate;

        public static event MainWindowCreateProjectNextButton mainWindowNextButtonDelegate;

        public static event MainWindowCreateProjectNextButtonMedia mainWindowNextButtonMediaDelegate;

        public static event SendParameterToMainWindow sendParameterToMainWindowDelegate;

        public static event MaskShow maskShowDelegate;

        public static event MaskDismiss maskDismissDelegate;

        public static event TxtLoadJsonSingle setTxtReturnDelegate;

        public static event TxtLoadJsonDual setTxtReturnDualDelegate;
        /// <summary>
        /// Subscribes instance handlers to static events on the dialogs, on MainWindow and on this
        /// class. Those handlers are how selections, deletions, layout choices and loaded file data
        /// reach this page.
        /// </summary>
        public CreateProjectAddContent()
        {

            InitializeComponent();
            // Runs before any caller can set screenType, so screenType is still 0 here and neither
            // branch of setInitMediaItems replaces a collection.
            setInitMediaItems();
            DSCreatorDuo.Dialog.ContentTypeDialog.selectButtonDelegate += new ContentTypeDialog.SelectButtonCallback(SelectButtonDelegate);
            DSCreatorDuo.Dialog.DeleteProjectDialog.deleteButtonDelegate += new DeleteProjectDialog.DeleteButtonCallback(DeleteButtonDelegate);
            MainWindow.dualModelItemsClearDelegate += new MainWindow.DualModelItemsToAddContent(DualModelItemsClearDelegate);
            MainWindow.layoutTemplateDelegate += new MainWindow.SelectLayoutTemplateToAddContent(LayoutTemplateDelegate);
            MainWindow.dualLayoutTemplateDelegate += new MainWindow.DualSelectLayoutTemplateToAddContent(DualLayoutTemplateDelegate);
            MainWindow.noticeAddContentSendParameterDelegate += new MainWindow.NoticeAddContentSendParameter(SendParameterDelegate);
            MainWindow.clearAddContentDelegate += new MainWindow.ClearAddContentValueCallback(ClearAddContentDelegate);
            MainWindow.sendParameterBackToAddContentDelegate += new MainWindow.SendParameterBackToAddContent(ParameterBackDelegate);
            MainWindow.saveColorCallbackDelegate += new MainWindow.SaveColorCallback(SaveColorDelegate);
            MainWindow.projectEditToAddContentDelegate += new MainWindow.ProjectEditToAddContent(ProjectEditDelegate);
            MainWindow.tellAddContentNameChangedDelegate += new MainWindow.ChangeProjectName(NowProjectNameDelegate);
            MainWindow.windowSizedDelegate += new MainWindow.WindowSize(WindowSizedDelegate);
            // The background loaders started in setTxtView receive these same static events. Their
            // results therefore arrive through setSingleFromTxtDelegate and
            // setDualFromTxtDelegate.
            setTxtReturnDelegate += new TxtLoadJsonSingle(setSingleFromTxtDelegate);
            setTxtReturnDualDelegate += new TxtLoadJsonDual(setDualFromTxtDelegate);
        }

        /// <summary>
        /// Gives each media list a single placeholder entry and binds it. The dual screens each get
        /// their own collection, so editing one list never changes the other.
        /// </summary>
        private void setInitMediaItems()
        {
            if (screenType == 1)
            {
                mediaItems = GetInitMedia();
                // GetInitMedia returns exactly one item, so this count check passes whenever the
                // branch runs.
                if (mediaItems.Count > 0)
                {
                    mediaSingleListView.ItemsSource = mediaItems;
                }
            }
            else if (screenType == 2)
            {
                dualMediaItems = GetInitMedia();
                if (dualMediaItems.Count > 0)
                {
                    dualMediaListView.ItemsSource = dualMediaItems;
                }
                dualMedia2Items = GetInitMedia();
                if (dualMedia2Items.Count > 0)
                {
                    dualMedia2ListView.ItemsSource = dualMedia2Items;
                }
            }
        }

        /// <summary>
        /// Builds a new collection on every call, holding a placeholder item with id "0", no media,
        /// the first visibility shown and the other two hidden.
        /// </summary>
        private ObservableCollection<ListViewMediaItem> GetInitMedia()
        {
            return new ObservableCollection<ListViewMediaItem>()
                    {
                        new ListViewMediaItem("0",null,null,Visibility.Visible,Visibility.Hidden,Visibility.Hidden),

                    };
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("CreateProjectAddContent");
            SetLanguage(MainWindow.languageCode);
            // Editing discards any zone lists left from an earlier project before setTxtView
            // rebuilds them from the file, so stale zones cannot mix with the loaded ones.
            if (isEditButton)
            {
                modelItems.Clear();
                dualModelItems1.Clear();
                dualModelItems2.Clear();
                recordWhichZone = 1;
                setTxtView();
                // Raised only after setTxtView has started loading, so MainWindow is told about
                // edit mode once the layout is already shown.
                mainWindowNextBtnForEditBtnDelegate(isEditButton);
            }
            else
            {
                // A fresh project clears the content editor before showing the empty view, so no
                // text from a previous session is left on screen.
                if (!backToAddContentTag)
                {
                    // A new project starts at zone 1 of its first screen, with no editor shown and,
                    // on a single screen, Preview off until a zone gets content.
                    recordWhichZone = 1;
                    if (screenType == 1)//單螢幕
                    {
                        recordWhichAddBtn = 0;
                        previewButton.IsEnabled = false;
                        ClearContenView();
                        singleInitView();
                    }
                    else if (screenType == 2)//雙螢幕
                    {
                        // Dual mode starts on the first screen; dualInitView sets the same value
                        // and checks the first HDMI radio button.
                        recordWhichAddBtn = 1;
                        ClearContenView();
                        dualInitView();
                    }
                }
            }
        }
        /// <summary>
        /// Places controls from the page size with fixed offsets. For example, at 1280 by 800 the
        /// add button's margin is 1192 by 620, the text scroller is 652 high, the media scroller
        /// 540 high and the media list 1104 wide. The dual-screen controls are resized whatever
        /// mode is active, and only the grid for the current recordWhichAddBtn is stretched.
        /// </summary>
        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            addButton.Margin = new Thickness(this.Width - 88, this.Height - 180, 0, 0);
            textScrollViewer.Height = this.Height - 148;
            mediaScrollViewer.Height = this.Height - 260;
            mediaSingleListView.Width = this.Width - 176;
            singleLine1.X2 = this.Width;
            singleLine2.X2 = this.Width;

            dualAddButton.Margin = new Thickness(this.Width - 88, this.Height - 180, 0, 0);
            dualHDMI_14Grid.Height = this.Height - 244;
            dualTextScrollViewer.Height = this.Height - 148;
            dualMediaScrollViewer.Height = this.Height - 260;
            dualMediaListView.Width = this.Width - 176;
            dualLine1.X2 = this.Width;
            dualLine2.X2 = this.Width;

            dualHDMI_20Grid.Height = this.Height - 244;
            dualText2ScrollViewer.Height = this.Height - 148;
            dualMedia2ScrollViewer.Height = this.Height - 260;
            dualMedia2ListView.Width = this.Width - 176;
            if (recordWhichAddBtn == 0)
            {
                singleModeGrid.Width = this.Width;
                singleModeGrid.Height = this.Height;
                // A page shorter than the work area puts the bottom bar 152 above the bottom edge,
                // otherwise 132. At a height of 800 that gives a top margin of 648 or 668.
                if (this.Height < SystemParameters.WorkArea.Height)
                {
                    bottomBarGrid.Margin = new Thickness(0, this.Height - 152, 0, 0);
                }
                else
                {
                    bottomBarGrid.Margin = new Thickness(0, this.Height - 132, 0, 0);
                }
                    
            }
            else if (recordWhichAddBtn == 1)
            {
                dualModeGrid.Width = this.Width;
                dualModeGrid.Height = this.Height;
                if (this.Height < SystemParameters.WorkArea.Height)
                {
                    dualBottomBarGrid.Margin = new Thickness(0, this.Height - 152, 0, 0);
                }
                else
                {
                    dualBottomBarGrid.Margin = new Thickness(0, this.Height - 132, 0, 0);
                } 
            }
            else if (recordWhichAddBtn == 2)
            {
                dualModeGrid.Width = this.Width;
                dualModeGrid.Height = this.Height;
                if (this.Height < SystemParameters.WorkArea.Height)
                {
                    dualBottomBarGrid.Margin = new Thickness(0, this.Height - 152, 0, 0);
                }
                else
                {
                    dualBottomBarGrid.Margin = new Thickness(0, this.Height - 132, 0, 0);
                }
            }
        }
        public void SetLanguage(string language) //Change language
        {
            // Instantiate new resource dictionary.
            ResourceDictionary theme = new ResourceDictionary();
            // Unknown or null codes fall back to the English strings. Each call replaces the
            // merged dictionary of the previous one.
            switch (language)
            {
                case "en":
                    theme.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    theme.Source = new Uri(@"..\Language\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    theme.Source = new Uri(@"..\Language\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    theme.Source = new Uri(@"..\Language\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    theme.Source = new Uri(@"..\Language\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    theme.Source = new Uri(@"..\Language\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    theme.Source = new Uri(@"..\Language\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    theme.Source = new Uri(@"..\Language\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                default:
                    theme.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
            }
            // Add theme resource
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(theme);
        }

        //讀取專案資料夾下的檔案
        private void setTxtView()
        {
            Console.WriteLine("setTxtView");
            // The mask is shown before the file is read, so the page is covered while the
            // background loader is still filling the zone lists.
            maskShowDelegate();
            // Expects the saved project JSON. A file with a "single_screen" key is treated as
            // single screen, and any other file must carry both "main_screen" and "sub_screen".
            JObject whichScreenObj = getProjectContent(projectNameToPreviewButton);
            if (whichScreenObj.ContainsKey("single_screen"))
            {
                previewButton.IsEnabled = true;
                singleInitView();
                recordWhichAddBtn = 0;
                // The screen object is serialized back to text and parsed again just to read its
                // "layout_template" string.
                modeTypeTemp = (string)JObject.Parse(whichScreenObj["single_screen"].ToString())["layout_template"];
                Console.WriteLine("modeTypeTemp = {0}",modeTypeTemp);
                // The layout list is built before the loader starts, so the loader fills zones
                // that already exist in modelItems.
                showModelTypeFunction(modeTypeTemp);
                LoadJsonSingle loader = new LoadJsonSingle(whichScreenObj, modelItems, setTxtReturnDelegate);
                // Parsing runs on a separate thread. Its results come back through the static
                // event handed to the loader rather than through the list directly.
                Thread thread = new Thread(new ThreadStart(loader.StartLoading));
                thread.Start();
                // The single screen has no second template, so an empty string is sent in that
                // slot.
                sendLayoutTemplateForEditBtnDelegate(modeTypeTemp, "");
            }
            else
            {
                dualPreviewButton.IsEnabled = true;
                dualInitView();
                JObject whichMainScreenObj = JObject.Parse(whichScreenObj["main_screen"].ToString());
                JObject whichSubScreenObj = JObject.Parse(whichScreenObj["sub_screen"].ToString());
                string whichType1 = (string)whichMainScreenObj["layout_template"];
                string whichType2 = (string)whichSubScreenObj["layout_template"];
                dualModeTypeTemp1 = whichType2;
                dualModeTypeTemp2 = whichType1;
                // Both screens' layout lists are built here. Because dualModelItems2 is then no
                // longer empty, hdmi2RadioButton_Checked does not rebuild it.
                showDualModelTypeFunction(1, dualModeTypeTemp1);
                showDualModelTypeFunction(2, dualModeTypeTemp2);
                LoadJsonDual loader = new LoadJsonDual(whichScreenObj, dualModelItems1, dualModelItems2, setTxtReturnDualDelegate);
                Thread thread = new Thread(new ThreadStart(loader.StartLoading));
                thread.Start();
                sendLayoutTemplateForEditBtnDelegate(dualModeTypeTemp1, dualModeTypeTemp2);
            }
        }

        /// <summary>
        /// Shows every single-screen panel and hides every dual one, then sizes them. The bottom
        /// bar always gets the 152 offset here, whatever the work area height.
        /// </summary>
        private void singleInitView()
        {
            Console.WriteLine("singleInitView");
            singleModeGrid.Visibility = System.Windows.Visibility.Visible;
            projectModelGrid.Visibility = System.Windows.Visibility.Visible;
            emptyGrid.Visibility = System.Windows.Visibility.Visible;
            bottomBarGrid.Visibility = System.Windows.Visibility.Visible;
            addButton.Visibility = System.Windows.Visibility.Visible;
            dualModeGrid.Visibility = System.Windows.Visibility.Hidden;
            dualProjectModelGrid.Visibility = System.Windows.Visibility.Hidden;
            dualEmptyGrid.Visibility = System.Windows.Visibility.Hidden;
            dualBottomBarGrid.Visibility = System.Windows.Visibility.Hidden;
            dualAddButton.Visibility = System.Windows.Visibility.Hidden;
            singleModeGrid.Width = this.Width;
            singleModeGrid.Height = this.Height;
            bottomBarGrid.Margin = new Thickness(0, this.Height - 152, 0, 0);
            addButton.Margin = new Thickness(this.Width - 88, this.Height - 180, 0, 0);
        }
        private void dualInitView()
        {
            Console.WriteLine("dualInitView");
            singleModeGrid.Visibility = System.Windows.Visibility.Hidden;
            projectModelGrid.Visibility = System.Windows.Visibility.Hidden;
            emptyGrid.Visibility = System.Windows.Visibility.Hidden;
            bottomBarGrid.Visibility = System.Windows.Visibility.Hidden;
            addButton.Visibility = System.Windows.Visibility.Hidden;
            dualModeGrid.Visibility = System.Windows.Visibility.Visible;
            dualProjectModelGrid.Visibility = System.Windows.Visibility.Visible;
            dualEmptyGrid.Visibility = System.Windows.Visibility.Visible;
            dualBottomBarGrid.Visibility = System.Windows.Visibility.Visible;
            dualAddButton.Visibility = System.Windows.Visibility.Visible;
            // Resets to the first screen before the radio button is checked, so the sizing and add
            // button start out on screen 1.
            recordWhichAddBtn = 1;
            dualModeGrid.Width = this.Width;
            dualModeGrid.Height = this.Height;
            // Checking the button raises hdmi1RadioButton_Checked when it was unchecked, which
            // binds and shows screen 1's zones. If it was already checked, no event fires.
            hdmi1RadioButton.IsChecked = true;
            dualBottomBarGrid.Margin = new Thickness(0, this.Height - 152, 0, 0);
            dualAddButton.Margin = new Thickness(this.Width - 88, this.Height - 180, 0, 0);
            dualHDMI_14Grid.Height = this.Height - 244;
        }

        /// <summary>
        /// The number passed to NoteDialog is 1 here for the single view and 2 in the dual handler
        /// below.
        /// </summary>
        private void infoButton_Click(object sender, RoutedEventArgs e)
        {
            NoteDialog nDialog = new NoteDialog(1);
            nDialog.ShowDialog();
        }

        private void dualInfoButton_Click(object sender, RoutedEventArgs e)
        {
            NoteDialog nDialog = new NoteDialog(2);
            nDialog.ShowDialog();
        }

        /// <summary>
        /// Makes screen 1 the active one. It finds the first checked zone among the first three,
        /// binds screen 1's list, shows its grid and loads the editor with that zone's content when
        /// the zone has any.
        /// </summary>
        private void hdmi1RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                dualModelListView1.Visibility = System.Windows.Visibility.Visible;
                dualModelListView2.Visibility = System.Windows.Visibility.Hidden;
                recordWhichAddBtn = 1;
                // If no zone is checked, recordWhichZone keeps its previous value. A list with
                // fewer entries than an index probed throws, and the catch below only logs the
                // message, so the rest of the update is skipped.
                if (dualModelItems1[0].ModelTypeIsChecked)
                {
                    recordWhichZone = 1;
                }
                else if (dualModelItems1[1].ModelTypeIsChecked)
                {
                    recordWhichZone = 2;
                }
                else if (dualModelItems1[2].ModelTypeIsChecked)
                {
                    recordWhichZone = 3;
                }
                dualModelListView1.ItemsSource = dualModelItems1;
                // Refresh makes the list redraw checked states that changed on items already
                // bound.
                CollectionViewSource.GetDefaultView(dualModelItems1).Refresh();
                if (dualModelItems1 != null)
                {
                    dualEmptyGrid.Visibility = System.Windows.Visibility.Visible;
                    dualAddButton.Visibility = System.Windows.Visibility.Visible;
                    dualHDMI_14Grid.Visibility = System.Windows.Visibility.Visible;
                    dualHDMI_20Grid.Visibility = System.Windows.Visibility.Hidden;
                    dualHDMI_14Grid.Height = this.Height - 244;
                    if (recordWhichZone == 1)
                    {
                        if (dualModelItems1[0].ConentItem != null)
                        {
                            // Passes screen 1 and the zone number; zones without content leave the
                            // editor as it is.
                            setValueFunction(1, 1);
                        }
                    }
                    else if (recordWhichZone == 2)
                    {
                        if (dualModelItems1[1].ConentItem != null)
                        {
                            setValueFunction(1, 2);
                        }
                    }
                    else if (recordWhichZone == 3)
                    {
                        if (dualModelItems1[2].ConentItem != null)
                        {
                            setValueFunction(1, 3);
                        }
                    }

                }
            }
            catch (Exception msg)
            {
                Console.WriteLine("hdmi1RadioButton_Checked Message = {0}", msg.Message);
            }
        }

        /// <summary>
        /// Does the same as hdmi1RadioButton_Checked for screen 2, with the one addition of
        /// building that screen's layout on the first switch.
        /// </summary>
        private void hdmi2RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The second screen's layout is built only on the first switch to it, and only
                // when its list is empty; setTxtView or an earlier visit has built it otherwise.
                if (countHDMI2 == 0)
                {
                    if (dualModelItems2.Count == 0)
                    {
                        // Built from dualModeTypeTemp2. When that template is still unset the
                        // build uses whatever showDualModelTypeFunction does with it.
                        showDualModelTypeFunction(2, dualModeTypeTemp2);
                    }
                    countHDMI2++;
                }
                
                dualModelListView1.Visibility = System.Windows.Visibility.Hidden;
                dualModelListView2.Visibility = System.Windows.Visibility.Visible;
                recordWhichAddBtn = 2;
                if (dualModelItems2[0].ModelTypeIsChecked)
                {
                    recordWhichZone = 1;
                }
                else if (dualModelItems2[1].ModelTypeIsChecked)
                {
                    recordWhichZone = 2;
                }
                else if (dualModelItems2[2].ModelTypeIsChecked)
                {
                    recordWhichZone = 3;
                }
                dualModelListView2.ItemsSource = dualModelItems2;
                CollectionViewSource.GetDefaultView(dualModelItems2).Refresh();
                if (dualModelItems2 != null)
                {
                    dualEmptyGrid.Visibility = System.Windows.Visibility.Visible;
                    dualAddButton.Visibility = System.Windows.Visibility.Visible;
                    dualHDMI_14Grid.Visibility = System.Windows.Visibility.Hidden;
                    dualHDMI_20Grid.Visibility = System.Windows.Visibility.Visible;
                    dualHDMI_20Grid.Height = this.Height - 244;
                    if (recordWhichZone == 1)
                    {
                        if (dualModelItems2[0].ConentItem != null)
                        {
                            setValueFunction(2, 1);
                        }
                    }
                    else if (recordWhichZone == 2)
                    {
                        if (dualModelItems2[1].ConentItem != null)
                        {
                            setValueFunction(2, 2);
                        }
                    }
                    else if (recordWhichZone == 3)
                    {
                        if (dualModelItems2[2].ConentItem != null)
                        {
                            setValueFunction(2, 3);
                        }
                    }

                }

            }
            catch (Exception msg)
            {
                Console.WriteLine("hdmi2RadioButton_Checked Message = {0}", msg.Message);
            }

        }

        /// <summary>
        /// LeaveDialog is modal; whichChangeButton is 0 for the single screen and 1 for the dual
        /// one, with whichButtonClick 2 in both.
        /// </summary>
        private void changeLayoutButton_Click(object sender, RoutedEventArgs e)
        {
            LeaveDialog dialog = new LeaveDialog();
            dialog.whichButtonClick = 2;
            dialog.whichChangeButton = 0;
            dialog.ShowDialog();
        }

        private void dualChangeLayoutButton_Click(object sender, RoutedEventArgs e)
        {
            LeaveDialog dialog = new LeaveDialog();
            dialog.whichButtonClick = 2;
            dialog.whichChangeButton = 1;
            dialog.ShowDialog();
        }

        private void previewButton_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("previewButton_Click projectNameToPreviewButton = {0}", projectNameToPreviewButton);
            // The project content is prepared before the window opens, and PreViewWindow gets only
            // the project name. Show is modeless, so the editor stays usable while the preview is
            // open.
            txtJsonSingle();
            PreViewWindow pDialog = new PreViewWindow(projectNameToPreviewButton);
            pDialog.Show();
        }

        private void dualPreviewButton_Click(object sender, RoutedEventArgs e)
        {
            txtJsonDual();
            PreViewWindow pDialog = new PreViewWindow(projectNameToPreviewButton);
            pDialog.Show();
        }

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            recordWhichAddBtn = 0;
            // In these three layouts zone 3 takes text without a type choice, and in the next
            // three zone 1 does. That zone gets a new text item with fixed default values, and the
            // text editor opens without the dialog.
            if (modeTypeTemp == "16_9_H_1" || modeTypeTemp == "16_9_H_2" || modeTypeTemp == "9_16_V_2")
            {
                if (recordWhichZone == 3)
                {
                    recordWhichZone = 3;

                    modelItems[2].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
                    ShowContenTextView(0);
                    return;
                }
            }
            else if (modeTypeTemp == "16_9_H_3" || modeTypeTemp == "16_9_H_4" || modeTypeTemp == "9_16_V_3")
            {
                if (recordWhichZone == 1)
                {
                    recordWhichZone = 1;
                    modelItems[0].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
                    ShowContenTextView(0);
                    return;
                }
            }
            // All other zones let the user pick a type. The constructor subscribed
            // SelectButtonDelegate to this dialog's static selectButtonDelegate event, and the
            // add-button code and zone number go with the dialog.
            ContentTypeDialog cDialog = new ContentTypeDialog();
            cDialog.whichAddButton = recordWhichAddBtn;
            cDialog.whichZoneNum = recordWhichZone;
            cDialog.ShowDialog();
        }

        //讀取專案檔案的內容, 無法讀取時為 null
        private JObject getProjectContent(string projectName)
        {
            // For example, projectName "Demo" gives the expanded project folder plus \Demo.txt.
            string projectPath = Environment.ExpandEnvironmentVariables(projectFilePath) + "\\" + projectName + ".txt";
            try
            {
                if (File.Exists(projectPath))
                {
                    // Returns null when the file is missing, and also when reading or parsing
                    // throws, in which case the exception is only logged.
                    return JObject.Parse(File.ReadAllText(projectPath));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("exception = {0}", ex);
            }
            return null;
        }

        //寫入目前專案的檔案, 如同 MainWindow 只寫入已存在的檔案
        private void writeToTheFile(string json)
        {
            // Uses the current project name, so projectNameToPreviewButton must be set before the
            // call.
            string filePath = Environment.ExpandEnvironmentVariables(projectFilePath) + "\\" + projectNameToPreviewButton + ".txt";
            try
            {
                // A missing file is skipped silently rather than created, and IO errors are logged
                // and swallowed, so the caller gets no sign that nothing was written.
                if (File.Exists(filePath))
                {
                    File.WriteAllText(filePath, json);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("exception = {0}", ex);
            }
        }
    }
}
