/*
 * Shows a leave-confirmation window whose lifecycle and outcome are reported through static
 * events, so subscribers are shared by every instance rather than attached to one window. Loading
 * applies the language chosen in MainWindow and raises DialogShow_delegate, and every close path
 * raises DialogDismiss_delegate through Window_Closed. Before the leave button is pressed, the
 * caller sets whichChangeButton and whichButtonClick, which are forwarded to leaveButtonDelegate
 * as its two arguments.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// LeaveDialog.xaml 的互動邏輯
    /// </summary>
    public partial class LeaveDialog : Window
    {
        public delegate void DialogDismiss();                              // 定義一個delegate (委派)，表示該Dialog消失
        /// <summary>
        /// Static, so a handler added here stays attached for every later LeaveDialog until it is
        /// removed.
        /// </summary>
        public static event DialogDismiss DialogDismiss_delegate;

        public delegate void DialogShow();                                 // 定義一個delegate (委派)，表示該Dialog顯示
        public static event DialogShow DialogShow_delegate;

        public delegate void LeaveButtonCallback(int model, int whichBtn); // 定義一個delegate (委派)，表示離開按鈕的點選結果
        public static event LeaveButtonCallback leaveButtonDelegate;

        /// <summary>
        /// Sent as whichBtn; only values 0 to 3 reach leaveButtonDelegate.
        /// </summary>
        public int whichButtonClick = 0;
        /// <summary>
        /// Sent as model; only values 0 or 1 produce a callback.
        /// </summary>
        public int whichChangeButton = 0;

        public LeaveDialog()
        {
            InitializeComponent();
        }

        private void LeaveDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("LeaveDialog_Loaded");
            // The strings are merged into this window's resources before listeners learn that the
            // dialog is shown.
            SetLanguage(MainWindow.languageCode);

            DialogShow_delegate();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Runs for every way the window closes, so subscribers hear of dismissal after a leave
            // callback as well as after cancel.
            DialogDismiss_delegate();
        }

        private void leaveButton_Click(object sender, RoutedEventArgs e)
        {
            // For example, whichChangeButton 1 and whichButtonClick 2 give leaveButtonDelegate(1,
            // 2); pairs outside these ranges skip the callback, but the window still closes.
            if (this.whichChangeButton == 0)
            {
                if(this.whichButtonClick == 0)
                {
                    leaveButtonDelegate(0, 0);
                }
                else if(this.whichButtonClick == 1)
                {
                    leaveButtonDelegate(0, 1);
                }
                else if (this.whichButtonClick == 2)
                {
                    leaveButtonDelegate(0, 2);
                }
                else if (this.whichButtonClick == 3)
                {
                    leaveButtonDelegate(0, 3);
                }
            }
            else if (this.whichChangeButton == 1)
            {
                if (this.whichButtonClick == 0)
                {
                    leaveButtonDelegate(1, 0);
                }
                else if (this.whichButtonClick == 1)
                {
                    leaveButtonDelegate(1, 1);
                }
                else if (this.whichButtonClick == 2)
                {
                    leaveButtonDelegate(1, 2);
                }
                else if (this.whichButtonClick == 3)
                {
                    leaveButtonDelegate(1, 3);
                }
            }

            // Closing fires Window_Closed, so the dismiss event always comes after the leave
            // callback.
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // No leave callback is raised here; listeners see only the dismiss event.
            this.Close();
        }

        public void SetLanguage(string language)
        {
            ResourceDictionary dict = new ResourceDictionary();
            switch (language)
            {
                case "en":
                    dict.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    dict.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    dict.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    dict.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    dict.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    dict.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    dict.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    dict.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                // Unmatched codes, including case variants such as "EN", fall back to the English
                // strings file.
                default:
                    dict.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }
            // Each call appends another dictionary, and WPF resolves duplicate keys from the last
            // merged dictionary, so the newest language wins.
            this.Resources.MergedDictionaries.Add(dict);
        }
    }
}
