/*
 * Lets the user find devices on the local network, tick some of them and pass them with the
 * project name to UploadingDialog. On load and on each refresh it sets
 * MainWindow.UploadDevice_TAG, calls UDPSearchDevice.StartUDPBroadcast and starts the one-second
 * GetUDP timer. When that timer fires, the tag is cleared and ShowDevice turns the JSON strings
 * waiting in MainWindow.receiveDeviceList into rows of devicesItem, then empties that shared list.
 * Check boxes keep selectDevicesItem and tempDeviceCount in step, and these drive the upload
 * button and the Select all box. The edit button opens the password and rename dialogs, whose
 * static events update rows, the mask and setPasswordIsCancel; these handlers are attached in the
 * constructor and detached in Window_Closed.
 */
using DSCreatorDuo.EntityItem;
using DSCreatorDuo.UDPAndTCP;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace DSCreatorDuo.Dialog
{
	/// <summary>
	/// SelectDeviceDialog.xaml 的互動邏輯
	/// </summary>
	public partial class SelectDeviceDialog : Window
	{
		/// <summary>
		/// Loaded and Window_Closed call Invoke on these static events directly, so each needs a
		/// subscriber before the window loads or closes.
		/// </summary>
		public delegate void DialogDismiss();
		public static event SelectDeviceDialog.DialogDismiss DialogDismiss_delegate;
		public delegate void DialogShow();
		public static event SelectDeviceDialog.DialogShow DialogShow_delegate;

		/// <summary>
		/// devicesItem is the very list bound as deviceListview.ItemsSource, so a row's
		/// SelectedIndex is also its index here.
		/// </summary>
		public List<DeviceModel> devicesItem = new List<DeviceModel>();
		/// <summary>
		/// Ticked rows waiting for upload; Select all can add a row already present, and
		/// uploadButton_Click removes such repeats.
		/// </summary>
		public List<DeviceModel> selectDevicesItem = new List<DeviceModel>();

		System.Windows.Threading.DispatcherTimer refreshTimer = new System.Windows.Threading.DispatcherTimer
		{ Interval = TimeSpan.FromSeconds(10) };    //計時器 ：每10s執行一次timer event

		/// <summary>
		/// One-shot delay: started after each broadcast and stopped by its own first tick, so
		/// replies get about one second to arrive before ShowDevice reads them.
		/// </summary>
		System.Windows.Threading.DispatcherTimer GetUDP = new System.Windows.Threading.DispatcherTimer
		{ Interval = TimeSpan.FromMilliseconds(1000) };

		string projectName = null;
		/// <summary>
		/// Number of ticked rows, compared with devicesItem.Count to set the Select all box.
		/// </summary>
		int tempDeviceCount = 0;

		/// <summary>
		/// Set by the Cancel and OK events of the password dialogs; editButton_Click reads it after
		/// the modal EnterPasswordDialog returns to decide whether to offer a rename.
		/// </summary>
		bool setPasswordIsCancel = false;

		public SelectDeviceDialog(string ProjectName)
		{
			InitializeComponent();

			this.projectName = ProjectName;

			GetUDP.Tick += new EventHandler(GetUDP_Tick);

			// These events are static, so the handlers receive calls raised by any instance of
			// those dialogs until Window_Closed detaches them.
			SettingPasswordDialog.dialogMaskShowDelegate_SelectDevice += new SettingPasswordDialog.SelectDeviceDialogMaskShow(ShowDialogMaskDelegate);
			SettingPasswordDialog.dialogMaskDismissDelegate_SelectDevice += new SettingPasswordDialog.SelectDeviceDialogMaskDismiss(DismissDialogMaskDelegate);
			SettingPasswordDialog.tellSelectDeviceCancelDelegate += new SettingPasswordDialog.TellSelectDeviceCancel(SettingPasswordCancelBtnDelegate);
			SettingPasswordDialog.tellSelectDeviceOkDelegate += new SettingPasswordDialog.TellSelectDeviceOk(SettingPasswordOkBtnDelegate);

			EnterPasswordDialog.dialogMaskShowDelegate_SelectDeive += new EnterPasswordDialog.SelectDeviceDialogMaskShow(ShowDialogMaskDelegate);
			EnterPasswordDialog.dialogMaskDismissDelegate_SelectDeive += new EnterPasswordDialog.SelectDeviceMaskDismiss(DismissDialogMaskDelegate);
			EnterPasswordDialog.tellSelectDeviceCancelDelegate += new EnterPasswordDialog.TellSelectDeviceCancel(EnterPasswordCancelBtnDelegate);
			EnterPasswordDialog.tellSelectDeviceOkDelegate += new EnterPasswordDialog.TellSelectDeviceOk(EnterPasswordOkBtnDelegate);

			RenameDeviceDialog.dialogMaskShowDelegate += new RenameDeviceDialog.SelectDeviceDialogMaskShow(ShowDialogMaskDelegate);
			RenameDeviceDialog.dialogMaskDismissDelegate += new RenameDeviceDialog.SelectDeviceMaskDismiss(DismissDialogMaskDelegate);
			RenameDeviceDialog.tellSelectDeviceOkDelegate += new RenameDeviceDialog.TellSelectDeviceOk(RenameDeviceOkBtnDelegate);
		}

		/// <summary>
		/// Stopping first makes the timer act once per start; within this window the tag is true
		/// only from a broadcast until this tick.
		/// </summary>
		private void GetUDP_Tick(object sender, EventArgs e)
		{
			GetUDP.Stop();
			MainWindow.UploadDevice_TAG = false;
			ShowDevice();
		}

		/// <summary>
		/// Repeats the search with null event arguments and spins refreshButton from 0 to 360
		/// degrees over one second.
		/// </summary>
		void refreshTimer_Tick(object sender, EventArgs e)
		{
			Console.WriteLine("refreshTimer_Tick");
			refreshButton_Click(sender, null);

			DoubleAnimation doubleanimation = new DoubleAnimation();
			doubleanimation.From = 0.0;
			doubleanimation.To = 360;
			doubleanimation.Duration = new Duration(TimeSpan.FromSeconds(1));

			Storyboard story = new Storyboard();

			// The Angle property path needs a RotateTransform as RenderTransform; a fresh one each
			// tick restarts the spin at 0.
			this.refreshButton.RenderTransform = new RotateTransform();

			story.Children.Add(doubleanimation);

			Storyboard.SetTarget(doubleanimation, this.refreshButton);

			Storyboard.SetTargetProperty(doubleanimation, new System.Windows.PropertyPath("RenderTransform.Angle"));

			story.Begin();
		}

		private void SelectDeviceDialog_Loaded(object sender, RoutedEventArgs e)
		{
			Console.WriteLine("SelectDeviceDialog_Loaded");
			SetLanguage(MainWindow.languageCode);

			SelectDeviceDialog.DialogShow_delegate.Invoke();

			MainWindow.UploadDevice_TAG = true;
			UDPSearchDevice udpSearch = new UDPSearchDevice();
			udpSearch.StartUDPBroadcast();
			udpSearch.StartUDPBroadcast();

			GetUDP.Start();

			refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
			// The first automatic refresh comes ten seconds after loading; the broadcasts above
			// cover the start.
			refreshTimer.Start();
		}

		private void refreshButton_Click(object sender, RoutedEventArgs e)
		{
			Console.WriteLine("refreshButton_Click");

			MainWindow.UploadDevice_TAG = true;
			UDPSearchDevice udpSearch = new UDPSearchDevice();

			udpSearch.StartUDPBroadcast();
			GetUDP.Start();
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Removes later entries that compare == to an earlier one, walking back so RemoveAt does
		/// not shift unvisited indices. Example: [A, B, A, A] with i=0 removes j=3 then j=2,
		/// leaving [A, B].
		/// </summary>
		private void uploadButton_Click(object sender, RoutedEventArgs e)
		{
			for (int i = 0; i < selectDevicesItem.Count; ++i)
			{
				for (int j = selectDevicesItem.Count - 1; j > i; --j)
				{
					if (selectDevicesItem[i] == selectDevicesItem[j])
					{
						selectDevicesItem.RemoveAt(j);
					}
				}
			}

			UploadingDialog uploadingDialog = new UploadingDialog(this.projectName);
			uploadingDialog.mDevicesItem = this.selectDevicesItem;
			// UploadingDialog gets this same list instance; ShowDialog is modal, so this window
			// closes only after the upload dialog closes.
			uploadingDialog.ShowDialog();

			// Resets the checked-row count tracked for the upload and Select all states.
			this.tempDeviceCount = 0;
			this.Close();

		}

		/// <summary>
		/// Checking marks every row and adds each one, and enables upload only when rows exist;
		/// unchecking unmarks all rows and clears the selection.
		/// </summary>
		private void selectAllCheckBox_Click(object sender, RoutedEventArgs e)
		{
			Console.WriteLine("selectAllCheckBox_Click");
			if (((CheckBox)sender).IsChecked == true)
			{
				uploadButton.IsEnabled = devicesItem.Count > 0;
				tempDeviceCount = devicesItem.Count;
				if (devicesItem.Count > 0)
				{
					
					foreach (DeviceModel d in deviceListview.ItemsSource)
					{
						d.IsChecked = true;
						selectDevicesItem.Add(d);
					}
				}
			}
			else
			{
				uploadButton.IsEnabled = false;
				tempDeviceCount = 0;
				if (devicesItem.Count > 0)
				{
					foreach (DeviceModel d in deviceListview.ItemsSource)
					{
						d.IsChecked = false;
					}
					selectDevicesItem.Clear();
				}
			}
		}

		/// <summary>
		/// Selects the row holding the clicked check box first, so SelectedIndex names that row in
		/// devicesItem.
		/// </summary>
		private void listviewCheckbox_Click(object sender, RoutedEventArgs e)
		{
			CheckBox checkbox = sender as CheckBox;
			Console.WriteLine("listviewCheckbox_Click = {0}", (string)checkbox.Content);

			// GetVisualAncestor finds the row container and ItemFromContainer maps it back to its
			// DeviceModel.
			var data = GetVisualAncestor<ListViewItem>(sender as DependencyObject);
			deviceListview.SelectedValue = deviceListview.ItemContainerGenerator.ItemFromContainer(data);


			if (checkbox.IsChecked == true)
			{
				tempDeviceCount++;
				int checkedIndex = deviceListview.SelectedIndex;
				Console.WriteLine("Checked index = {0}", checkedIndex);

				selectDevicesItem.Add(devicesItem[checkedIndex]);

			}
			else
			{
				tempDeviceCount--;
				int unCheckedIndex = deviceListview.SelectedIndex;
				Console.WriteLine("Unchecked index = {0}", unCheckedIndex);
				// Removal matches on the displayed name and the row's IP address, so every selected
				// entry of that device is dropped. The walk goes from the end, so a RemoveAt skips no
				// entry.
				for (int i = selectDevicesItem.Count - 1; i >= 0; --i)
				{
					if (selectDevicesItem[i].DeviceName == (string)checkbox.Content
						&& selectDevicesItem[i].DeviceIpAddress == devicesItem[unCheckedIndex].DeviceIpAddress)
					{
						selectDevicesItem.RemoveAt(i);
					}
				}
			}

			//Control the button enable
			if (tempDeviceCount != 0)
			{
				uploadButton.IsEnabled = true;
			}
			else
			{
				uploadButton.IsEnabled = false;
			}

			//Control the selectAll checkbox
			if (tempDeviceCount == devicesItem.Count())
			{
				// Example: with 3 rows, ticking the third raises tempDeviceCount from 2 to 3,
				// equal to the row count, so Select all turns on; unticking any row drops it to 2
				// and turns it off.
				selectAllCheckBox.IsChecked = true;
			}
			else
			{
				selectAllCheckBox.IsChecked = false;
			}
		}

		/// <summary>
		/// The search starts at the parent, so element itself is never returned. If no ancestor of type T
		/// exists, the loop ends with element null and null is returned.
		/// </summary>
		private static T GetVisualAncestor<T>(DependencyObject element) where T : DependencyObject
		{
			while (element != null)
			{
				element = VisualTreeHelper.GetParent(element);
				if (element != null && typeof(T).IsAssignableFrom(element.GetType())) { return (T)(element); }
			}

			return (T)element;
		}


		/// <summary>
		/// Picks the row like listviewCheckbox_Click, then takes one of three paths: no password
		/// opens SettingPasswordDialog; a password whose UUID SearchUUID does not find asks for the
		/// password before a rename; a UUID already stored goes straight to RenameDeviceDialog.
		/// </summary>
		private void editButton_Click(object sender, RoutedEventArgs e)
		{
			var data = GetVisualAncestor<ListViewItem>(sender as DependencyObject);
			deviceListview.SelectedValue = deviceListview.ItemContainerGenerator.ItemFromContainer(data);

			int index = deviceListview.SelectedIndex;
			Console.WriteLine("index = {0}", index);

			//判斷該裝置是否已經有設置過密碼
			if (devicesItem[index].DevicePassword == "")
			{
				//無使用者密碼
				//開啟 SettingPasswordDialog
				SettingPasswordDialog settingPasswordDialog = new SettingPasswordDialog(1, index, devicesItem[index].DeviceName, devicesItem[index].DeviceUUID, devicesItem[index].DeviceIpAddress);
				// Its OK event updates this row through SettingPasswordOkBtnDelegate; its Cancel
				// event only sets setPasswordIsCancel.
				settingPasswordDialog.ShowDialog();
			}
			else
			{
				//該裝置已經有輸入使用者密碼
				if (MainWindow.mSQLiteDataBase.SearchUUID(devicesItem[index].DeviceUUID) == "")
				{
					//該設備未被紀錄在SQLite
					//開啟 EnterPasswordDialog
					EnterPasswordDialog enterPasswordDialog = new EnterPasswordDialog(
						-2, devicesItem[index].DeviceName, devicesItem[index].DeviceUUID, devicesItem[index].DevicePassword);
					enterPasswordDialog.ShowDialog();
					// The flag holds whatever the last OK or Cancel event set, from this dialog or
					// an earlier one.
					if (!setPasswordIsCancel)
					{
						RenameDeviceDialog renameDeviceDialog = new RenameDeviceDialog(
							devicesItem[index].DeviceName, devicesItem[index].DeviceIpAddress, devicesItem[index].DevicePassword);
						renameDeviceDialog.ShowDialog();
					}
					
				}
				else
				{
					//該設備被紀錄在SQLite
					//開啟重建立設備名稱的dialog
					RenameDeviceDialog renameDeviceDialog = new RenameDeviceDialog(
						devicesItem[index].DeviceName, devicesItem[index].DeviceIpAddress, devicesItem[index].DevicePassword);

					renameDeviceDialog.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Both "en" and any unknown code load Strings.xaml. Each call adds one more merged
		/// dictionary, and WPF looks keys up from the last one added first.
		/// </summary>
		public void SetLanguage(string language)
		{
			ResourceDictionary languageDictionary = new ResourceDictionary();
			switch (language)
			{
				case "en":
					languageDictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
					break;
				case "zh-tw":
					languageDictionary.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
					break;
				case "zh-cn":
					languageDictionary.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
					break;
				case "ja":
					languageDictionary.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
					break;
				case "de":
					languageDictionary.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
					break;
				case "es":
					languageDictionary.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
					break;
				case "fr":
					languageDictionary.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
					break;
				case "ru":
					languageDictionary.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
					break;
				default:
					languageDictionary.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
					break;
			}
			this.Resources.MergedDictionaries.Add(languageDictionary);
		}

		/// <summary>
		/// Each reply becomes a new DeviceModel whose edit icon depends on whether its password is
		/// empty; repeats are then dropped and the list view is refreshed.
		/// </summary>
		private void ShowDevice()
		{
			Console.WriteLine("ShowDevice : receiveDeviceList.Count = {0}", MainWindow.receiveDeviceList.Count);
			for (int i = 0; i < MainWindow.receiveDeviceList.Count; ++i)
			{
				// Each received string must be a JSON object with device_ip_address, device_name,
				// device_uuid and device_password; a reply that is not JSON is skipped.
				JObject jsonDevice;
				try { jsonDevice = JObject.Parse(MainWindow.receiveDeviceList[i]); } catch (Newtonsoft.Json.JsonReaderException) { continue; }

				var deviceIpAddress = jsonDevice["device_ip_address"].Value<string>();
				var deviceName = jsonDevice["device_name"].Value<string>();
				var device_uuid = jsonDevice["device_uuid"].Value<string>();
				var device_password = jsonDevice["device_password"].Value<string>();

				if (device_password == "")
				{
					devicesItem.Add(new DeviceModel(deviceIpAddress, deviceName, device_uuid, device_password, LoadImage("pack://application:,,,/Image/ic_new-edit_bl_24@2x.png")));
				}
				else
				{
					devicesItem.Add(new DeviceModel(deviceIpAddress, deviceName, device_uuid, device_password, LoadImage("pack://application:,,,/Image/ic_edit_bk_24@2x.png")));
				}


				//Search the deplicated items
				for (int j = 0; j < devicesItem.Count; ++j)
				{
					// Keeps the earliest row for each name and IP pair, so a device already listed
					// keeps its row object and check state. Example: [A@1, B@2, A@1] with j=0
					// removes index 2 and keeps index 1.
					for (int i2 = devicesItem.Count - 1; i2 > j; --i2)
					{
						if (devicesItem[j].DeviceName == devicesItem[i2].DeviceName
							&& devicesItem[j].DeviceIpAddress == devicesItem[i2].DeviceIpAddress)
						{
							devicesItem.RemoveAt(i2);
						}
					}
				}
				// List<T> raises no change notices and setting ItemsSource to the same list
				// changes nothing, so Refresh on its default view is what shows new rows and
				// edits.
				this.Dispatcher.BeginInvoke(new Action(delegate
				{

					deviceListview.ItemsSource = devicesItem;
					System.Windows.Data.CollectionViewSource.GetDefaultView(devicesItem).Refresh();

				}), null);

				


			}
			
			// Emptying the shared list means the next tick sees only replies to the next
			// broadcast.
			MainWindow.receiveDeviceList.Clear();
		}

		public static BitmapImage LoadImage(string filepath)
		{
			// Pack URIs of this form load images built into the application.
			return new BitmapImage(new Uri(filepath));
		}

		/// <summary>
		/// Stops the refresh timer and detaches every handler this window attached; removing new
		/// EventHandler(GetUDP_Tick) works because delegates with the same target and method are
		/// equal.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			refreshTimer.Stop();

			GetUDP.Tick -= new EventHandler(GetUDP_Tick);
			SettingPasswordDialog.dialogMaskShowDelegate_SelectDevice -= ShowDialogMaskDelegate;
			SettingPasswordDialog.dialogMaskDismissDelegate_SelectDevice -= DismissDialogMaskDelegate;
			SettingPasswordDialog.tellSelectDeviceCancelDelegate -= SettingPasswordCancelBtnDelegate;
			SettingPasswordDialog.tellSelectDeviceOkDelegate -= SettingPasswordOkBtnDelegate;
			EnterPasswordDialog.dialogMaskShowDelegate_SelectDeive -= ShowDialogMaskDelegate;
			EnterPasswordDialog.dialogMaskDismissDelegate_SelectDeive -= DismissDialogMaskDelegate;
			EnterPasswordDialog.tellSelectDeviceCancelDelegate -= EnterPasswordCancelBtnDelegate;
			EnterPasswordDialog.tellSelectDeviceOkDelegate -= EnterPasswordOkBtnDelegate;
			RenameDeviceDialog.dialogMaskShowDelegate -= ShowDialogMaskDelegate;
			RenameDeviceDialog.dialogMaskDismissDelegate -= DismissDialogMaskDelegate;
			RenameDeviceDialog.tellSelectDeviceOkDelegate -= RenameDeviceOkBtnDelegate;
			

			SelectDeviceDialog.DialogDismiss_delegate.Invoke();

		}

		/// <summary>
		/// Called through the child dialogs' static events to cover this window while one of them
		/// is open.
		/// </summary>
		private void ShowDialogMaskDelegate()
		{
			this.mask.Visibility = Visibility.Visible;
		}

		private void DismissDialogMaskDelegate()
		{
			this.mask.Visibility = Visibility.Hidden;
		}

		private void SettingPasswordCancelBtnDelegate()
		{
			setPasswordIsCancel = true;
		}

		/// <summary>
		/// Only the first row matching the old name and IP gets the new password, the edit icon and
		/// the new name.
		/// </summary>
		private void SettingPasswordOkBtnDelegate(string oldName, string newName, string deviceIp, string devicePassword)
		{
			setPasswordIsCancel = false;
			//更新device list的設備名稱
			for (int i = 0; i < devicesItem.Count; ++i)
			{
				if (devicesItem[i].DeviceName == oldName
					&& devicesItem[i].DeviceIpAddress == deviceIp)
				{
					// The Base64 AES text the device now holds: the next edit click skips
					// SettingPasswordDialog and RenameDeviceDialog checks against it.
					devicesItem[i].DevicePassword = devicePassword;
					devicesItem[i].EditImageSource = LoadImage("pack://application:,,,/Image/ic_edit_bk_24@2x.png");
					devicesItem[i].DeviceName = newName;
					break;
				}
			}
			this.Dispatcher.BeginInvoke(new Action(delegate
			{
				deviceListview.ItemsSource = devicesItem;
				System.Windows.Data.CollectionViewSource.GetDefaultView(devicesItem).Refresh();
			}), null);
		}

		private void EnterPasswordCancelBtnDelegate()
		{
			setPasswordIsCancel = true;
		}

		/// <summary>
		/// Clearing the flag lets editButton_Click go on to RenameDeviceDialog.
		/// </summary>
		private void EnterPasswordOkBtnDelegate()
		{
			setPasswordIsCancel = false;
		}

		/// <summary>
		/// Matches the first row by old name and IP, like SettingPasswordOkBtnDelegate, but changes
		/// only the name.
		/// </summary>
		private void RenameDeviceOkBtnDelegate(string oldName, string newName, string deviceIp)
		{
			//更新device list的設備名稱
			for (int i = 0; i < devicesItem.Count; ++i)
			{
				if (devicesItem[i].DeviceName == oldName
					&& devicesItem[i].DeviceIpAddress == deviceIp)
				{
					devicesItem[i].DeviceName = newName;
					break;
				}
			}
			this.Dispatcher.BeginInvoke(new Action(delegate
			{
				deviceListview.ItemsSource = devicesItem;
				System.Windows.Data.CollectionViewSource.GetDefaultView(devicesItem).Refresh();
			}), null);
		}
	}
}
