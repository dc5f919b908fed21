/*
 * Shows a device's name with its total and free disk space in gigabytes, and closes when OK is
 * clicked. The constructor only stores the three values. The Loaded handler merges the language
 * resources, raises the static show-mask event, then fills the text blocks. Any close raises the
 * static dismiss-mask event, so subscribers see one show and one dismiss for each dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// Upload WarningDiskDialog.xaml
    /// </summary>
    public partial class WarningDiskDialog : Window
    {
        public delegate void UploadDialogMaskShow();
        public delegate void UploadDialogMaskDismiss();
        public delegate void StopUploading();

        /// <summary>
        /// Static, so one subscription serves every instance; the event is invoked directly on
        /// Loaded and on close, so a handler must be attached before the dialog is shown.
        /// </summary>
        public static event UploadDialogMaskShow dialogMaskShowDelegate;
        public static event UploadDialogMaskDismiss dialogMaskDismissDelegate;

        private String deviceName;
        /// <summary>
        /// Both sizes arrive already in gigabytes; the dialog only formats them and does no unit
        /// conversion.
        /// </summary>
        private double totalSize;
        private double freeSize;

        public WarningDiskDialog(String DeviceName, double TotalSize, double FreeSize)
        { 
            InitializeComponent();
            deviceName = DeviceName;
            totalSize = TotalSize;
            freeSize = FreeSize;
        }

        // 畫面讀取中
        private void WarningDiskDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("UploadWarningDiskDialog_Loaded");

            SetLanguage(MainWindow.languageCode);

            dialogMaskShowDelegate();

            deviceNameTextBlock.Text = deviceName;
            // The "0.00" format rounds to two decimals with the current culture's separator, e.g.
            // 12.345 becomes "12.35GB"; the unit is appended with no space.
            diskTotalSizeTextBlock.Text    = (totalSize).ToString("0.00") + "GB";
            diskFreeSizeTextBlock.Text     = (freeSize).ToString("0.00") + "GB";
        }

        // 畫面關閉
        private void Window_Closed(object sender, EventArgs e)
        {
            dialogMaskDismissDelegate();
        }

        // Ok鈕
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        // 切換語系
        public void SetLanguage(string language)
        {
            {
                ResourceDictionary dictionary = new ResourceDictionary();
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
                    default:
                        dictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                        break;
                }
                // Each call adds one more dictionary, and WPF resolves a key from the last merged
                // dictionary first, so the latest language wins; an unrecognised code falls back
                // to the English file.
                this.Resources.MergedDictionaries.Add(dictionary);
            }

        } // end of SetLanguage
    } // end of class
} // end of namespace
