/*
 * Asks for a device's password in a WPF dialog and reports the outcome to whichever window opened
 * it, chosen by selectDeviceIndex: -1 for the main window's config setting, -2 for device
 * selection, and any other value for uploading. On load it raises that caller's mask-show event.
 * Cancel, a closing of the window, or a matching password raises the caller's mask-dismiss event
 * plus its cancel or ok signal. The buttonClick flag makes Window_Closed skip what a button
 * already sent. The password can be typed into a masked PasswordBox or a plain TextBox, and OK is
 * enabled only for 1 to 8 characters.
 */
using DSCreatorDuo.Security;
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// EnterPasswordDialog.xaml 的互動邏輯
    /// </summary>
    public partial class EnterPasswordDialog : Window
    {
        /// <summary>
        /// Besides being the caller's index, -1 and -2 are sentinels that pick the caller context
        /// in every branch below.
        /// </summary>
        private int selectDeviceIndex;
        private string deviceName;
        private string deviceUUID;
        /// <summary>
        /// Stored in the form SecurityManager.aesDecryptBase64 takes; it is decoded only when OK is
        /// pressed.
        /// </summary>
        private string devicePassword;
        public delegate void SelectDeviceDialogMaskShow();
        /// <summary>
        /// These events are static, so handlers attached by other windows serve every instance of
        /// this dialog; each context raises only its own show/dismiss pair.
        /// </summary>
        public static event SelectDeviceDialogMaskShow dialogMaskShowDelegate_SelectDeive;
        public delegate void SelectDeviceMaskDismiss();
        public static event SelectDeviceMaskDismiss dialogMaskDismissDelegate_SelectDeive;
        public delegate void TellSelectDeviceCancel();
        public static event TellSelectDeviceCancel tellSelectDeviceCancelDelegate;
        public delegate void TellSelectDeviceOk();
        public static event TellSelectDeviceOk tellSelectDeviceOkDelegate;
        public delegate void UploadingDialogMaskShow();
        public static event UploadingDialogMaskShow dialogMaskShowDelegate;
        public delegate void UploadingMaskDismiss();
        public static event UploadingMaskDismiss dialogMaskDismissDelegate;
        public delegate void ConfigSettingDialogMaskShow();
        public static event ConfigSettingDialogMaskShow dialogMaskShowDelegate_MainWindow;
        public delegate void ConfigSettingMaskDismiss();
        public static event ConfigSettingMaskDismiss dialogMaskDismissDelegate_MainWindow;
        public delegate void TellConfigSettingOk();
        public static event TellConfigSettingOk tellConfigSettingOkDelegate;
        /// <summary>
        /// Counts clicks on the mask button: an odd count shows the plain TextBox, an even count
        /// shows the masked PasswordBox; 0 means masked at start.
        /// </summary>
        private int passwordMaskInt = 0;

        /// <summary>
        /// Set by Cancel and by a successful OK before Close, so Window_Closed knows the caller has
        /// already been told.
        /// </summary>
        bool buttonClick = false;
        public EnterPasswordDialog(int SelectDeviceIndex, string DeviceName, string DeviceUUID, string DevicePassword)
        {
            InitializeComponent();
            selectDeviceIndex = SelectDeviceIndex;
            deviceName = DeviceName ;
            deviceUUID = DeviceUUID;
            devicePassword= DevicePassword;
        }

        private void EnterPasswordDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("EnterPasswordDialog_Loaded");
            // Language must be merged before the label text and hints render from the dictionary.
            SetLanguage(MainWindow.languageCode);

            // Any index other than the two sentinels counts as uploading, e.g. 3 raises
            // dialogMaskShowDelegate, while -1 raises the main-window mask.
            if (selectDeviceIndex != -1 && selectDeviceIndex != -2)
            {
                dialogMaskShowDelegate();
            }
            else if (selectDeviceIndex == -1)
            {
                dialogMaskShowDelegate_MainWindow();

            }
            else if (selectDeviceIndex == -2)
            {
                dialogMaskShowDelegate_SelectDeive();

            }
            // The name passed to the constructor is shown as is; no check is made for null or
            // empty.
            deviceNameLabel.Text = deviceName;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Reached when the window is closed without Cancel or a matching OK (e.g. from the
            // title bar), which is treated as a cancel for the caller's context.
            if (!buttonClick)
            {
                if (selectDeviceIndex != -1 && selectDeviceIndex != -2)
                {
                    dialogMaskDismissDelegate();
                    // Tells the uploading dialog that password entry was abandoned.
                    UploadingDialog.enterPasswordCancel = true;
                }
                else if (selectDeviceIndex == -1)
                {
                    dialogMaskDismissDelegate_MainWindow();

                }
                else if (selectDeviceIndex == -2)
                {
                    dialogMaskDismissDelegate_SelectDeive();
                    // Device selection gets an explicit cancel signal after its mask is removed.
                    tellSelectDeviceCancelDelegate();

                }
            }

        }

        public void SetLanguage(string language)
        {
            System.Windows.ResourceDictionary languageResource = new System.Windows.ResourceDictionary();
            // Unknown or unlisted codes fall back to the default Strings.xaml, the same file as
            // "en".
            switch (language)
            {
                case "en":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.xaml", System.UriKind.Relative);
                    break;
                case "zh-tw":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.zh-TW.xaml", System.UriKind.Relative);
                    break;
                case "zh-cn":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.zh-CN.xaml", System.UriKind.Relative);
                    break;
                case "ja":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.ja-JP.xaml", System.UriKind.Relative);
                    break;
                case "de":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.de-DE.xaml", System.UriKind.Relative);
                    break;
                case "es":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.es-ES.xaml", System.UriKind.Relative);
                    break;
                case "fr":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.fr-FR.xaml", System.UriKind.Relative);
                    break;
                case "ru":
                    languageResource.Source = new System.Uri("..\\Language\\Strings.ru-RU.xaml", System.UriKind.Relative);
                    break;
                default:
                    languageResource.Source = new System.Uri("..\\Language\\Strings.xaml", System.UriKind.Relative);
                    break;
            }
            // Each call adds another merged dictionary; WPF resolves keys from the last added
            // dictionary first, so the newest language wins.
            Resources.MergedDictionaries.Add(languageResource);
        }

        private void confirmPassword_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Rejects any typed text holding a character outside letters, digits, underscore and
            // hyphen; e.g. "a7_" passes, "a#" is blocked because Handled=true stops the input.
            Regex reg = new Regex(@"[^a-zA-Z0-9_-]+");
            e.Handled = reg.IsMatch(e.Text);
        }

        private void confirmPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {

            // Validates whichever of the two fields is visible, since only that one holds the
            // current input.
            if (confirmPasswordBox.Visibility == Visibility.Visible)
            {
                // Empty input: show the required hint, hide the too-long hint, keep OK disabled.
                if (confirmPasswordBox.Password == "")
                {
                    hintLabel.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;

                }
                else if (confirmPasswordBox.Password.Length > 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;

                }
                else if (confirmPasswordBox.Password != "" & confirmPasswordBox.Password.Length <= 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    hintLabel.Visibility = Visibility.Hidden;
                    hintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = true;

                }
            }
            else
            {
                // Same three-way check as above, applied to the plain-text field while the
                // password is unmasked.
                if (confirmPasswordTextBox.Text == "")
                {
                    hintLabel.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;

                }
                else if (confirmPasswordTextBox.Text.Length > 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;

                }
                else if (confirmPasswordTextBox.Text != "" & confirmPasswordTextBox.Text.Length <= 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    hintLabel.Visibility = Visibility.Hidden;
                    hintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = true;

                }
            }
               
        }

        private void Grid_GotFocus(object sender, RoutedEventArgs e)
        {
            // Shows the focus border and clears any earlier wrong-password error so the user can
            // retype.
            confirmPasswordBorder.Visibility = Visibility.Visible;
            confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
            hintLabel3.Visibility = Visibility.Hidden;
        }

        private void Grid_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only the focus border is hidden; error state set by OK stays until focus returns.
            confirmPasswordBorder.Visibility = Visibility.Hidden;
        }

        private void passwordMaskButton_Click(object sender, RoutedEventArgs e)
        {
            passwordMaskInt++;
            // Even count means switch back to masked: the plain text is copied into the
            // PasswordBox so the typed value survives the toggle.
            if (passwordMaskInt % 2 == 0)
            {
                confirmPasswordTextBox.Visibility = Visibility.Hidden;
                confirmPasswordBox.Visibility = Visibility.Visible;
                confirmPasswordBox.Password = confirmPasswordTextBox.Text;
                // Icon drawn while the field is masked.
                passwordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility_bk_24@2x.png")));

            }
            else
            {
                confirmPasswordTextBox.Visibility = Visibility.Visible;
                confirmPasswordBox.Visibility = Visibility.Hidden;
                // Odd count: the masked value is copied into the TextBox before it is shown,
                // keeping both fields in sync.
                confirmPasswordTextBox.Text = confirmPasswordBox.Password;
                passwordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility-off_bk_24@2x.png")));

            }

        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close so Window_Closed does not raise the dismiss and cancel events a
            // second time.
            buttonClick = true;
            // Same three-way dispatch as Window_Closed, so a cancel via button and via closing
            // give the caller the same signals.
            if (selectDeviceIndex != -1 && selectDeviceIndex != -2)
            {
                dialogMaskDismissDelegate();
                UploadingDialog.enterPasswordCancel = true;
            }
            else if (selectDeviceIndex == -1)
            {
                dialogMaskDismissDelegate_MainWindow();

            }
            else if (selectDeviceIndex == -2)
            {
                dialogMaskDismissDelegate_SelectDeive();
                tellSelectDeviceCancelDelegate();

            }
            Close();
        }


        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The stored password is turned into plain text with SecurityManager's AES key and IV,
            // then compared with the user's input.
            string aesPassword = SecurityManager.aesDecryptBase64(SecurityManager.AES_Key, SecurityManager.AES_IV, devicePassword);
            // Compares against whichever field is visible, because the hidden one may be stale
            // since the last toggle.
            if (confirmPasswordBox.Visibility == Visibility.Visible)
            {
                if (confirmPasswordBox.Password == aesPassword)
                {
                    // Marked before Close so Window_Closed stays silent after a success.
                    buttonClick = true;
                        // The device's UUID is recorded in the main window's SQLite database on a
                        // correct password.
                        MainWindow.mSQLiteDataBase.InsertUUID(deviceUUID);

                    if (selectDeviceIndex != -1 && selectDeviceIndex != -2)
                    {
                        dialogMaskDismissDelegate();
                        // False tells the uploading dialog the password was accepted.
                        UploadingDialog.enterPasswordCancel = false;
                    }
                    else if (selectDeviceIndex == -1)
                    {
                        dialogMaskDismissDelegate_MainWindow();
                        // The main window gets an ok signal after its mask is removed.
                        tellConfigSettingOkDelegate();

                    }
                    else if (selectDeviceIndex == -2)
                    {
                        dialogMaskDismissDelegate_SelectDeive();
                        // Device selection gets an ok signal after its mask is removed.
                        tellSelectDeviceOkDelegate();

                    }
                    Close();

                }
                else
                {
                    // Wrong password: the error border and hint show, both fields are cleared, and
                    // the dialog stays open for another try.
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    hintLabel3.Visibility = Visibility.Visible;
                    confirmPasswordTextBox.Text = "";
                    confirmPasswordBox.Password = "";
                }
            }
            else
            {
                // Unmasked path; same outcome as the masked branch, but compares the TextBox text.
                if (confirmPasswordTextBox.Text == aesPassword)
                {
                    buttonClick = true;
                        MainWindow.mSQLiteDataBase.InsertUUID(deviceUUID);

                    if (selectDeviceIndex != -1 && selectDeviceIndex != -2)
                    {
                        dialogMaskDismissDelegate();
                        UploadingDialog.enterPasswordCancel = false;
                    }
                    else if (selectDeviceIndex == -1)
                    {
                        dialogMaskDismissDelegate_MainWindow();
                        tellConfigSettingOkDelegate();

                    }
                    else if (selectDeviceIndex == -2)
                    {
                        dialogMaskDismissDelegate_SelectDeive();
                        tellSelectDeviceOkDelegate();

                    }
                    Close();

                }
                else
                {
                    // Clearing both fields keeps them in sync for the next mask toggle.
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    hintLabel3.Visibility = Visibility.Visible;
                    confirmPasswordTextBox.Text = "";
                    confirmPasswordBox.Password = "";
                }
            }
                
        }
    }
}
