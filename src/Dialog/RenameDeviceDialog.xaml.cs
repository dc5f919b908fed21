/*
 * Renames a device on the network, but only after the user enters the device's stored password
 * again. The name box and the password fields are checked on each keystroke, and each handler
 * turns on the OK button only through checkOkButton, which checks both inputs together. The
 * password can be typed in a masked box or a plain text box; a click counter switches between them
 * and copies the text across. On OK the typed password is compared with the decrypted stored
 * value, and then the rename is sent over TCP. Static events let the owner show and hide its mask
 * and learn the old and new name.
 */
using DSCreatorDuo.Security;
using DSCreatorDuo.UDPAndTCP;
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// RenameDeviceDialog.xaml 的互動邏輯
    /// </summary>
    public partial class RenameDeviceDialog : Window
    {
        /// <summary>
        /// Keeps the current name, the IP and the stored (encrypted) password; they are only read
        /// later, on load and when OK is clicked.
        /// </summary>
        public RenameDeviceDialog(string DeviceName, string DeviceIp, string DevicePassword)
        {
            InitializeComponent();
            deviceName = DeviceName;
            deviceIp = DeviceIp;
            devicePassword = DevicePassword;
        }

        #region 全域變數
        /// <summary>
        /// The empty defaults are always replaced by the constructor; devicePassword stays in its
        /// stored form until okButton_Click decrypts it.
        /// </summary>
        string deviceName = "";
        string deviceIp = "";
        string devicePassword = "";
        #endregion

        /// <summary>
        /// These events are static, so handlers attach to the class, not to one dialog; each is
        /// invoked without a null check, so a subscriber must already be attached before the dialog
        /// loads, closes or confirms.
        /// </summary>
        public delegate void SelectDeviceDialogMaskShow();
        public static event SelectDeviceDialogMaskShow dialogMaskShowDelegate;
        public delegate void SelectDeviceMaskDismiss();
        public static event SelectDeviceMaskDismiss dialogMaskDismissDelegate;
        /// <summary>
        /// Called with the name passed to the constructor, the new text of renameTextBox and the
        /// device IP, in that order.
        /// </summary>
        public delegate void TellSelectDeviceOk(string oldName, string newName, string deviceIp);
        public static event TellSelectDeviceOk tellSelectDeviceOkDelegate;

        private void RenameDeviceDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("RenameDeviceDialog_Loaded");
            SetLanguage(MainWindow.languageCode);
            // Shows the owner's mask. The matching dismiss comes from Window_Closed.
            dialogMaskShowDelegate();
            // Setting Text raises TextChanged, so the prefilled name goes through the same checks
            // as typed text.
            renameTextBox.Text = deviceName;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Runs however the window closes (Cancel, a successful OK or the title bar), so it
            // always pairs with the show call in Loaded.
            dialogMaskDismissDelegate();
        }

        public void SetLanguage(string language)
        {
            // Picks one strings dictionary by language code and merges it into this window's
            // resources, so localized labels resolve from it.
            ResourceDictionary ResourceDict = new ResourceDictionary();
            switch (language)
            {
                case "en":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    ResourceDict.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                // Any code not listed, such as "it", falls back to the same file as "en".
                default:
                    ResourceDict.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
                    break;
            }
            // Each call adds another dictionary; WPF resolves keys from the last one merged, so a
            // later call overrides an earlier language.
            this.Resources.MergedDictionaries.Add(ResourceDict);
        }

        private void renameTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The character class holds the space, ASCII punctuation except '_' and '-', and
            // full-width punctuation; a match means the character is not allowed in a device name.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[ `~!@#$%^&*()+=|{}':;,\\[\\].<>/?！￥…（）—【】‘；：”“’。，、？\"]");
            // Handled is not set, so the character still goes into the box; this only switches the
            // hint, and TextChanged then checks the whole text.
            if (regex.IsMatch(e.Text))
            {
                deviceNameErrorBorder.Visibility = System.Windows.Visibility.Visible;
                deviceNameTitleLabel.Visibility = System.Windows.Visibility.Hidden;
                deviceNameHintLabel1.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                deviceNameErrorBorder.Visibility = System.Windows.Visibility.Hidden;
                deviceNameTitleLabel.Visibility = System.Windows.Visibility.Visible;
                deviceNameHintLabel1.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void renameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string regex = "[ `~!@#$%^&*()+=|{}':;,\\[\\].<>/?！￥…（）—【】‘；：”“’。，、？\"]";
            // An empty box shows no error but keeps OK off, because a name is required.
            if (renameTextBox.Text == "")
            {
                deviceNameErrorBorder.Visibility = System.Windows.Visibility.Hidden;
                deviceNameTitleLabel.Visibility = System.Windows.Visibility.Visible;
                deviceNameHintLabel1.Visibility = System.Windows.Visibility.Hidden;
                deviceNameHintLabel2.Visibility = System.Windows.Visibility.Hidden;
                okButton.IsEnabled = false;
                return;
            }
            // The limit is 20 characters: a 21-character name shows hint 2 and disables OK.
            if (renameTextBox.Text.Length > 20)
            {
                deviceNameErrorBorder.Visibility = System.Windows.Visibility.Visible;
                deviceNameTitleLabel.Visibility = System.Windows.Visibility.Hidden;
                deviceNameHintLabel1.Visibility = System.Windows.Visibility.Hidden;
                deviceNameHintLabel2.Visibility = System.Windows.Visibility.Visible;
                okButton.IsEnabled = false;
                return;
            }
            // For example "Cam 1" matches (it has a space) and shows hint 1, while "Cam-1" and
            // "Cam_1" pass.
            if (System.Text.RegularExpressions.Regex.IsMatch(renameTextBox.Text, regex))
            {
                deviceNameErrorBorder.Visibility = System.Windows.Visibility.Visible;
                deviceNameTitleLabel.Visibility = System.Windows.Visibility.Hidden;
                deviceNameHintLabel1.Visibility = System.Windows.Visibility.Visible;
                deviceNameHintLabel2.Visibility = System.Windows.Visibility.Hidden;
                okButton.IsEnabled = false;
                return;
            }
            // Reached only when the name is valid; the error visuals are cleared and checkOkButton
            // decides, because the password must be valid too.
            if (renameTextBox.Text != "" && renameTextBox.Text.Length <= 20 && !System.Text.RegularExpressions.Regex.IsMatch(renameTextBox.Text, regex))
            {
                deviceNameErrorBorder.Visibility = System.Windows.Visibility.Hidden;
                deviceNameTitleLabel.Visibility = System.Windows.Visibility.Visible;
                deviceNameHintLabel1.Visibility = System.Windows.Visibility.Hidden;
                deviceNameHintLabel2.Visibility = System.Windows.Visibility.Hidden;
                checkOkButton();
                return;
            }
        }

        private void deviceName_GotFocus(object sender, RoutedEventArgs e)
        {
            deviceNameBorder.Visibility = Visibility.Visible;
        }
        private void deviceName_LostFocus(object sender, RoutedEventArgs e)
        {
            deviceNameBorder.Visibility = Visibility.Hidden;
        }

        private void confirmPasswordBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true blocks the input, so only letters, digits, '_' and '-' can
            // be typed: "a" gets through, "!" does not.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9_-]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void confirmPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Only the field that is visible right now is checked, because
            // passwordMaskButton_Click decides which one the user is typing in.
            if (confirmPasswordBox.Visibility == Visibility.Visible)
            {
                if (confirmPasswordBox.Password == "")
                {
                    hintLabel.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;
                    return;
                }
                // The limit is 8 characters: a 9-character entry shows the error border and hint 2
                // and disables OK.
                if (confirmPasswordBox.Password.Length > 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;
                    return;
                }
                if (confirmPasswordBox.Password != "" && confirmPasswordBox.Password.Length <= 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    hintLabel.Visibility = Visibility.Hidden;
                    hintLabel2.Visibility = Visibility.Hidden;
                    checkOkButton();
                    return;
                }
            }
            else
            {
                if (confirmPasswordTextBox.Text == "")
                {
                    hintLabel.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;
                    return;
                }
                if (confirmPasswordTextBox.Text.Length > 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    hintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;
                    return;
                }
                if (confirmPasswordTextBox.Text != "" && confirmPasswordTextBox.Text.Length <= 8)
                {
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    hintLabel.Visibility = Visibility.Hidden;
                    hintLabel2.Visibility = Visibility.Hidden;
                    checkOkButton();
                    return;
                }
            }
        }

        /// <summary>
        /// hintLabel3 is the mismatch hint set by okButton_Click; it is hidden once the user goes
        /// back to the password area to try again.
        /// </summary>
        private void Grid_GotFocus(object sender, RoutedEventArgs e)
        {
            confirmPasswordBorder.Visibility = Visibility.Visible;
            hintLabel3.Visibility = Visibility.Hidden;
        }

        private void Grid_LostFocus(object sender, RoutedEventArgs e)
        {
            confirmPasswordBorder.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Counts clicks on the mask button: an odd count shows the plain text box and an even
        /// count shows the masked box, so the first click shows the password.
        /// </summary>
        int passwordMaskInt = 0;
        private void passwordMaskButton_Click(object sender, RoutedEventArgs e)
        {
            passwordMaskInt++;
            if (passwordMaskInt % 2 == 0)
            {
                confirmPasswordTextBox.Visibility = Visibility.Hidden;
                confirmPasswordBox.Visibility = Visibility.Visible;
                // The text is copied into the field that becomes visible, so checkOkButton and
                // okButton_Click see the same password after the switch.
                confirmPasswordBox.Password = confirmPasswordTextBox.Text;
                passwordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility_bk_24@2x.png")));
            }
            else
            {
                confirmPasswordTextBox.Visibility = Visibility.Visible;
                confirmPasswordBox.Visibility = Visibility.Hidden;
                confirmPasswordTextBox.Text = confirmPasswordBox.Password;
                // The icon shows the state that is active now: visibility-off while the password
                // is shown in plain text.
                passwordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility-off_bk_24@2x.png")));
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The typed password is compared with the decrypted stored one. Either the masked box or
        /// the plain text box may match, because the mask toggle copies the text between them. On a
        /// match the new name is sent over TCP, listeners get the old name, new name and IP, and
        /// closing dismisses the mask. On a mismatch both password fields are cleared and the error
        /// hint is shown.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            string aesPassword = SecurityManager.aesDecryptBase64(SecurityManager.AES_Key, SecurityManager.AES_IV, devicePassword);
            if (confirmPasswordBox.Password == aesPassword || confirmPasswordTextBox.Text == aesPassword)
            {
                TCPChangeDeviceName tcpChangeDeviceName = new TCPChangeDeviceName();
                tcpChangeDeviceName.StartTCPChangeDeviceName(deviceIp, renameTextBox.Text);
                tellSelectDeviceOkDelegate(deviceName, renameTextBox.Text, deviceIp);
                this.Close();
                return;
            }
            confirmPasswordErrorBorder.Visibility = Visibility.Visible;
            hintLabel3.Visibility = Visibility.Visible;
            confirmPasswordTextBox.Text = "";
            confirmPasswordBox.Password = "";
        }

        /// <summary>
        /// Turns OK on only if the name is 1 to 20 characters with no forbidden character and the
        /// visible password field holds 1 to 8 characters; for example "Cam-1" with "abc123" turns
        /// it on, and "Cam-1" with an empty field turns it off.
        /// </summary>
        private void checkOkButton()
        {
            string regex = "[ `~!@#$%^&*()+=|{}':;,\\[\\].<>/?！￥…（）—【】‘；：”“’。，、？\"]";
            if (renameTextBox.Text != "" && renameTextBox.Text.Length <= 20 && !System.Text.RegularExpressions.Regex.IsMatch(renameTextBox.Text, regex))
            {
                if (confirmPasswordBox.Visibility == Visibility.Visible)
                {
                    if (confirmPasswordBox.Password != "" && confirmPasswordBox.Password.Length <= 8)
                    {
                        okButton.IsEnabled = true;
                        return;
                    }
                    okButton.IsEnabled = false;
                    return;
                }
                else
                {
                    if (confirmPasswordTextBox.Text != "" && confirmPasswordTextBox.Text.Length <= 8)
                    {
                        okButton.IsEnabled = true;
                        return;
                    }
                    okButton.IsEnabled = false;
                    return;
                }
            }
            // An invalid name always disables OK, whatever the password holds.
            okButton.IsEnabled = false;
            return;
        }
    }
}
