/*
 * Plays a preview slideshow over a playlist of image and video files. A background thread
 * (StartFade) walks the list through the shared index i. It queues each image's in and out
 * transitions onto the UI dispatcher and sleeps between them so they run in sequence. When it
 * reaches a video, it queues PlayVideo and ends its loop. MediaPlayer_MediaEnded then moves i past
 * the video and starts a fresh thread. Each worker keeps looping only while trFlash still refers
 * to it, so setting that field to null or replacing the thread stops the old one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Image = System.Windows.Controls.Image;

namespace DSCreatorDuo.PreViewPage
{
    /// <summary>
    /// MediaPage.xaml 的互動邏輯
    /// </summary>
    public partial class MediaPage : Page
    {
        /// <summary>
        /// 0 selects fade transitions; any other value selects slide transitions, and the values 1
        /// to 6 choose the slide direction in the path builders.
        /// </summary>
        private int AnimationType = 0;
        private string[] filelist;
        private bool Mute;
        private delegate void ChangeImage();
        /// <summary>
        /// Current playlist position, shared by the worker thread (which wraps and advances it) and
        /// UI-thread code (which reads it and advances it after a video).
        /// </summary>
        public int i = 0;
        private double ImageWidth = 371;
        private double ImageHeight = 209;
        /// <summary>
        /// Seconds each image stays fully shown before its out transition starts.
        /// </summary>
        private int Speed = 5;
        /// <summary>
        /// Volatile so the worker's loop condition sees when the UI thread clears or replaces the
        /// thread reference.
        /// </summary>
        private volatile Thread trFlash;
        /// <summary>
        /// Width and Height set the image size and also the distance of the slide transitions;
        /// Type, speed and playlist fill the matching fields.
        /// </summary>
        public MediaPage(double Width, double Height, int Type, int speed, string[] playlist, bool mute)
        {
            InitializeComponent();

            ImageHeight = Height;
            ImageWidth = Width;
            AnimationType = Type;
            Speed = speed;
            filelist = playlist;
            Mute = mute;
        }

        /// <summary>
        /// A mute request from the preview window forces video audio off, whatever the mute setting
        /// was at construction.
        /// </summary>
        private void PreViewWindow_MuteEnable_delegate()
        {
            MediaPlayer.IsMuted = true;
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            SetLanguage(MainWindow.languageCode);
            PreViewWindow.MuteEnable_delegate += PreViewWindow_MuteEnable_delegate;

            MediaPlayer.Visibility = Visibility.Hidden;
            MediaPlayer.IsMuted = Mute;

            ImageCanvas.Visibility = Visibility.Visible;
            PhotoImage.Visibility = Visibility.Visible;
            PhotoImage.Width = ImageWidth;
            PhotoImage.Height = ImageHeight;

            // The slideshow runs off the UI thread so that its Thread.Sleep pauses do not block
            // rendering.
            trFlash = new Thread(StartFade);
            trFlash.Start();
        }

        /// <summary>
        /// Loads the string resources for a language code; an unrecognised code falls back to the
        /// default Strings.xaml. Each call appends another merged dictionary, and WPF resolves keys
        /// from the most recently added one first.
        /// </summary>
        public void SetLanguage(string language)
        {
            ResourceDictionary rd = new ResourceDictionary();

            switch (language)
            {
                case "en":
                    rd.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    rd.Source = new Uri(@"..\Language\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    rd.Source = new Uri(@"..\Language\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    rd.Source = new Uri(@"..\Language\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    rd.Source = new Uri(@"..\Language\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    rd.Source = new Uri(@"..\Language\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    rd.Source = new Uri(@"..\Language\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    rd.Source = new Uri(@"..\Language\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                default:
                    rd.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(rd);
        }

        /// <summary>
        /// Shows the current file, or clears the image and shows the error text when the file is
        /// missing. It then raises opacity from 0 to 1 over one second.
        /// </summary>
        public void SetImageFadeIN()
        {
            if (File.Exists(filelist[i]))
            {
                PhotoImage.Source = LoadImage(filelist[i]);
                ErrorText.Visibility = Visibility.Hidden;
            }
            else
            {
                PhotoImage.Source = null;
                ErrorText.Visibility = Visibility.Visible;
            }

            DoubleAnimation da = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromSeconds(1.0)));
            // The storyboard finds PhotoImage by name, so sb.Begin(this) needs that name
            // registered in this page's name scope.
            Storyboard.SetTargetName(da, PhotoImage.Name);
            Storyboard.SetTargetProperty(da, new PropertyPath(UIElement.OpacityProperty));
            Storyboard sb = new Storyboard { Children = { da } };
            sb.Begin(this);
        }

        /// <summary>
        /// Reloads the same file the fade-in used and lowers opacity from 1 to 0 over one second;
        /// StartFade waits that second before advancing.
        /// </summary>
        public void SetImageFadeOUT()
        {
            if (File.Exists(filelist[i]))
            {
                PhotoImage.Source = LoadImage(filelist[i]);
                ErrorText.Visibility = Visibility.Hidden;
            }
            else
            {
                PhotoImage.Source = null;
                ErrorText.Visibility = Visibility.Visible;
            }

            DoubleAnimation da = new DoubleAnimation(1.0, 0, new Duration(TimeSpan.FromSeconds(1.0)));
            Storyboard.SetTargetName(da, PhotoImage.Name);
            Storyboard.SetTargetProperty(da, new PropertyPath(UIElement.OpacityProperty));
            Storyboard sb = new Storyboard { Children = { da } };
            sb.Begin(this);
        }

        /// <summary>
        /// Slides the image along a straight line from an off-set start point to (0, 0) over one
        /// second, animating the translate transform's X and Y from the same path.
        /// </summary>
        public void SetImageMoveIN()
        {
            if (File.Exists(filelist[i]))
            {
                PhotoImage.Source = LoadImage(filelist[i]);
                ErrorText.Visibility = Visibility.Hidden;
            }
            else
            {
                PhotoImage.Source = null;
                ErrorText.Visibility = Visibility.Visible;
            }

            // Example: type 2 with width 371 starts at (371, 0), so the image enters from the
            // right.
            PathGeometry path = Get_PathGeometryStart(ImageWidth, ImageHeight);
            Duration d = new Duration(TimeSpan.FromSeconds(1));

            DoubleAnimationUsingPath xAnimation = new DoubleAnimationUsingPath();
            DoubleAnimationUsingPath yAnimation = new DoubleAnimationUsingPath();
            xAnimation.PathGeometry = path;
            xAnimation.Source = PathAnimationSource.X;
            xAnimation.Duration = d;
            yAnimation.PathGeometry = path;
            yAnimation.Source = PathAnimationSource.Y;
            yAnimation.Duration = d;

            TT.BeginAnimation(TranslateTransform.XProperty, xAnimation);
            TT.BeginAnimation(TranslateTransform.YProperty, yAnimation);
        }

        /// <summary>
        /// Slides the image from (0, 0) out to an off-set end point over one second; with type 2
        /// and width 371 it leaves toward (-371, 0).
        /// </summary>
        public void SetImageMoveOUT()
        {
            if (File.Exists(filelist[i]))
            {
                PhotoImage.Source = LoadImage(filelist[i]);
                ErrorText.Visibility = Visibility.Hidden;
            }
            else
            {
                PhotoImage.Source = null;
                ErrorText.Visibility = Visibility.Visible;
            }

            PathGeometry path = Get_PathGeometryEnd(ImageWidth, ImageHeight);
            Duration d = new Duration(TimeSpan.FromSeconds(1));

            DoubleAnimationUsingPath xAnimation = new DoubleAnimationUsingPath();
            DoubleAnimationUsingPath yAnimation = new DoubleAnimationUsingPath();
            xAnimation.PathGeometry = path;
            xAnimation.Source = PathAnimationSource.X;
            xAnimation.Duration = d;
            yAnimation.PathGeometry = path;
            yAnimation.Source = PathAnimationSource.Y;
            yAnimation.Duration = d;

            TT.BeginAnimation(TranslateTransform.XProperty, xAnimation);
            TT.BeginAnimation(TranslateTransform.YProperty, yAnimation);
        }

        /// <summary>
        /// Worker loop. It returns at once for an empty playlist, wraps i back to 0 at the end of
        /// the list, and then handles one file per pass.
        /// </summary>
        public void StartFade()
        {
            var FileLength = filelist.Length;
            if (FileLength == 0)
                return;

            do
            {
                if (i == FileLength)
                    i = 0;

                // Video detection uses the lower-cased extension, so ".MP4" also counts as a
                // video.
                if (new[] { ".mp4", ".mov", ".3gp" }.Contains(Path.GetExtension(filelist[i]).ToLower()))
                {
                    Console.WriteLine(filelist[i]);
                    ChangeImage ci4 = PlayVideo;
                    MediaPlayer.Dispatcher.BeginInvoke(ci4);
                    // Leaves the loop so this thread ends while the video plays;
                    // MediaPlayer_MediaEnded starts the next thread.
                    break;
                }
                else
                {
                    if (AnimationType == 0)
                    {
                        ChangeImage ci = SetImageFadeIN;
                        PhotoImage.Dispatcher.BeginInvoke(ci);
                        // BeginInvoke only queues the transition. The sleep that follows provides
                        // the display time, and i is not incremented until after both waits.
                        Thread.Sleep(Speed * 1000);

                        ChangeImage ci2 = SetImageFadeOUT;
                        PhotoImage.Dispatcher.BeginInvoke(ci2);
                        // Waits out the one-second fade before moving to the next file.
                        Thread.Sleep(1000);
                        i++;
                    }
                    else
                    {
                        ChangeImage ci = SetImageMoveIN;
                        PhotoImage.Dispatcher.BeginInvoke(ci);
                        Thread.Sleep(Speed * 1000);

                        ChangeImage ci2 = SetImageMoveOUT;
                        PhotoImage.Dispatcher.BeginInvoke(ci2);
                        // Waits two seconds after queuing the slide-out before moving on.
                        Thread.Sleep(2000);
                        i++;
                    }
                }
            } while (trFlash == Thread.CurrentThread);
        }
        /// <summary>
        /// new Uri(string) treats the name as an absolute path or URI; a relative path would throw
        /// a UriFormatException.
        /// </summary>
        public static BitmapImage LoadImage(string filename)
        {
            return new BitmapImage(new Uri(filename));
        }

        /// <summary>
        /// After a video finishes, the page switches back to the image view and moves i past the
        /// video. It then starts a new worker, which wraps i to 0 if the video was the last entry.
        /// </summary>
        private void MediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("MediaPlayer_MediaEnded");
            ((MediaElement)sender).Stop();
            MediaPlayer.Visibility = Visibility.Hidden;

            ImageCanvas.Visibility = Visibility.Visible;
            PhotoImage.Visibility = Visibility.Visible;

            i++;

            trFlash = new Thread(StartFade);
            trFlash.Start();
        }

        /// <summary>
        /// Runs on the UI thread and switches the view from images to the media player. A missing
        /// file clears the source and shows the media error text; Play is still called.
        /// </summary>
        private void PlayVideo()
        {
            Console.WriteLine("PlayVideo");
            Console.WriteLine(filelist[i]);

            MediaPlayer.Visibility = Visibility.Visible;

            ImageCanvas.Visibility = Visibility.Hidden;
            PhotoImage.Visibility = Visibility.Hidden;

            if (File.Exists(filelist[i]))
            {
                MediaPlayer.Source = new Uri(filelist[i]);
                MediaErrorText.Visibility = Visibility.Hidden;
            }
            else
            {
                MediaPlayer.Source = null;
                MediaErrorText.Visibility = Visibility.Visible;
            }

            MediaPlayer.Play();
        }

        /// <summary>
        /// Builds the slide-in line from a start offset to (0, 0), with positive y pointing down.
        /// Types 1 to 3 enter from the right (from below, level, from above), and types 4 to 6
        /// enter from the left. The default case matches type 1.
        /// </summary>
        private PathGeometry Get_PathGeometryStart(double Start_w, double Start_h)
        {
            PathFigure path_F = new PathFigure();

            switch (AnimationType)
            {
                case 1:
                    path_F.StartPoint = new Point(Start_w, Start_h);
                    break;
                case 2:
                    path_F.StartPoint = new Point(Start_w, 0);
                    break;
                case 3:
                    path_F.StartPoint = new Point(Start_w, -Start_h);
                    break;
                case 4:
                    path_F.StartPoint = new Point(-Start_w, Start_h);
                    break;
                case 5:
                    path_F.StartPoint = new Point(-Start_w, 0);
                    break;
                case 6:
                    path_F.StartPoint = new Point(-Start_w, -Start_h);
                    break;
                default:
                    path_F.StartPoint = new Point(Start_w, Start_h);
                    break;
            }

            LineSegment path = new LineSegment();
            path.Point = new Point(0, 0);

            PathSegmentCollection path_PSC = new PathSegmentCollection();
            path_PSC.Add(path);
            path_F.Segments = path_PSC;

            PathFigureCollection path_PFC = new PathFigureCollection();
            path_PFC.Add(path_F);

            PathGeometry pg = new PathGeometry();
            pg.Figures = path_PFC;

            return pg;
        }

        /// <summary>
        /// Builds the slide-out line from (0, 0) to an end offset that continues the slide-in
        /// direction of the same type. For example, type 1 enters from (w, h) and leaves to (-w,
        /// -h). The default case matches type 6.
        /// </summary>
        private PathGeometry Get_PathGeometryEnd(double End_w, double End_h)
        {
            PathFigure path_F = new PathFigure();
            path_F.StartPoint = new Point(0, 0);
            LineSegment path = new LineSegment();

            switch (AnimationType)
            {
                case 1:
                    path.Point = new Point(-End_w, -End_h);
                    break;
                case 2:
                    path.Point = new Point(-End_w, 0);
                    break;
                case 3:
                    path.Point = new Point(-End_w, End_h);
                    break;
                case 4:
                    path.Point = new Point(End_w, -End_h);
                    break;
                case 5:
                    path.Point = new Point(End_w, 0);
                    break;
                case 6:
                    path.Point = new Point(End_w, End_h);
                    break;
                default:
                    path.Point = new Point(End_w, End_h);
                    break;
            }

            PathSegmentCollection path_PSC = new PathSegmentCollection();
            path_PSC.Add(path);
            path_F.Segments = path_PSC;

            PathFigureCollection path_PFC = new PathFigureCollection();
            path_PFC.Add(path_F);

            PathGeometry pg = new PathGeometry();
            pg.Figures = path_PFC;

            return pg;
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Page_Unloaded !!!!!!!!!!");
            // Ends the slideshow thread and the mute subscription; Page_Loaded starts both again.
            trFlash = null;
            PreViewWindow.MuteEnable_delegate -= PreViewWindow_MuteEnable_delegate;

        }

        /// <summary>
        /// Only writes a log line.
        /// </summary>
        private void Page_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Console.WriteLine("Page_FocusableChanged !!!!!!!!!!");
        }
    }

}
