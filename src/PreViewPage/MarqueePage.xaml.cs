/*
 * Shows a preview of scrolling marquee text on a canvas, styled from a MarqueeInfo. The
 * constructor applies the colours, sizes and text, and vertically centres the text block.
 * Page_Loaded then turns the Speed level and the measured text width into a duration and starts an
 * endless Canvas.Left animation in the chosen direction. The page joins the preview window's
 * shared mute event while it is loaded and leaves it on unload.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace DSCreatorDuo.PreViewPage
{
    /// <summary>
    /// MarqueePage.xaml 的互動邏輯
    /// </summary>
    public partial class MarqueePage : Page
    {
        /// <summary>
        /// Settings passed to the constructor; Page_Loaded reads them again, once the text has been
        /// laid out and ActualWidth is known.
        /// </summary>
        private MarqueeInfo info;
        public MarqueePage(MarqueeInfo info)
        {
            InitializeComponent();

            this.info = info;

            MarqueeCanvas.Background = info.BackgroundColor;
            MarqueeCanvas.Width = info.CanvasWidth;
            MarqueeCanvas.Height = info.CanvasHeight;

            MarqueeText.FontSize = info.TextSize;
            MarqueeText.Foreground = info.TextColor;
            // Centres the text vertically by treating one line as 1.2 times the font size, e.g.
            // canvas height 100 and font size 20 give a top margin of (100 - 24) / 2 = 38.
            MarqueeText.Margin = new Thickness(0, (MarqueeCanvas.Height - (MarqueeText.FontSize * 1.2)) / 2, 0, 0);
            MarqueeText.Text = info.TextValue;
        }

        private void PreViewWindow_MuteEnable_delegate()
        {
            //MarqueePage競跑燈沒有聲音
        }

        /// <summary>
        /// Runs after layout, so MarqueeText.ActualWidth holds the real rendered width that the
        /// duration and the animation bounds need.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Joins the preview window's shared mute event, as the other preview pages do;
            // Page_Unloaded removes the handler again.
            PreViewWindow.MuteEnable_delegate += PreViewWindow_MuteEnable_delegate;
            double speed = 0;

            // Maps the Speed levels 0 to 3 onto multipliers 1, 2, 2.5 and 3; a larger multiplier
            // gives a shorter duration and so faster scrolling.
            if (info.Speed == 0)
            {
                speed = 1;
            }
            else if (info.Speed == 1)
            {
                speed = 2;
            }
            else if (info.Speed == 2)
            {
                speed = 2.5;
            }
            else if (info.Speed == 3)
            {
                speed = 3;
            }

            // One pass covers the canvas width plus the text width, e.g. level 1 (multiplier 2),
            // canvas 610 and text 300 give 610 / 30.5 + 300 / 30 = 20 + 10 = 30 seconds.
            double duration = info.CanvasWidth / (speed * 15.25) + MarqueeText.ActualWidth / (speed * 15);

            // Direction 0 scrolls right to left; any other value scrolls left to right.
            if (info.Direction == 0)
            {
                ToLeft(duration);
            }
            else
            {
                ToRight(duration);
            }
        }

        /// <summary>
        /// Slides the text from just past the right edge (Left = canvas width) until it is fully
        /// hidden past the left edge (Left = -text width), then restarts forever.
        /// </summary>
        private void ToLeft(double Duration)
        {
            #region To Left
            var animtr = new DoubleAnimation();
            animtr.From = MarqueeCanvas.Width;
            animtr.To = -MarqueeText.ActualWidth;
            animtr.RepeatBehavior = RepeatBehavior.Forever;
            Console.WriteLine(Math.Round(Duration, 2));

            // The duration is rounded to two decimal places before it becomes seconds.
            animtr.Duration = new Duration(TimeSpan.FromSeconds(Math.Round(Duration, 2)));
            MarqueeText.BeginAnimation(Canvas.LeftProperty, animtr);
            #endregion
        }

        /// <summary>
        /// Mirror of ToLeft: the text starts fully hidden on the left and moves until its left edge
        /// reaches the canvas width.
        /// </summary>
        private void ToRight(double Duration)
        {
            #region To Right
            Console.WriteLine("Duration = " + Duration.ToString());
            var animtr = new DoubleAnimation();
            animtr.From = -MarqueeText.ActualWidth;
            animtr.To = MarqueeCanvas.Width;
            animtr.RepeatBehavior = RepeatBehavior.Forever;


            animtr.Duration = new Duration(TimeSpan.FromSeconds(Math.Round(Duration, 2)));
            MarqueeText.BeginAnimation(Canvas.LeftProperty, animtr);
            #endregion
        }


        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            PreViewWindow.MuteEnable_delegate -= PreViewWindow_MuteEnable_delegate;
        }
    }

    /// <summary>
    /// Marquee settings: Direction 0 means leftward, and Speed is compared against the whole levels
    /// 0 to 3.
    /// </summary>
    public class MarqueeInfo
    {
        public string TextValue { get; set; }

        public double TextSize { get; set; }

        public Brush TextColor { get; set; }

        public Brush BackgroundColor { get; set; }

        public double CanvasHeight { get; set; }
        public double CanvasWidth { get; set; }

        public int Direction { get; set; }
        public double Speed { get; set; }
    }
}
