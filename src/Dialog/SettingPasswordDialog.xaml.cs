/*
 * Runs a WPF dialog that asks for a new device name and a password typed twice, checks each field
 * as the user types, and on OK sends the name and password over TCP to the device at the given IP.
 * The caller picks one of three modes with the type argument, and static events then show and hide
 * a mask on the matching owner and report cancel or success for that mode. Each field handler
 * redraws its own borders and hint labels and then calls checkOkButton, which enables OK only when
 * all three fields are within their limits. Whether the two passwords match is checked only when
 * OK is clicked. Each password has a masked PasswordBox and a plain TextBox, and a click counter
 * decides which one shows, so every check reads whichever control is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DSCreatorDuo.Security;
using DSCreatorDuo.UDPAndTCP;
using System.Text.RegularExpressions;

namespace DSCreatorDuo.Dialog
{
    /// <summary>
    /// SettingPasswordDialog.xaml 的互動邏輯
    /// </summary>
    public partial class SettingPasswordDialog : Window
    {
        // int Type: 0 -> UpLoadDialog, 1 -> SelectDeviceDialog, 2 -> Config Page
        int type;
        int index;
        /// <summary>
        /// Starting text of the name box, and in mode 1 the old name passed to
        /// tellSelectDeviceOkDelegate, so the owner can tell which entry was renamed.
        /// </summary>
        string deviceName;
        /// <summary>
        /// Written to the SQLite store by successFlow once both TCP requests have been started.
        /// </summary>
        string deviceUUID;
        /// <summary>
        /// Target address for both the rename and the password change requests sent by successFlow.
        /// </summary>
        string deviceIp;

        /// <summary>
        /// All the delegates and events below are static, so any handler attached to one receives
        /// calls from every instance of this dialog. Each mode raises its Show event in Loaded and
        /// its matching Dismiss event once, from Cancel, a successful OK or Window_Closed.
        /// </summary>
        public delegate void SelectDeviceDialogMaskShow();
        public static event SelectDeviceDialogMaskShow dialogMaskShowDelegate_SelectDevice;

        public delegate void SelectDeviceDialogMaskDismiss();
        public static event SelectDeviceDialogMaskDismiss dialogMaskDismissDelegate_SelectDevice;

        public delegate void TellSelectDeviceCancel();
        public static event TellSelectDeviceCancel tellSelectDeviceCancelDelegate;

        /// <summary>
        /// successFlow passes the password as an AES-encrypted Base64 string made by
        /// SecurityManager, not as plain text.
        /// </summary>
        public delegate void TellSelectDeviceOk(String oldName, String newName, String deviceIp, String devicePassword);
        public static event TellSelectDeviceOk tellSelectDeviceOkDelegate;

        public delegate void UploadingDialogMaskShow();
        public static event UploadingDialogMaskShow dialogMaskShowDelegate_Upload;

        public delegate void UploadingDialogMaskDismiss();
        public static event UploadingDialogMaskDismiss dialogMaskDismissDelegate_Upload;

        public delegate void ConfigSettingDialogMaskShow();
        public static event ConfigSettingDialogMaskShow dialogMaskShowDelegate_MainWindow;

        public delegate void ConfigSettingMaskDismiss();
        public static event ConfigSettingMaskDismiss dialogMaskDismissDelegate_MainWindow;

        /// <summary>
        /// Raised only in mode 2 after a successful OK. It carries no data, because the name and
        /// password have already been sent to the device.
        /// </summary>
        public delegate void TellConfigSettingOk();
        public static event TellConfigSettingOk tellConfigSettingOkDelegate;

        /// <summary>
        /// Click counters for the two eye buttons, read by parity: an odd count shows the plain
        /// TextBox, an even count shows the PasswordBox. For example, after one click the count is
        /// 1 and the text is visible; after a second click it is 2 and the text is masked again.
        /// </summary>
        int passwordMaskInt = 0;
        int cPasswordMaskInt = 0;
        /// <summary>
        /// Set by Cancel, and by OK once the passwords match, before they close the window, so
        /// Window_Closed does not send the cancel notifications a second time. It stays false when
        /// the window is closed some other way, such as the title bar.
        /// </summary>
        bool buttonClick = false;


        /// <summary>
        /// Only stores the arguments. The masks, language and name text are applied later in
        /// SettingPasswordDialog_Loaded, once the controls are on screen.
        /// </summary>
        public SettingPasswordDialog(int Type, int Index, String DeviceName, String DeviceUUID, String DeviceIp)
        {
            InitializeComponent();
            type = Type;
            index = Index;
            deviceName = DeviceName;
            deviceUUID = DeviceUUID;
            deviceIp = DeviceIp;
        }

        private void SettingPasswordDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("SettingPasswordDialog_Loaded");
            // The language dictionary has to be merged before failFlow can look up
            // PasswordIncorrect.
            SetLanguage(MainWindow.languageCode);

            // Shows the mask on the owner for this mode. A type outside 0 to 2 raises no event
            // here, and none in Cancel, success or close either.
            if (type == 0)
            {
                dialogMaskShowDelegate_Upload();
            }
            else if (type == 1)
            {
                dialogMaskShowDelegate_SelectDevice();
            }
            else if (type == 2)
            {
                dialogMaskShowDelegate_MainWindow();
            }
            // Setting Text raises TextChanged, which validates the name straight away. For "Cam1"
            // the name is valid, so checkOkButton runs and keeps OK disabled because both
            // passwords are still empty. For a name containing '#', the character error shows at
            // once.
            deviceNameTextBox.Text = deviceName;
        }

        /// <summary>
        /// Runs on every close, including the ones Cancel and successFlow start themselves. The
        /// flag below keeps those from repeating their notifications.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Sends the same per-mode notifications as cancelButton_Click. In mode 0 it also sets
            // UploadingDialog.settingPasswordCancel to true, so the owner treats a title-bar close
            // the same as Cancel.
            if (!buttonClick)
            {
                if (type == 0)
                {
                    dialogMaskDismissDelegate_Upload();
                    UploadingDialog.settingPasswordCancel = true;
                }
                else if (type == 1)
                {
                    dialogMaskDismissDelegate_SelectDevice();
                    tellSelectDeviceCancelDelegate();
                }
                else if (type == 2)
                {
                    dialogMaskDismissDelegate_MainWindow();
                }
            }
        }

        /// <summary>
        /// Loads one string table by language code and merges it into this window's resources,
        /// where FindResource and XAML resource lookups can find its keys.
        /// </summary>
        public void SetLanguage(String language)
        {
            ResourceDictionary resDict = new ResourceDictionary();
            // Matching is exact and case-sensitive, so "zh-TW" or "EN" falls through to default.
            // The default case loads the same file as "en".
            switch (language)
            {
                case "en":
                    resDict.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
                case "zh-tw":
                    resDict.Source = new Uri(@"..\Language\Strings.zh-TW.xaml", UriKind.Relative);
                    break;
                case "zh-cn":
                    resDict.Source = new Uri(@"..\Language\Strings.zh-CN.xaml", UriKind.Relative);
                    break;
                case "ja":
                    resDict.Source = new Uri(@"..\Language\Strings.ja-JP.xaml", UriKind.Relative);
                    break;
                case "de":
                    resDict.Source = new Uri(@"..\Language\Strings.de-DE.xaml", UriKind.Relative);
                    break;
                case "es":
                    resDict.Source = new Uri(@"..\Language\Strings.es-ES.xaml", UriKind.Relative);
                    break;
                case "fr":
                    resDict.Source = new Uri(@"..\Language\Strings.fr-FR.xaml", UriKind.Relative);
                    break;
                case "ru":
                    resDict.Source = new Uri(@"..\Language\Strings.ru-RU.xaml", UriKind.Relative);
                    break;
                default:
                    resDict.Source = new Uri(@"..\Language\Strings.xaml", UriKind.Relative);
                    break;
            }

            // Each call adds another dictionary rather than replacing the old one. For a key
            // present in more than one merged dictionary, WPF uses the one added last, so the most
            // recent language wins.
            this.Resources.MergedDictionaries.Add(resDict);
        }

        /// <summary>
        /// Reacts to each piece of text typed into the name box before it is inserted. It never
        /// sets e.Handled, so the text still goes in, and this only switches the warning visuals.
        /// </summary>
        private void deviceNameTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The class matches any single character in the set: a space, the listed ASCII
            // punctuation, a double quote, and the full-width punctuation. Letters, digits,
            // hyphen, underscore and backslash are not in it. The same pattern is repeated in
            // deviceNameTextBox_TextChanged and checkOkButton, so the three copies must stay
            // identical.
            Regex regex = new Regex(@"[ `~!@#$%^&*()+=|{}':;,\[\].<>/?！￥…（）—【】‘；：”“’。，、？""]");
            // Only the typed piece is tested here. deviceNameTextBox_TextChanged runs after the
            // insert and judges the whole text, so its result decides the final state of the
            // labels and the OK button.
            if (regex.IsMatch(e.Text))
            {
                deviceNameErrorBorder.Visibility = Visibility.Visible;
                deviceNameHintLabel1.Visibility = Visibility.Visible;
            }
            else
            {
                deviceNameErrorBorder.Visibility = Visibility.Hidden;
                deviceNameHintLabel1.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Tests the whole name in order: empty, then longer than 20 characters, then a character
        /// from the set. Because length is tested first, a 21-character name containing '#' shows
        /// the length hint (label 2), not the character hint (label 1).
        /// </summary>
        private void deviceNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string regexString = @"[ `~!@#$%^&*()+=|{}':;,\[\].<>/?！￥…（）—【】‘；：”“’。，、？""]";
            // An empty name hides all errors but still disables OK. The name is required, yet an
            // empty box is not shown as an error.
            if (deviceNameTextBox.Text == "")
            {
                deviceNameErrorBorder.Visibility = Visibility.Hidden;
                deviceNameHintLabel1.Visibility = Visibility.Hidden;
                deviceNameHintLabel2.Visibility = Visibility.Hidden;
                okButton.IsEnabled = false;
            }
            else if (deviceNameTextBox.Text.Length > 20)
            {
                // Example: 21 characters gives the error border and length hint, and OK is
                // disabled whatever the passwords hold.
                deviceNameErrorBorder.Visibility = Visibility.Visible;
                deviceNameHintLabel1.Visibility = Visibility.Hidden;
                deviceNameHintLabel2.Visibility = Visibility.Visible;
                okButton.IsEnabled = false;
            }
            else if (Regex.IsMatch(deviceNameTextBox.Text, regexString))
            {
                // Example: "My Cam" contains a space, so the character hint shows and OK is
                // disabled.
                deviceNameErrorBorder.Visibility = Visibility.Visible;
                deviceNameHintLabel1.Visibility = Visibility.Visible;
                deviceNameHintLabel2.Visibility = Visibility.Hidden;
                okButton.IsEnabled = false;
            }
            else if (deviceNameTextBox.Text != "" && deviceNameTextBox.Text.Length <= 20 && !Regex.IsMatch(deviceNameTextBox.Text, regexString))
            {
                // Reached only for a name of 1 to 20 characters with none from the set. OK is then
                // left to checkOkButton, because the passwords must also be valid.
                deviceNameErrorBorder.Visibility = Visibility.Hidden;
                deviceNameHintLabel1.Visibility = Visibility.Hidden;
                deviceNameHintLabel2.Visibility = Visibility.Hidden;
                checkOkButton();
            }
        }

        /// <summary>
        /// The focus border is separate from the error border, so both can be visible at once.
        /// </summary>
        private void deviceName_GotFocus(object sender, RoutedEventArgs e)
        {
            deviceNameBorder.Visibility = Visibility.Visible;
        }

        private void deviceName_LostFocus(object sender, RoutedEventArgs e)
        {
            deviceNameBorder.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Blocks any typed piece that contains a character outside ASCII letters, digits,
        /// underscore and hyphen, by marking the event handled so the control never receives it.
        /// For example, "a" or "7" goes in, while "!" or "é" is dropped.
        /// </summary>
        private void Text_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex r = new Regex("[^a-zA-Z0-9_-]+"); //regex that matches disallowed text
            e.Handled = r.IsMatch(e.Text);
        }

        /// <summary>
        /// Validates the first password from whichever control is visible. The hidden one is synced
        /// only when the eye button switches them. There are three outcomes: empty shows the
        /// placeholder hint and disables OK; more than 8 characters shows the error border and
        /// length hint and disables OK; 1 to 8 characters shows the title label and calls
        /// checkOkButton.
        /// </summary>
        private void password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (passwordBox.Visibility == Visibility.Visible) // password
            {
                if (passwordBox.Password == "")
                {
                    passwordBorder.Visibility = Visibility.Visible;
                    passwordErrorBorder.Visibility = Visibility.Hidden;
                    passwordTitleLabel.Visibility = Visibility.Hidden;
                    passwordHintLabel1.Visibility = Visibility.Visible;
                    passwordHintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;
                }
                else if (passwordBox.Password.Length > 8)
                {
                    // Example: "abcdefghi" is 9 characters, so it is rejected here even though
                    // each character is allowed.
                    passwordBorder.Visibility = Visibility.Hidden;
                    passwordErrorBorder.Visibility = Visibility.Visible;
                    passwordTitleLabel.Visibility = Visibility.Hidden;
                    passwordHintLabel1.Visibility = Visibility.Hidden;
                    passwordHintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;
                }
                else if (passwordBox.Password != "" && passwordBox.Password.Length <= 8)
                {
                    passwordBorder.Visibility = Visibility.Visible;
                    passwordErrorBorder.Visibility = Visibility.Hidden;
                    passwordTitleLabel.Visibility = Visibility.Visible;
                    passwordHintLabel1.Visibility = Visibility.Hidden;
                    passwordHintLabel2.Visibility = Visibility.Hidden;
                    // A valid password alone does not enable OK. checkOkButton also needs the name
                    // and the confirmation to be valid.
                    checkOkButton();
                }
            }
            else // Textbox => mask
            {
                // Same rules as the branch above, applied to the plain TextBox shown while the
                // password is unmasked.
                if (passwordTextBox.Text == "")
                {
                    passwordBorder.Visibility = Visibility.Visible;
                    passwordErrorBorder.Visibility = Visibility.Hidden;
                    passwordTitleLabel.Visibility = Visibility.Hidden;
                    passwordHintLabel1.Visibility = Visibility.Visible;
                    passwordHintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;
                }
                else if (passwordTextBox.Text.Length > 8)
                {
                    passwordBorder.Visibility = Visibility.Hidden;
                    passwordErrorBorder.Visibility = Visibility.Visible;
                    passwordTitleLabel.Visibility = Visibility.Hidden;
                    passwordHintLabel1.Visibility = Visibility.Hidden;
                    passwordHintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;
                }
                else if (passwordTextBox.Text != "" && passwordTextBox.Text.Length <= 8)
                {
                    passwordBorder.Visibility = Visibility.Visible;
                    passwordErrorBorder.Visibility = Visibility.Hidden;
                    passwordTitleLabel.Visibility = Visibility.Visible;
                    passwordHintLabel1.Visibility = Visibility.Hidden;
                    passwordHintLabel2.Visibility = Visibility.Hidden;
                    checkOkButton();
                }
            }
        }

        /// <summary>
        /// If a length error is showing, focus keeps it visible and only hides the focus border and
        /// placeholder. Otherwise it shows the focus border and title label in place of the
        /// placeholder.
        /// </summary>
        private void password_GotFocus(object sender, RoutedEventArgs e)
        {
            if(passwordErrorBorder.Visibility == Visibility.Visible)
            {
                passwordBorder.Visibility = Visibility.Hidden;
                passwordHintLabel1.Visibility = Visibility.Hidden;
            } 
            else
            {
                passwordBorder.Visibility = Visibility.Visible;
                passwordErrorBorder.Visibility = Visibility.Hidden;
                passwordTitleLabel.Visibility = Visibility.Visible;
                // Sets the title label's colour whenever the field gains focus without an error
                // showing.
                passwordTitleLabel.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7F7F7F"));

                passwordHintLabel1.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Hides the focus border on every exit. It returns to the placeholder only if the visible
        /// control is empty; a non-empty field keeps its title and any error.
        /// </summary>
        private void password_LostFocus(object sender, RoutedEventArgs e)
        {
            passwordBorder.Visibility = Visibility.Hidden;
            if (passwordBox.Visibility == Visibility.Visible)
            {
                if (passwordBox.Password == "")
                {
                    passwordTitleLabel.Visibility = Visibility.Hidden;
                    passwordHintLabel1.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (passwordTextBox.Text == "")
                {
                    passwordTitleLabel.Visibility = Visibility.Hidden;
                    passwordHintLabel1.Visibility = Visibility.Visible;
                }
            }
        }

        private void passwordMaskButton_Click(object sender, RoutedEventArgs e)
        {
            passwordMaskInt++;
            // The value is copied from the control being hidden into the one being shown, so
            // switching never loses typed text. Visibility changes before the copy, so any change
            // handler raised by the assignment reads the control that is now showing.
            if (passwordMaskInt % 2 == 0)
            {
                passwordTextBox.Visibility = Visibility.Hidden;
                passwordBox.Visibility = Visibility.Visible;
                passwordBox.Password = passwordTextBox.Text;
                passwordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility_bk_24@2x.png")));
            }
            else
            {
                passwordTextBox.Visibility = Visibility.Visible;
                passwordBox.Visibility = Visibility.Hidden;
                passwordTextBox.Text = passwordBox.Password;
                passwordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility-off_bk_24@2x.png")));
            }
        }

        /// <summary>
        /// Same three-way validation as password_PasswordChanged, with the same 8-character limit,
        /// for the confirmation field. The confirmation error border is also used by failFlow to
        /// mark a mismatch, and the next change that passes this check hides it again.
        /// </summary>
        private void confirmPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (confirmPasswordBox.Visibility == Visibility.Visible) // confirmPassword
            {
                if (confirmPasswordBox.Password == "")
                {
                    confirmPasswordBorder.Visibility = Visibility.Visible;
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    confirmPasswordTitleLabel.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel1.Visibility = Visibility.Visible;
                    confirmPasswordHintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;
                }
                else if (confirmPasswordBox.Password.Length > 8)
                {
                    confirmPasswordBorder.Visibility = Visibility.Hidden;
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    confirmPasswordTitleLabel.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel1.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;
                }
                else if (confirmPasswordBox.Password != "" && confirmPasswordBox.Password.Length <= 8)
                {
                    confirmPasswordBorder.Visibility = Visibility.Visible;
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    confirmPasswordTitleLabel.Visibility = Visibility.Visible;
                    confirmPasswordHintLabel1.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel2.Visibility = Visibility.Hidden;
                    checkOkButton();
                }
            }
            else // Textbox => mask
            {
                if (confirmPasswordTextBox.Text == "")
                {
                    confirmPasswordBorder.Visibility = Visibility.Visible;
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    confirmPasswordTitleLabel.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel1.Visibility = Visibility.Visible;
                    confirmPasswordHintLabel2.Visibility = Visibility.Hidden;
                    okButton.IsEnabled = false;
                }
                else if (confirmPasswordTextBox.Text.Length > 8)
                {
                    confirmPasswordBorder.Visibility = Visibility.Hidden;
                    confirmPasswordErrorBorder.Visibility = Visibility.Visible;
                    confirmPasswordTitleLabel.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel1.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel2.Visibility = Visibility.Visible;
                    okButton.IsEnabled = false;
                }
                else if (confirmPasswordTextBox.Text != "" && confirmPasswordTextBox.Text.Length <= 8)
                {
                    confirmPasswordBorder.Visibility = Visibility.Visible;
                    confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                    confirmPasswordTitleLabel.Visibility = Visibility.Visible;
                    confirmPasswordHintLabel1.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel2.Visibility = Visibility.Hidden;
                    checkOkButton();
                }
            }
        }

        /// <summary>
        /// After a mismatch, failFlow leaves the error border visible and the title red. Focusing
        /// the field takes the first branch, which keeps both. The title only returns to its normal
        /// colour once a valid change has hidden the error border and the field gains focus again.
        /// </summary>
        private void cPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            if(confirmPasswordErrorBorder.Visibility == Visibility.Visible)
            {
                confirmPasswordBorder.Visibility = Visibility.Hidden;
                confirmPasswordHintLabel1.Visibility = Visibility.Hidden;
            }
            else
            {
                confirmPasswordBorder.Visibility = Visibility.Visible;
                confirmPasswordErrorBorder.Visibility = Visibility.Hidden;
                confirmPasswordTitleLabel.Visibility = Visibility.Visible;
                confirmPasswordTitleLabel.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7F7F7F"));

                confirmPasswordHintLabel1.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Mirrors password_LostFocus for the confirmation field: the focus border is always
        /// hidden, and the placeholder returns only when the visible control is empty.
        /// </summary>
        private void cPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            confirmPasswordBorder.Visibility = Visibility.Hidden;
            if (confirmPasswordBox.Visibility == Visibility.Visible)
            {
                if (confirmPasswordBox.Password == "")
                {
                    confirmPasswordTitleLabel.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel1.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (confirmPasswordTextBox.Text == "")
                {
                    confirmPasswordTitleLabel.Visibility = Visibility.Hidden;
                    confirmPasswordHintLabel1.Visibility = Visibility.Visible;
                }
            }   
        }

        /// <summary>
        /// Same parity toggle as passwordMaskButton_Click, using its own counter, so the two fields
        /// can be masked independently.
        /// </summary>
        private void confirmPasswordMaskButton_Click(object sender, RoutedEventArgs e)
        {
            cPasswordMaskInt++;
            if (cPasswordMaskInt % 2 == 0)
            {
                confirmPasswordTextBox.Visibility = Visibility.Hidden;
                confirmPasswordBox.Visibility = Visibility.Visible;
                confirmPasswordBox.Password = confirmPasswordTextBox.Text;
                confirmPasswordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility_bk_24@2x.png")));
            }
            else
            {
                confirmPasswordTextBox.Visibility = Visibility.Visible;
                confirmPasswordBox.Visibility = Visibility.Hidden;
                confirmPasswordTextBox.Text = confirmPasswordBox.Password;
                confirmPasswordMaskButton.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Image/ic_visibility-off_bk_24@2x.png")));
            }
        }

        /// <summary>
        /// Sends the per-mode cancel notifications and then closes. Mode 2 only removes the mask
        /// and raises no separate cancel event.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close, because Close raises Window_Closed synchronously.
            buttonClick = true;
            if (type == 0)
            {
                dialogMaskDismissDelegate_Upload();
                UploadingDialog.settingPasswordCancel = true;
            }
            else if (type == 1)
            {
                dialogMaskDismissDelegate_SelectDevice();
                tellSelectDeviceCancelDelegate();
            }
            else if (type == 2)
            {
                dialogMaskDismissDelegate_MainWindow();
            }
            this.Close();
        }

        /// <summary>
        /// Compares the two passwords as currently shown, choosing the PasswordBox or TextBox for
        /// each field by visibility, which gives four combinations. string.Equals is ordinal and
        /// case-sensitive, so "Abc" against "abc" fails. A mismatch keeps the dialog open through
        /// failFlow. A match calls successFlow with true when the confirmation is in
        /// confirmPasswordBox, and false when it is in confirmPasswordTextBox.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the exact Visible and Hidden values are tested, so each branch covers one
            // combination of the two masks.
            if (passwordBox.Visibility == Visibility.Visible && confirmPasswordBox.Visibility == Visibility.Visible) // both are mask
            {
                if (false == (passwordBox.Password.Equals(confirmPasswordBox.Password)))
                {
                    failFlow();
                }
                else
                {
                    successFlow(true);
                }
            }
            else if (passwordBox.Visibility == Visibility.Hidden && confirmPasswordBox.Visibility == Visibility.Visible) // passwordTextbox, confirmPassword is mask
            {
                if (false == (passwordTextBox.Text.Equals(confirmPasswordBox.Password)))
                {
                    failFlow();
                }
                else
                {
                    successFlow(true);
                }
            }
            else if (passwordBox.Visibility == Visibility.Visible && confirmPasswordBox.Visibility == Visibility.Hidden) // passwordBox, confirmPasswordTextbox is mask
            {
                if (false == (passwordBox.Password.Equals(confirmPasswordTextBox.Text)))
                {
                    failFlow();
                }
                else
                {
                    // The argument follows where the confirmation value lives, not the first
                    // password, so both the masked and the plain first-password cases pass false
                    // here.
                    successFlow(false);
                }
            }
            else if (passwordBox.Visibility == Visibility.Hidden && confirmPasswordBox.Visibility == Visibility.Hidden) // all are textbox
            {
                if (false == (passwordTextBox.Text.Equals(confirmPasswordTextBox.Text)))
                {
                    failFlow();
                }
                else
                {
                    successFlow(false);
                }
            }
        }

        /// <summary>
        /// Gate for the OK button: the name must be 1 to 20 characters with none from the set, and
        /// both current password values must be 1 to 8 characters. The passwords are not compared
        /// here. For example, name "Cam1", password "abc" and confirmation "abd" enable OK, and the
        /// mismatch is caught only on click.
        /// </summary>
        private void checkOkButton()
        {
            string regexString = @"[ `~!@#$%^&*()+=|{}':;,\[\].<>/?！￥…（）—【】‘；：”“’。，、？""]";
            // The name test is repeated here so that a valid password change cannot enable OK
            // while the name is invalid.
            if (deviceNameTextBox.Text != "" && deviceNameTextBox.Text.Length <= 20 && !Regex.IsMatch(deviceNameTextBox.Text, regexString))
            {
                // Each branch reads the same two limits from whichever pair of controls is
                // visible.
                if (passwordBox.Visibility == Visibility.Visible && confirmPasswordBox.Visibility == Visibility.Visible) // both are mask
                {
                    if (passwordBox.Password != "" && confirmPasswordBox.Password != "" && passwordBox.Password.Length <= 8 && confirmPasswordBox.Password.Length <= 8)
                    {
                        okButton.IsEnabled = true;
                    }
                    else
                    {
                        okButton.IsEnabled = false;
                    }
                }
                else if (passwordBox.Visibility == Visibility.Hidden && confirmPasswordBox.Visibility == Visibility.Visible) // passwordTextbox, confirmPassword is mask
                {
                    if (passwordTextBox.Text != "" && confirmPasswordBox.Password != "" && passwordTextBox.Text.Length <= 8 && confirmPasswordBox.Password.Length <= 8)
                    {
                        okButton.IsEnabled = true;
                    }
                    else
                    {
                        okButton.IsEnabled = false;
                    }
                }
                else if (passwordBox.Visibility == Visibility.Visible && confirmPasswordBox.Visibility == Visibility.Hidden) // passwordBox, confirmPasswordTextbox is mask
                {
                    if (passwordBox.Password != "" && confirmPasswordTextBox.Text != "" && passwordBox.Password.Length <= 8 && confirmPasswordTextBox.Text.Length <= 8)
                    {
                        okButton.IsEnabled = true;
                    }
                    else
                    {
                        okButton.IsEnabled = false;
                    }
                }
                else if (passwordBox.Visibility == Visibility.Hidden && confirmPasswordBox.Visibility == Visibility.Hidden) // all are textbox
                {
                    if (passwordTextBox.Text != "" && confirmPasswordTextBox.Text != "" && passwordTextBox.Text.Length <= 8 && confirmPasswordTextBox.Text.Length <= 8)
                    {
                        okButton.IsEnabled = true;
                    }
                    else
                    {
                        okButton.IsEnabled = false;
                    }
                }
            }
            else
            {
                okButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Marks a password mismatch. It colours the confirmation title, shows its error border and
        /// replaces the dialog title with the localized text. buttonClick stays false, so the
        /// dialog stays open for another try.
        /// </summary>
        private void failFlow()
        {
            confirmPasswordTitleLabel.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF6666"));
            confirmPasswordErrorBorder.Visibility = Visibility.Visible;
            // This key must exist in the dictionary merged by SetLanguage. FindResource throws
            // when a key cannot be found.
            dialogTitle.Content = FindResource("PasswordIncorrect") as String;
        }

        /// <summary>
        /// Applies the change. It starts the rename request and then the password request to
        /// deviceIp, records the device UUID, sends the per-mode success notifications and closes
        /// the window. The name request is sent even when the name is unchanged.
        /// </summary>
        private void successFlow(bool confirmPasswordBoxVisible)
        {
            // Set first, so the Close at the end does not also send the cancel notifications from
            // Window_Closed.
            buttonClick = true;
            TCPChangeDeviceName tcpChangeDeviceName = new TCPChangeDeviceName();
            // The name passed here is the box's current text, which checkOkButton has already
            // required to be 1 to 20 characters with none from the set.
            tcpChangeDeviceName.StartTCPChangeDeviceName(deviceIp, deviceNameTextBox.Text);

            TCPChangePassword tcpChangePassword = new TCPChangePassword();
            // By this point the two passwords are equal, so the confirmation control alone
            // supplies the value. The flag says whether that is the PasswordBox or the plain
            // TextBox.
            if (confirmPasswordBoxVisible)
            {
                tcpChangePassword.StartTCPChangePassword(deviceIp, confirmPasswordBox.Password);
            }
            else
            {
                tcpChangePassword.StartTCPChangePassword(deviceIp, confirmPasswordTextBox.Text);
            }

            // Stores the UUID through the static database instance held by MainWindow, after both
            // TCP requests have been started.
            MainWindow.mSQLiteDataBase.InsertUUID(deviceUUID);

            // Mode 0 reports success only through UploadingDialog's static flag. Mode 1 reports
            // the old name, new name, IP and encrypted password. Mode 2 raises a no-argument
            // event.
            if (type == 0)
            {
                dialogMaskDismissDelegate_Upload();
                // false marks the password step as completed, the opposite of the true set by
                // Cancel and by Window_Closed.
                UploadingDialog.settingPasswordCancel = false;
            }
            else if (type == 1)
            {
                dialogMaskDismissDelegate_SelectDevice();
                // The old name from the constructor is passed with the new one, so the owner can
                // find the entry to rename, and the password as the device now holds it.
                tellSelectDeviceOkDelegate(deviceName, deviceNameTextBox.Text, deviceIp, SecurityManager.aesEncryptBase64(SecurityManager.AES_Key, SecurityManager.AES_IV,
                    confirmPasswordBoxVisible ? confirmPasswordBox.Password : confirmPasswordTextBox.Text));
            }
            else if (type == 2)
            {
                dialogMaskDismissDelegate_MainWindow();
                tellConfigSettingOkDelegate();
            }
            // Closing raises Window_Closed, which does nothing here because buttonClick is already
            // true.
            this.Close();
        }
    }
}
