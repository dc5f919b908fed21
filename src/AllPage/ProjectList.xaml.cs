/*
 * Builds a WPF page that lists saved projects, split into a single-screen tab and a dual-screen
 * tab. GetProjectItem scans a local folder for .txt files holding JSON, turns each one into a
 * ProjectModel with preview images chosen by layout template, and fills one of two lists. The tab
 * handlers, Page_Loaded and the delete handler all clear both lists, reload them from disk and
 * bind the active list to ProjectListbox. Clicking an entry toggles a single selection that shows
 * the edit bar and upload button. The edit, preview, delete and upload actions then act on the
 * selected name, either through dialogs or through the static events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Newtonsoft.Json.Linq;
using System.IO;
using DSCreatorDuo.Dialog;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// ProjectList.xaml 的互動邏輯
    /// </summary>
    public partial class ProjectList : Page
    {
        /// <summary>
        /// Entries for the single-screen tab. GetProjectItem rebuilds this list from disk, and when
        /// the list is non-empty it ends with three blank entries.
        /// </summary>
        List<ProjectModel> Singelprojectitems = new List<ProjectModel>() { };
        /// <summary>
        /// Entries for the dual-screen tab, built the same way as the single-screen list.
        /// </summary>
        List<ProjectModel> Dualprojectitems = new List<ProjectModel>() { };
        /// <summary>
        /// Maps a project's layout_template value to the pack URI of its preview image. A template
        /// value missing from this map makes the dictionary lookup in GetProjectItem throw.
        /// </summary>
        Dictionary<string, string> FilePathPairs = new Dictionary<string, string>() { };
        /// <summary>
        /// Holds an unexpanded environment variable. Each use passes it through
        /// Environment.ExpandEnvironmentVariables before touching the file system.
        /// </summary>
        private readonly string projectFilePath = @"%LOCALAPPDATA%\Northwind Displays";

        /// <summary>
        /// Signature for passing a project name plus a screen type (1 for single, 2 for dual) to
        /// whoever subscribes.
        /// </summary>
        public delegate void ProjectEditToMainWindow(string projectName, int screenType);
        public delegate void ScreenTypeToMainWindow(int type);
        /// <summary>
        /// The events are static, so every subscriber receives raises from any ProjectList
        /// instance. They are invoked without a null check, so nothing may be subscribed when they
        /// fire.
        /// </summary>
        public static event ProjectEditToMainWindow? projectEditDelegate;
        public static event ScreenTypeToMainWindow? screenTypeDelegate;

        public ProjectList()
        {
            // Must run first so that the named XAML elements exist before any handler touches
            // them.
            InitializeComponent();

            // Keys are the layout_template strings stored in project files, and values are pack
            // URIs to built-in preview images. Dual projects look up both their main and sub
            // templates here.
            FilePathPairs.Add("16_9_H_0", "pack://application:,,,/Image/im_screen-v@2x.png");
            FilePathPairs.Add("16_9_H_1", "pack://application:,,,/Image/im_screen-vtl@2x.png");
            FilePathPairs.Add("16_9_H_2", "pack://application:,,,/Image/im_screen-vtr@2x.png");
            FilePathPairs.Add("16_9_H_3", "pack://application:,,,/Image/im_screen-vbl@2x.png"); 
            FilePathPairs.Add("16_9_H_4", "pack://application:,,,/Image/im_screen-vbr@2x.png");
            FilePathPairs.Add("9_16_V_0", "pack://application:,,,/Image/im_screen-h@2x.png");
            FilePathPairs.Add("9_16_V_1", "pack://application:,,,/Image/im_screen-h3@2x.png");
            FilePathPairs.Add("9_16_V_2", "pack://application:,,,/Image/im_screen-ht@2x.png");
            FilePathPairs.Add("9_16_V_3", "pack://application:,,,/Image/im_screen-hb@2x.png");
            FilePathPairs.Add("4_3_H_0", "pack://application:,,,/Image/im_screen-v43@2x.png");
            FilePathPairs.Add("4_3_H_1", "pack://application:,,,/Image/im_screen-vl@2x.png");

            // Each constructed page adds its own handler to these static events. The OK button of
            // ItemNotFoundDialog routes back to ItemNotFoundDelegate, and window resizes route to
            // WindowSizedDelegate.
            ItemNotFoundDialog.ItemDialogOkBtn_delegate += ItemNotFoundDelegate;
            MainWindow.windowSizedDelegate += WindowSizedDelegate;
        }

        /// <summary>
        /// Swaps this page's string resources for the given language code. For example, "ja" loads
        /// Strings.ja-JP.xaml.
        /// </summary>
        public void SetLanguage(string language)
        {
            ResourceDictionary dictionary = new ResourceDictionary();

            // The codes are matched exactly and are case-sensitive, so "zh-TW" falls through to
            // the default English dictionary.
            switch (language)
            {
                case "en":
                    dictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    dictionary.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    dictionary.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    dictionary.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    dictionary.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    dictionary.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    dictionary.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    dictionary.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                // Any unknown code, including an empty one, falls back to the English strings.
                default:
                    dictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }

            // Page_Loaded calls this on every load; each call replaces the last call's dictionary.
            this.Resources.MergedDictionaries.Clear();
            // Only this page's resources are replaced, and application-level dictionaries are left
            // alone.
            this.Resources.MergedDictionaries.Add(dictionary);
        }

        /// <summary>
        /// Runs each time the page loads. It applies the current language, rebuilds both lists from
        /// disk and shows whichever tab is marked active by SingleBar's visibility.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Debug trace to the console.
            Console.WriteLine("ProjectList");

            // Reads the shared language code that MainWindow exposes.
            SetLanguage(MainWindow.languageCode);

            //clear items
            Singelprojectitems.Clear();
            // Both lists are cleared because GetProjectItem only appends, so skipping this would
            // duplicate every project on each load.
            Dualprojectitems.Clear();

            //Get Project item
            GetProjectItem();

            // No project is selected after a reload, so the edit bar and upload button are hidden
            // and the new-project button is shown.
            ProjectEditbar.Visibility = Visibility.Hidden;
            UploadProject.Visibility = Visibility.Hidden;
            NewProject.Visibility = Visibility.Visible;

            // SingleBar's visibility serves as the record of which tab is active, and every
            // handler below branches on it.
            if (this.SingleBar.Visibility == Visibility.Visible)
            {

                if (Singelprojectitems.Count > 0)
                {
                    // Rebinds ItemsSource to the freshly filled list object.
                    this.ProjectListbox.ItemsSource = Singelprojectitems;

                    // Refreshing the default view makes the ListBox pick up in-place changes,
                    // because List<T> raises no change notifications.
                    ICollectionView view1 = CollectionViewSource.GetDefaultView(Singelprojectitems);
                    view1.Refresh();

                    ProjectListGrid.Visibility = Visibility.Visible;
                    EmptyProjectGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    // With no projects on disk the list area is hidden and the empty-state grid is
                    // shown instead.
                    ProjectListGrid.Visibility = Visibility.Hidden;
                    EmptyProjectGrid.Visibility = Visibility.Visible;
                }

                // Runs the single-tab handler with null arguments. That handler acts only when
                // SingleBar is hidden, so its styling and reload run only in that state.
                StackPanel_MouseLeftButtonDown(null, null);
            }
            else
            {
                if (Dualprojectitems.Count > 0)
                {
                    this.ProjectListbox.ItemsSource = Dualprojectitems;

                    ICollectionView view1 = CollectionViewSource.GetDefaultView(Dualprojectitems);
                    view1.Refresh();

                    ProjectListGrid.Visibility = Visibility.Visible;
                    EmptyProjectGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    ProjectListGrid.Visibility = Visibility.Hidden;
                    EmptyProjectGrid.Visibility = Visibility.Visible;
                }

                // If DualBar is still hidden, this switches styling to the dual tab and reloads
                // the lists a second time. If DualBar is already visible, the handler does
                // nothing.
                StackPanel_MouseLeftButtonDown_1(null, null);
            }
        }

        /// <summary>
        /// Repositions the floating buttons and edit bar from the page's explicit Width and Height,
        /// which WindowSizedDelegate sets, rather than from the event's new size.
        /// </summary>
        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Debug trace of the current size.
            Console.WriteLine("Page_SizeChanged W=" + this.Width.ToString());
            Console.WriteLine("Page_SizeChanged H=" + this.Height.ToString());

            // The top bar and the list track the page's full width.
            this.TopBarGrid.Width = this.Width;
            this.ProjectListGrid.Width = this.Width;

            // Both buttons sit 104 px from the right and 180 px from the bottom at the same spot,
            // and only one is visible at a time. For example, at 1280×800 both get a left margin
            // of 1176 and a top margin of 620.
            NewProject.Margin = new Thickness(this.Width - 104, this.Height - 180, 0, 0);
            // Shares the position of NewProject, because the selection state swaps which of the
            // two is visible.
            UploadProject.Margin = new Thickness(this.Width - 104, this.Height - 180, 0, 0);

            // Compares against the desktop work area, which excludes the taskbar.
            double screenHeight = SystemParameters.WorkArea.Height;
            // A page shorter than the work area puts the edit bar 152 px above the bottom, and
            // otherwise the offset is 132 px. For example, a height of 800 under a taller work
            // area gives a top margin of 648.
            if (this.Height < screenHeight)
            {
                // Used when the page is shorter than the work area.
                ProjectEditbar.Margin = new Thickness(0, this.Height - 152, 0, 0);
            }
            else
            {
                // Used when the page is at least as tall as the work area.
                ProjectEditbar.Margin = new Thickness(0, this.Height - 132, 0, 0);
            }
        }

        /// <summary>
        /// Appends one ProjectModel per valid project file to the single or dual list. Callers must
        /// clear both lists first, because nothing here removes existing entries.
        /// </summary>
        private void GetProjectItem()
        {
            // Expands %LOCALAPPDATA% into the real folder path.
            string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);

            Console.WriteLine("folderPath = {0}", folderPath);
            
            // Creates the folder on first run so that GetFiles below does not throw.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            //幫每個txt檔創立專案
            DirectoryInfo root = new DirectoryInfo(folderPath);
            // Only top-level *.txt files are read. The project name is the file name with ".txt"
            // removed.
            foreach (FileInfo f in root.GetFiles("*.txt"))
            {
                Console.WriteLine(f.FullName);
                // Reads the whole file; an I/O error here is not caught and leaves the method.
                string jsonString = File.ReadAllText(f.FullName);

                JObject jsonObject;

                // A file whose text is not a JSON object is deleted from disk and skipped.
                try
                {
                    jsonObject = JObject.Parse(jsonString);
                }
                catch
                {
                    // The bad file is deleted permanently, not only hidden from the list.
                    File.Delete(f.FullName);
                    continue;
                }

                // Any file whose name contains "temp__File" is deleted even when its JSON is
                // valid, so it never appears in either list.
                if (f.Name.Contains("temp__File"))
                {
                    File.Delete(f.FullName);
                    continue;
                }
                
                // The presence of a "single_screen" key decides the tab. Every other file is
                // treated as dual and must have both "main_screen" and "sub_screen".
                if (jsonObject.ContainsKey("single_screen"))
                {
                    // Re-parses the nested object from its text to get a standalone JObject, which
                    // is also stored on the model as Singlescreen.
                    JObject layout = JObject.Parse(jsonObject["single_screen"].ToString());
                    
                    // A new single entry starts unselected on a white background, with only the
                    // single preview visible.
                    ProjectModel project1 = new ProjectModel
                    {
                        ProjectName = f.Name.Replace(".txt", ""),
                        ProjectPath = f.FullName,
                        ImageSource = LoadImage(FilePathPairs[layout["layout_template"].ToString()]),
                        Selected = false,
                        Selectimage = Visibility.Hidden,
                        BGColor = Brushes.White,
                        Single = Visibility.Visible,
                        Dual = Visibility.Hidden,
                        Singlescreen = layout
                    };

                    // Adds the entry to the single-screen list.
                    Singelprojectitems.Add(project1);
                }
                else
                {
                    // A missing main_screen, sub_screen or layout_template key, or a template
                    // absent from FilePathPairs, throws out of this method and leaves the lists
                    // partly filled.
                    JObject mlayout = JObject.Parse(jsonObject["main_screen"].ToString());
                    JObject slayout = JObject.Parse(jsonObject["sub_screen"].ToString());

                    // A dual entry carries separate main and sub preview images and keeps both
                    // layout objects for later use.
                    ProjectModel project2 = new ProjectModel
                    {
                        ProjectName = f.Name.Replace(".txt", ""),
                        ProjectPath = f.FullName,
                        MainSource = LoadImage(FilePathPairs[mlayout["layout_template"].ToString()]),
                        SubSource = LoadImage(FilePathPairs[slayout["layout_template"].ToString()]),
                        Selected = false,
                        Selectimage = Visibility.Hidden,
                        BGColor = Brushes.White,
                        Single = Visibility.Hidden,
                        Dual = Visibility.Visible,
                        Mainscreen = mlayout,
                        Subscreen = slayout
                    };

                    // Adds the entry to the dual-screen list.
                    Dualprojectitems.Add(project2);
                }
            }

            // When the list has at least one project, three blank entries are appended. They have
            // an empty name, a transparent background and both preview layers hidden.
            if (Singelprojectitems.Count > 0)
            {
                // Blank entry marked by an empty ProjectName. The click handler and the selection
                // loop both test for that empty name to ignore it.
                ProjectModel project = new ProjectModel
                {
                    ProjectName = "",
                    ImageSource = null,
                    MainSource = null,
                    SubSource = null,
                    Single = Visibility.Hidden,
                    Dual = Visibility.Hidden,
                    Selected = false,
                    Selectimage = Visibility.Hidden,
                    BGColor = Brushes.Transparent
                };

                // The same instance is added three times. Any change to one of these entries would
                // show in all three.
                Singelprojectitems.Add(project);
                Singelprojectitems.Add(project);
                Singelprojectitems.Add(project);
            }

            // The same padding is applied to the dual list.
            if (Dualprojectitems.Count > 0)
            {
                ProjectModel project = new ProjectModel
                {
                    ProjectName = "",
                    ImageSource = null,
                    MainSource = null,
                    SubSource = null,
                    Single = Visibility.Hidden,
                    Dual = Visibility.Hidden,
                    Selected = false,
                    Selectimage = Visibility.Hidden,
                    BGColor = Brushes.Transparent
                };

                // Same single instance repeated, as in the single-screen list.
                Dualprojectitems.Add(project);
                Dualprojectitems.Add(project);
                Dualprojectitems.Add(project);
            }
        }

        public static System.Windows.Media.Imaging.BitmapImage LoadImage(string filepath)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(filepath));
        }

        /// <summary>
        /// Switches to the single-screen tab. The guard makes repeat clicks on an already active
        /// tab do nothing.
        /// </summary>
        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.SingleBar.Visibility == Visibility.Hidden)
            {
                // Debug trace to the console.
                Console.WriteLine("SingleBar.Visibility == Visibility.Visible");

                // Flipping the two bars is what every other method reads as the current tab.
                this.SingleBar.Visibility = Visibility.Visible;
                this.DualBar.Visibility = Visibility.Hidden;

                // The active tab text is blue and the inactive one grey. BrushConverter parses the
                // hex strings each time.
                this.Singletext.Foreground = (Brush)new BrushConverter().ConvertFrom("#1967ff");
                this.Dualtext.Foreground = (Brush)new BrushConverter().ConvertFrom("#666666");

                // The "_f" and "_n" image variants mark the active and inactive icons.
                Singleicon.Source = ProjectList.LoadImage("pack://application:,,,/Image/ic_single-screen_24_f@2x.png");
                Dualicon.Source = ProjectList.LoadImage("pack://application:,,,/Image/ic_dual-screen_24_n@2x.png");

                //clear items
                Singelprojectitems.Clear();
                Dualprojectitems.Clear();

                //Get Project item
                GetProjectItem();

                if (Singelprojectitems.Count > 0)
                {
                    // Binds the single list; an empty list shows the empty-state grid instead.
                    this.ProjectListbox.ItemsSource = Singelprojectitems;

                    ICollectionView view = CollectionViewSource.GetDefaultView(Singelprojectitems);
                    view.Refresh();

                    ProjectListGrid.Visibility = Visibility.Visible;
                    EmptyProjectGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    ProjectListGrid.Visibility = Visibility.Hidden;
                    EmptyProjectGrid.Visibility = Visibility.Visible;
                }

                // Switching tabs leaves nothing selected, so the UI returns to the no-selection
                // state.
                ProjectEditbar.Visibility = Visibility.Hidden;
                UploadProject.Visibility = Visibility.Hidden;
                NewProject.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Mirror of the single-tab handler for the dual tab, guarded by DualBar being hidden.
        /// </summary>
        private void StackPanel_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (this.DualBar.Visibility == Visibility.Hidden)
            {
                Console.WriteLine("DualBar.Visibility == Visibility.Visible");

                // Marks the dual tab as active.
                this.SingleBar.Visibility = Visibility.Hidden;
                this.DualBar.Visibility = Visibility.Visible;

                // Grey for the inactive single tab and blue for the active dual tab.
                this.Singletext.Foreground = (Brush)new BrushConverter().ConvertFrom("#666666");
                this.Dualtext.Foreground = (Brush)new BrushConverter().ConvertFrom("#1967ff");

                // Swaps the icons to show dual as active.
                Singleicon.Source = ProjectList.LoadImage("pack://application:,,,/Image/ic_single-screen_24_n@2x.png");
                Dualicon.Source = ProjectList.LoadImage("pack://application:,,,/Image/ic_dual-screen_24_f@2x.png");

                //clear items
                Singelprojectitems.Clear();
                Dualprojectitems.Clear();

                //Get Project item
                GetProjectItem();

                if (Dualprojectitems.Count > 0)
                {
                    // Binds the dual list when it has entries.
                    this.ProjectListbox.ItemsSource = Dualprojectitems;

                    ICollectionView view = CollectionViewSource.GetDefaultView(Dualprojectitems);
                    view.Refresh();

                    ProjectListGrid.Visibility = Visibility.Visible;
                    EmptyProjectGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    ProjectListGrid.Visibility = Visibility.Hidden;
                    EmptyProjectGrid.Visibility = Visibility.Visible;
                }

                // Resets to the no-selection button state.
                ProjectEditbar.Visibility = Visibility.Hidden;
                UploadProject.Visibility = Visibility.Hidden;
                NewProject.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Opens the delete dialog for the selected project, then reloads both lists from disk
        /// however the dialog closed.
        /// </summary>
        private void ProjectDelete_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string deleteName = "";
            //刪除選取專案
            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                // Keeps the name of the last selected entry. When nothing is selected the dialog
                // receives an empty string.
                foreach (var project in Singelprojectitems)
                {
                    if (project.Selected)
                    {
                        deleteName = project.ProjectName;
                    }
                }
            }
            else
            {
                foreach (var project in Dualprojectitems)
                {
                    if (project.Selected)
                    {
                        deleteName = project.ProjectName;
                    }
                }
            }

            // ShowDialog is modal, so the reload below runs only after the dialog closes.
            DeleteProjectDialog deleteProjectDialog = new DeleteProjectDialog(deleteName);
            deleteProjectDialog.ShowDialog();

            //clear items
            Singelprojectitems.Clear();
            Dualprojectitems.Clear();

            //Get Project item
            GetProjectItem();

            //refresh
            if (this.SingleBar.Visibility == Visibility.Visible)
            {

                // Shows the refreshed single list, or the empty state if the last project was
                // removed.
                if (Singelprojectitems.Count > 0)
                {
                    this.ProjectListbox.ItemsSource = Singelprojectitems;

                    ICollectionView view1 = CollectionViewSource.GetDefaultView(Singelprojectitems);
                    view1.Refresh();

                    ProjectListGrid.Visibility = Visibility.Visible;
                    EmptyProjectGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    ProjectListGrid.Visibility = Visibility.Hidden;
                    EmptyProjectGrid.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // Shows the refreshed dual list, or the empty state.
                if (Dualprojectitems.Count > 0)
                {
                    this.ProjectListbox.ItemsSource = Dualprojectitems;

                    ICollectionView view1 = CollectionViewSource.GetDefaultView(Dualprojectitems);
                    view1.Refresh();

                    ProjectListGrid.Visibility = Visibility.Visible;
                    EmptyProjectGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    ProjectListGrid.Visibility = Visibility.Hidden;
                    EmptyProjectGrid.Visibility = Visibility.Visible;
                }
            }

            // The deleted or previously selected item no longer counts as selected after reload,
            // so the buttons reset.
            ProjectEditbar.Visibility = Visibility.Hidden;
            UploadProject.Visibility = Visibility.Hidden;
            NewProject.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Raises projectEditDelegate with the selected name and 1 for the single tab or 2 for the
        /// dual tab. With no selection the name is empty.
        /// </summary>
        private void ProjectEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string editName = "";

            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                // The last entry with Selected set wins. The click handler keeps at most one entry
                // selected.
                foreach (var project in Singelprojectitems)
                {
                    if (project.Selected)
                    {
                        editName = project.ProjectName;
                    }
                }

                // 1 marks a single-screen project for the subscriber.
                projectEditDelegate.Invoke(editName, 1);
            }
            else
            {
                foreach (var project in Dualprojectitems)
                {
                    if (project.Selected)
                    {
                        editName = project.ProjectName;
                    }
                }

                // 2 marks a dual-screen project.
                projectEditDelegate.Invoke(editName, 2);
            }
        }

        /// <summary>
        /// Opens a non-modal preview window for the selected project name, or for an empty name if
        /// nothing is selected.
        /// </summary>
        private void ProjectPreview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string previewName = "";
            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                // Scans the single list for the selected entry.
                foreach (var project in Singelprojectitems)
                {
                    if (project.Selected)
                    {
                        previewName = project.ProjectName;
                    }
                }
            }
            else
            {
                // Scans the dual list for the selected entry.
                foreach (var project in Dualprojectitems)
                {
                    if (project.Selected)
                    {
                        previewName = project.ProjectName;
                    }
                }
            }

            // Show is non-modal, so several preview windows can be open at once.
            DSCreatorDuo.PreViewWindow preViewWindow = new(previewName);
            preViewWindow.Show();
        }

        /// <summary>
        /// Announces the active screen type through screenTypeDelegate before opening the create
        /// dialog modally.
        /// </summary>
        private void NewProject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CreateProjectDialog createProjectDialog = new CreateProjectDialog();

            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                // 1 for the single tab and 2 for the dual tab, raised before the dialog appears.
                screenTypeDelegate.Invoke(1);
            }
            else
            {
                screenTypeDelegate.Invoke(2);
            }

            // Set before ShowDialog so that the dialog sees the value while it runs.
            createProjectDialog.wherePageNow = 0;
            createProjectDialog.ShowDialog();
        }

        /// <summary>
        /// Checks media files before opening the device dialog. Any failed check shows
        /// ItemNotFoundDialog and returns without uploading.
        /// </summary>
        private void UploadProject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string projectName = "";

            //檢查檔案是否都存在
            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                // The file check runs on every iteration with the name gathered so far, not only
                // on the selected entry. Entries before the selected one check an empty name.
                foreach (var project in Singelprojectitems)
                {
                    if (project.Selected)
                    {
                        projectName = project.ProjectName;
                    }
                    // With an empty name, CheckUploadFileExist looks for a file named ".txt". If
                    // that file is absent it returns true, so the loop continues.
                    if(!CheckUploadFileExist(projectName))
                    {
                        ItemNotFoundDialog itemNotFoundDialog = new ItemNotFoundDialog();
                        itemNotFoundDialog.ShowDialog();
                        return;
                    }
                }
            }
            else
            {
                foreach (var project in Dualprojectitems)
                {
                    if (project.Selected)
                    {
                        projectName = project.ProjectName;
                    }
                    if (!CheckUploadFileExist(projectName))
                    {
                        ItemNotFoundDialog itemNotFoundDialog = new ItemNotFoundDialog();
                        itemNotFoundDialog.ShowDialog();
                        return;
                    }
                }
            }

            //上傳專案
            SelectDeviceDialog selectDeviceDialog = new SelectDeviceDialog(projectName);
            selectDeviceDialog.ShowDialog();
        }

        //處理List點擊事件
        private void ListBoxItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The sender is the ListBoxItem container, and its Content is the bound ProjectModel.
            ListBoxItem listBoxItem = (ListBoxItem)sender;
            ProjectModel model = listBoxItem.Content as ProjectModel;

            // Blank entries have an empty name, so clicks on them change nothing.
            if(model.ProjectName.Equals(""))
            {
                //探測項目
                return;
            }

            // Debug trace of the clicked project name.
            Console.WriteLine(model.ProjectName);

            //Clicked project is selected
            bool projectSelected = true;
            // Applies single-selection toggling. Clicking the selected entry deselects it,
            // clicking another entry selects it and clears the rest, and blank entries are
            // skipped.
            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                for (int i = 0; i < Singelprojectitems.Count; i++)
                {
                    if (!Singelprojectitems[i].ProjectName.Equals(""))
                    {
                        // Matched by name, so two entries with the same name would toggle
                        // together.
                        if (Singelprojectitems[i].ProjectName.Equals(model.ProjectName))
                        {
                            if (Singelprojectitems[i].Selected)
                            {
                                Singelprojectitems[i].Selected = false;
                                Singelprojectitems[i].Selectimage = Visibility.Hidden;
                            }
                            else
                            {
                                // Example: A is selected and the user clicks B. B becomes
                                // selected, A is cleared in the else branch, projectSelected
                                // becomes false and the edit bar appears.
                                projectSelected = false;
                                Singelprojectitems[i].Selected = true;
                                Singelprojectitems[i].Selectimage = Visibility.Visible;
                            }
                        }
                        else
                        {
                            // Every other named entry is cleared, which keeps at most one
                            // selection per list.
                            Singelprojectitems[i].Selected = false;
                            Singelprojectitems[i].Selectimage = Visibility.Hidden;
                        }
                    }
                }
            }
            else
            {
                // Same toggling over the dual list.
                for (int i = 0; i < Dualprojectitems.Count; i++)
                {
                    if (!Dualprojectitems[i].ProjectName.Equals(""))
                    {
                        // Matches the clicked entry by name.
                        if (Dualprojectitems[i].ProjectName.Equals(model.ProjectName))
                        {
                            if (Dualprojectitems[i].Selected)
                            {
                                Dualprojectitems[i].Selected = false;
                                Dualprojectitems[i].Selectimage = Visibility.Hidden;
                            }
                            else
                            {
                                // Newly selected, so the edit controls will be shown.
                                projectSelected = false;
                                Dualprojectitems[i].Selected = true;
                                Dualprojectitems[i].Selectimage = Visibility.Visible;
                            }
                        }
                        else
                        {
                            // Clears every other named entry.
                            Dualprojectitems[i].Selected = false;
                            Dualprojectitems[i].Selectimage = Visibility.Hidden;
                        }
                    }
                }
            }

            //專案選取
            if (projectSelected)
            {
                ProjectEditbar.Visibility = Visibility.Hidden;
                UploadProject.Visibility = Visibility.Hidden;
                NewProject.Visibility = Visibility.Visible;
            }
            else
            {
                ProjectEditbar.Visibility = Visibility.Visible;
                UploadProject.Visibility = Visibility.Visible;
                NewProject.Visibility = Visibility.Hidden;
            }

            //Refresh
            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                // Refresh is needed because ProjectModel changes on plain list items may not
                // update the ListBox on their own.
                ICollectionView view1 = CollectionViewSource.GetDefaultView(Singelprojectitems);
                view1.Refresh();
            }
            else
            {
                // Refreshes the dual view for the same reason.
                ICollectionView view2 = CollectionViewSource.GetDefaultView(Dualprojectitems);
                view2.Refresh();
            }
        }

        //檢查檔案是否都存在
        private bool CheckUploadFileExist(string projectName)
        {
            // Builds the path from the project name; an empty name gives "<folder>\.txt".
            string filePath = Environment.ExpandEnvironmentVariables(projectFilePath) + "\\" + projectName + ".txt";

            //讀取json
            try
            {
                // When the file is absent, the whole block is skipped and the method falls through
                // to return true.
                if (File.Exists(filePath))
                {
                    JObject jsonObject = JObject.Parse(File.ReadAllText(filePath));
                    //Single
                    if (jsonObject.ContainsKey("single_screen"))
                    {
                        // Single projects check zones 1 to 3 of single_screen.layout_content.
                        JObject single_screen = JObject.Parse(jsonObject["single_screen"].ToString());

                        JObject content = JObject.Parse(single_screen["layout_content"].ToString());

                        JObject? zone1 = null,
                            zone2 = null,
                            zone3 = null;

                        // A missing zone key yields null, which fails the pattern, and a zone
                        // whose text is empty is skipped. Either way the zone stays null.
                        if (content["zone_1"] is object zone1_object)
                        {
                            string jsonString = zone1_object.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                zone1 = JObject.Parse(jsonString);
                            }
                        }

                        if (content["zone_2"] is object zone2_object)
                        {
                            string jsonString = zone2_object.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                zone2 = JObject.Parse(jsonString);
                            }
                        }

                        if (content["zone_3"] is object zone3_object)
                        {
                            string jsonString = zone3_object.ToString();
                            if(!String.IsNullOrEmpty(jsonString))
                            {
                                zone3 = JObject.Parse(jsonString);
                            }
                        }

                        // Gathers file_path values only from zones whose "type" is "1". Zones of
                        // other types contribute no paths.
                        List<string> SingleFilePath = new List<string>();

                        if (zone1 != null)
                        {
                            // A zone without "type" or "content", or a content item that is not an
                            // object, throws and is caught below as false.
                            if(zone1["type"].ToString() == "1")
                            {
                                foreach (JObject item in zone1["content"].Value<JArray>())
                                {
                                    SingleFilePath.Add(item["file_path"].ToString());
                                }
                            }
                        }
                        if (zone2 != null)
                        {
                            if (zone2["type"].ToString() == "1")
                            {
                                foreach (JObject item in zone2["content"].Value<JArray>())
                                {
                                    SingleFilePath.Add(item["file_path"].ToString());
                                }
                            }
                        }
                        if (zone3 != null)
                        {
                            if (zone3["type"].ToString() == "1")
                            {
                                foreach (JObject item in zone3["content"].Value<JArray>())
                                {
                                    SingleFilePath.Add(item["file_path"].ToString());
                                }
                            }
                        }

                        // Fails on the first missing path. For example, with paths
                        // ["a.mp4","b.jpg"] where only a.mp4 exists, the second check returns
                        // false.
                        for (int i = 0; i < SingleFilePath.Count(); i++)
                        {
                            if (!File.Exists(SingleFilePath[i]))
                            {
                                return false;
                            }
                        }
                    }
                    //Dual
                    else
                    {
                        // Dual projects repeat the zone gathering for zones 1 to 3 of both
                        // main_screen and sub_screen.
                        JObject main_screen = JObject.Parse(jsonObject["main_screen"].ToString());
                        JObject main_content = JObject.Parse(main_screen["layout_content"].ToString());

                        JObject? main_zone1 = null,
                            main_zone2 = null,
                            main_zone3 = null;

                        // One string variable is reused for each zone's text below.
                        string jsonString;

                        // Main zone 1 is skipped when missing or when its text is empty.
                        if (main_content["zone_1"] is object zone1_object)
                        {
                            jsonString = zone1_object.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                main_zone1 = JObject.Parse(jsonString);
                            }
                        }

                        if (main_content["zone_2"] is object zone2_object)
                        {
                            jsonString = zone2_object.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                main_zone2 = JObject.Parse(jsonString);
                            }
                        }

                        if (main_content["zone_3"] is object zone3_object)
                        {
                            jsonString = zone3_object.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                main_zone3 = JObject.Parse(jsonString);
                            }
                        }


                        // A missing sub_screen or layout_content throws and is caught as false.
                        JObject sub_screen = JObject.Parse(jsonObject["sub_screen"].ToString());
                        JObject sub_content = JObject.Parse(sub_screen["layout_content"].ToString());
                        
                        JObject? sub_zone1 = null,
                            sub_zone2 = null,
                            sub_zone3 = null;

                        // Sub zone 1 is skipped when missing or when its text is empty.
                        if (sub_content["zone_1"] is object zone1_object_sub)
                        {
                            jsonString = zone1_object_sub.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                sub_zone1 = JObject.Parse(jsonString);
                            }
                        }

                        if (sub_content["zone_2"] is object zone2_object_sub)
                        {
                            jsonString = zone2_object_sub.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                sub_zone2 = JObject.Parse(jsonString);
                            }
                        }

                        if (sub_content["zone_3"] is object zone3_object_sub)
                        {
                            jsonString = zone3_object_sub.ToString();
                            if (!String.IsNullOrEmpty(jsonString))
                            {
                                sub_zone3 = JObject.Parse(jsonString);
                            }
                        }

                        // Collects paths from all six zones into one list. Only zones of type "1"
                        // add paths.
                        List<string> DualFilePath = new List<string>();

                        // Type "1" zones of main_screen contribute their file_path values.
                        if (main_zone1 != null)
                        {
                            if (main_zone1["type"].ToString() == "1")
                            {
                                foreach (JObject item in main_zone1["content"].Value<JArray>())
                                {
                                    DualFilePath.Add(item["file_path"].ToString());
                                }
                            }   
                        }
                        if (main_zone2 != null)
                        {
                            if (main_zone2["type"].ToString() == "1")
                            {
                                foreach (JObject item in main_zone2["content"].Value<JArray>())
                                {
                                    DualFilePath.Add(item["file_path"].ToString());
                                }
                            } 
                        }
                        if (main_zone3 != null)
                        {
                            if (main_zone3["type"].ToString() == "1")
                            {
                                foreach (JObject item in main_zone3["content"].Value<JArray>())
                                {
                                    DualFilePath.Add(item["file_path"].ToString());
                                }
                            }
                        }
                        // Type "1" zones of sub_screen contribute their file_path values.
                        if (sub_zone1 != null)
                        {
                            if (sub_zone1["type"].ToString() == "1")
                            {
                                foreach (JObject item in sub_zone1["content"].Value<JArray>())
                                {
                                    DualFilePath.Add(item["file_path"].ToString());
                                }
                            }
                        }
                        if (sub_zone2 != null)
                        {
                            if (sub_zone2["type"].ToString() == "1")
                            {
                                foreach (JObject item in sub_zone2["content"].Value<JArray>())
                                {
                                    DualFilePath.Add(item["file_path"].ToString());
                                }
                            }
                        }
                        if (sub_zone3 != null)
                        {
                            if (sub_zone3["type"].ToString() == "1")
                            {
                                foreach (JObject item in sub_zone3["content"].Value<JArray>())
                                {
                                    DualFilePath.Add(item["file_path"].ToString());
                                }
                            }
                        }

                        // Every gathered path must exist on disk for the check to pass.
                        for (int i = 0; i < DualFilePath.Count(); i++)
                        {
                            if (!File.Exists(DualFilePath[i]))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception exc) 
            {
                // Every parse, key or cast failure ends here and counts as a failed check.
                Console.WriteLine("exception = {0}", exc);
                return false;
            }

            // Reached when all paths exist, or when there were none to check.
            return true;
        }

        /// <summary>
        /// Handler for the OK button event of ItemNotFoundDialog. It raises projectEditDelegate
        /// with the selected project and its screen type, just as the edit button does.
        /// </summary>
        private void ItemNotFoundDelegate()
        {
            string editName = "";

            if (this.SingleBar.Visibility == Visibility.Visible)
            {
                // The last selected entry wins, and the name stays empty when nothing is selected.
                foreach (var project in Singelprojectitems)
                {
                    if (project.Selected)
                    {
                        editName = project.ProjectName;
                    }
                }

                // 1 marks a single-screen project.
                projectEditDelegate.Invoke(editName, 1);
            }
            else
            {
                foreach (var project in Dualprojectitems)
                {
                    if (project.Selected)
                    {
                        editName = project.ProjectName;
                    }
                }

                // 2 marks a dual-screen project.
                projectEditDelegate.Invoke(editName, 2);
            }
        }

        /// <summary>
        /// Handler for MainWindow's resize event. Setting Width and Height gives the page the
        /// explicit size that Page_SizeChanged reads.
        /// </summary>
        private void WindowSizedDelegate(double width, double height)
        {
            // Debug trace of the size passed in by MainWindow.
            Console.WriteLine("WindowSizedDelegate width = {0}, height = {1}", width, height);
            this.Width = width;
            this.Height = height;
        }
    }
}
