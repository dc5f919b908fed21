/*
 * Uploads one saved project, kept as JSON text under the local app data folder, to a list of
 * devices one after another, showing a status row per device and then a pass/fail summary.
 * UploadingDialog_Loaded builds the rows, reads the project and its total size, then calls
 * UploadToDevice, which advances Deviceindex, asks for a password when needed, sends the project
 * over TCP and inspects the device's JSON reply. When the project has media, a send queue is built
 * and each file goes out on its own thread, and UploadFinished is called back per file to start
 * the next one or send the finish notice. Every path that ends a device calls UploadToDevice
 * again, and the run ends in ShowUploadResult once the index reaches the device count or
 * cancelupload is set.
 */
using DSCreatorDuo.EntityItem;
using DSCreatorDuo.UDPAndTCP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DSCreatorDuo.Dialog
{
	/// <summary>
	/// UploadingDialog.xaml 的互動邏輯
	/// </summary>
	public partial class UploadingDialog : Window
	{
		/// <summary>
		/// Static events raised with Invoke when the window loads and when it closes; Invoke is
		/// called without a null check, so each needs at least one subscriber by then.
		/// </summary>
		public delegate void DialogShow();
		public static event DialogShow DialogShow_delegate;
		public delegate void DialogDismiss();
		public static event DialogDismiss DialogDismiss_delegate;
		/// <summary>
		/// Signature of the per-file completion callback: index is the position in mediaFileItem of
		/// the file just handled, Deviceindec the device position, and result whether that file's
		/// transfer succeeded.
		/// </summary>
		public delegate void UploadFileCallback(string ip, string project, int index, int Deviceindec, bool result);

		/// <summary>
		/// Devices to upload to, filled by the caller before the window loads; the status rows are
		/// built from it once in Loaded, and all three lists share positions, so row i always
		/// describes mDevicesItem[i].
		/// </summary>
		public List<DeviceModel> mDevicesItem = new List<DeviceModel>();
		/// <summary>
		/// Rows of the live status list, one per device, changed in place by
		/// ShowListviewIconChange.
		/// </summary>
		private List<UploadDeviceItem> mUploadDeviceItems = new List<UploadDeviceItem>();
		/// <summary>
		/// Rows of the summary list; each starts as failed in Loaded and only the "success" status
		/// flips it, so a device never reached still counts as a failure.
		/// </summary>
		private List<UploadDeviceItem> mUploadResultItems = new List<UploadDeviceItem>();

		/// <summary>
		/// Folder holding the saved projects; the environment variable is expanded at read time and
		/// the project file is the folder plus "\" plus the project name plus ".txt".
		/// </summary>
		private readonly string projectFilePath = "%LOCALAPPDATA%\\Northwind Displays";

		/// <summary>
		/// Position of the device in progress; it starts at -1 so the first increment in
		/// UploadToDevice selects device 0.
		/// </summary>
		int Deviceindex = -1;
		private string projectName;
		/// <summary>
		/// One media file queued for the current device, keyed by its MD5 name.
		/// PartialMediaFileSize is the size the device reports for a partly received file and is 0
		/// for files sent from the start; MediaFileSize and FilePath come from the project's zone
		/// entries.
		/// </summary>
		public class MediaFileItem
		{
			public string MediaFileMD5Name { get; set; }
			public long PartialMediaFileSize { get; set; }
			public long MediaFileSize { get; set; }
			public string FilePath { get; set; }
			public MediaFileItem(string mediaFileMD5Name, long partialMediaFileSize, long mediaFileSize, string filePath)
			{
				this.MediaFileMD5Name = mediaFileMD5Name;
				this.PartialMediaFileSize = partialMediaFileSize;
				this.MediaFileSize = mediaFileSize;
				this.FilePath = filePath;
			}
		}
		/// <summary>
		/// Send queue for the current device, replaced by ProcessSendMediaFile or
		/// ProcessResumePartialMediaFiles; UploadFinished reads it by index to pick the next file
		/// and to compute progress.
		/// </summary>
		private List<MediaFileItem> mediaFileItem = new List<MediaFileItem>();
		/// <summary>
		/// Set by calculateTotalSize: true when at least one zone has type "1". UploadToDevice
		/// reads it to choose the media path, so calculateTotalSize must run before the first
		/// device is processed.
		/// </summary>
		private bool haveAnyMedia = false;
		/// <summary>
		/// Written by the WarningScheDialog events while that dialog is modal; Check_conflicted
		/// reads each flag right after ShowDialog returns and clears it once it has acted on it.
		/// </summary>
		private bool stopCancel = false;
		private bool stopSkip = false;
		/// <summary>
		/// Parsed project, read once in Loaded and sent unchanged to every device; the media paths
		/// walk its zones again for each device.
		/// </summary>
		private JObject projectContent;
		/// <summary>
		/// Project file length plus the declared sizes of every media entry, as computed by
		/// calculateTotalSize, sent alongside the project to each device.
		/// </summary>
		private long totalSize;
		/// <summary>
		/// Set by the cancel button and by closing the window; UploadToDevice and UploadFinished
		/// check it only between steps, so a step already under way finishes first.
		/// </summary>
		private bool cancelupload = false;
		/// <summary>
		/// Read right after the matching password dialog returns; UploadToDevice clears each one
		/// after reading it so the next device starts with the flag cleared.
		/// </summary>
		public static bool settingPasswordCancel = false;
		public static bool enterPasswordCancel = false;

		/// <summary>
		/// Attaches this window's handlers to static events of the other dialogs so they can raise
		/// or drop the mask and report the user's choice in the schedule warning; Window_Closed
		/// detaches the same set. Because the events are static, every open UploadingDialog
		/// receives the same notifications.
		/// </summary>
		public UploadingDialog(string ProjectName)
		{
			InitializeComponent();
			this.projectName = ProjectName;

			SettingPasswordDialog.dialogMaskShowDelegate_Upload += ShowDialogMaskDelegate;
			SettingPasswordDialog.dialogMaskDismissDelegate_Upload += DismissDialogMaskDelegate;

			EnterPasswordDialog.dialogMaskShowDelegate += ShowDialogMaskDelegate;
			EnterPasswordDialog.dialogMaskDismissDelegate += DismissDialogMaskDelegate;

			WarningDiskDialog.dialogMaskShowDelegate += ShowDialogMaskDelegate;
			WarningDiskDialog.dialogMaskDismissDelegate += DismissDialogMaskDelegate;

			WarningScheDialog.stopCancelDelegate += StopCancelDelegate;
			WarningScheDialog.stopSkipDelegate += StopSkipDelegate;
			WarningScheDialog.continueUploadDelegate += ContinueUploadDelegate;
			WarningScheDialog.continueOverwriteDelegate += ContinueOverwriteDelegate;
			WarningScheDialog.dialogMaskShowDelegate += ShowDialogMaskDelegate;
			WarningScheDialog.dialogMaskDismissDelegate += DismissDialogMaskDelegate;
		}

		/// <summary>
		/// Completion callback handed to each TCPSendMediafile; Loaded points it at UploadFinished
		/// before any file is sent.
		/// </summary>
		public UploadFileCallback UploadFile_delegate;

		/// <summary>
		/// Advances to the next device and takes it as far as the synchronous steps go. It returns
		/// either after handing work to a media thread, whose callback resumes the chain, or after
		/// calling itself for the next device, so each device finished on that path adds one nested
		/// call. When the index equals the device count, or cancelupload is set, it shows the
		/// summary instead.
		/// </summary>
		private void UploadToDevice()
		{
			// Checked before the index moves, so after a cancel the remaining devices keep their
			// initial failed result.
			if (cancelupload)
			{
				ShowUploadResult(); // 超過時間自動取消上傳後，顯示上傳結果
				return;
			}

			// With three devices the index goes 0, 1, 2; the fourth call makes it 3, equal to the
			// count, and ends the run.
			Deviceindex += 1;
			if (Deviceindex == mDevicesItem.Count())//全部device傳送結束
			{
				ShowUploadResult(); // 上傳結束後，顯示上傳結果
				return;
			}

			//設定device密碼，需輸入密碼，才可以繼續傳送
			if (mDevicesItem[Deviceindex].DevicePassword == "")
			{
				// A device without a password goes through SettingPasswordDialog first; the dialog
				// is modal, so this method waits here until it closes.
				SettingPasswordDialog settingPasswordDialog = new SettingPasswordDialog(0, Deviceindex, mDevicesItem[Deviceindex].DeviceName, mDevicesItem[Deviceindex].DeviceUUID, mDevicesItem[Deviceindex].DeviceIpAddress);
				settingPasswordDialog.ShowDialog();
				// A cancelled password step fails only this device: the flag is cleared, the row
				// turns to failed and the chain moves on to the next device.
				if (settingPasswordCancel)
				{
					settingPasswordCancel = false;
					ShowListviewIconChange("fail", Deviceindex);
					this.Dispatcher.BeginInvoke(new Action(() =>
					{
						uploadingListview.ItemsSource = mUploadDeviceItems;
					}));
					UploadToDevice();
					return;
				}
			}
			else
			{
				// With a password set, the user is prompted when the local SQLite UUID table is
				// empty, or when looking up this device's UUID returns an empty string; a stored
				// entry skips the prompt.
				if (MainWindow.mSQLiteDataBase.SearchUUIDTable().Count == 0)
				{
					EnterPasswordDialog enterPasswordDialog = new EnterPasswordDialog(Deviceindex, mDevicesItem[Deviceindex].DeviceName, mDevicesItem[Deviceindex].DeviceUUID, mDevicesItem[Deviceindex].DevicePassword);
					enterPasswordDialog.ShowDialog();
					if (enterPasswordCancel)
					{
						enterPasswordCancel = false;
						ShowListviewIconChange("fail", Deviceindex);
						this.Dispatcher.BeginInvoke(new Action(() =>
						{
							uploadingListview.ItemsSource = mUploadDeviceItems;
						}));
						UploadToDevice();
						return;
					}
				}
				else if (MainWindow.mSQLiteDataBase.SearchUUID(mDevicesItem[Deviceindex].DeviceUUID) == "")
				{
					// Same prompt and same cancel handling as the branch above, reached when the
					// table has rows but none for this UUID.
					EnterPasswordDialog enterPasswordDialog = new EnterPasswordDialog(Deviceindex, mDevicesItem[Deviceindex].DeviceName, mDevicesItem[Deviceindex].DeviceUUID, mDevicesItem[Deviceindex].DevicePassword);
					enterPasswordDialog.ShowDialog();
					if (enterPasswordCancel)
					{
						enterPasswordCancel = false;
						ShowListviewIconChange("fail", Deviceindex);
						this.Dispatcher.BeginInvoke(new Action(() =>
						{
							uploadingListview.ItemsSource = mUploadDeviceItems;
						}));
						UploadToDevice();
						return;
					}
				}
			}

			//showing the upload dialog
			uploadProgressBar.Value = 0;
			// The counter shows 0 of 1 while only the project is being sent; the media paths later
			// replace the total with the number of queued files.
			nowUploadTextBlock.Text = "0"; totalTextBlock.Text = "1";

			string ip = mDevicesItem[Deviceindex].DeviceIpAddress;
			string deviceName = mDevicesItem[Deviceindex].DeviceName;
			TCPSendProject theTCPSendProject = new TCPSendProject();
			// The try covers the send, the reply checks and the start of the media path, so
			// exceptions thrown inside ProcessSendMediaFile or ProcessResumePartialMediaFiles also
			// land in the catch below.
			try
			{
				// This call runs on the UI thread and blocks it until the device replies. A
				// "connect fail", empty or whitespace reply fails only this device.
				string data = theTCPSendProject.StartTCPSendProject(ip, projectContent, totalSize);
				if (data == "connect fail" || string.IsNullOrWhiteSpace(data))
				{
					Console.WriteLine("**********data == connect fail");
					ShowListviewIconChange("fail", Deviceindex);
					this.Dispatcher.BeginInvoke(new Action(() =>
					{
						uploadingListview.ItemsSource = mUploadDeviceItems;
					}));
					UploadToDevice();
					return;
				}

				if (!string.IsNullOrWhiteSpace(data))
				{
					Console.WriteLine("**********has data ");
					// JObject.Parse throws on a reply that is not a JSON object, and the catch
					// below turns that into a failure for this device.
					JObject mJObject = JObject.Parse(data);

					Console.WriteLine("TCPSendProjectProcessReturnData mJObject.ToString() = {0}", mJObject.ToString());
					// A result of "0" means the device refused the project content; any other
					// value goes on to the space, name and schedule checks. A reply without a
					// result key throws and is also caught below.
					if (mJObject["result"].Value<String>() == "0")//content接收失敗
					{
						Console.WriteLine("**********has data, return mResult == 0");
						ShowListviewIconChange("fail", Deviceindex);

						UploadToDevice();
					}
					else //content接收成功(回0則代表傳送失敗)
					{
						//....確認排程是否衝突
						if (Check_conflicted(mJObject, Deviceindex, deviceName))
						{
							// The mask stays over the list until ShowUploadResult hides it at the
							// end of the run; the mask events from the other dialogs can also drop
							// it in between.
							mask.Visibility = Visibility.Visible;
							if (haveAnyMedia)
							{
								Console.WriteLine("haveAnyMedia = {0}", haveAnyMedia);
								// A non-empty partial_media_files array means the device already
								// holds some files in part, so only the missing and partial files
								// are queued; an empty array or empty text sends every media file
								// from the start.
								JArray partialMediaFile = mJObject.GetValue("partial_media_files") as JArray;
								if (partialMediaFile.ToString() != "" && partialMediaFile.ToString() != "[]")
								{
									Console.WriteLine("**********send again: Resume uploading media 1");
									JArray completeMediaFile = mJObject.GetValue("completed_media_files") as JArray;
									// "transfer" shows the orange icon for a resumed send and
									// "general" the blue one for a fresh send; both leave the
									// summary row failed until a later "success".
									ShowListviewIconChange("transfer", Deviceindex);
									ProcessResumePartialMediaFiles(ip, projectName, completeMediaFile, partialMediaFile, projectContent, Deviceindex);
								}
								else
								{
									Console.WriteLine("**********Uploading media All");
									ShowListviewIconChange("general", Deviceindex);
									ProcessSendMediaFile(ip, projectName, projectContent, Deviceindex);
								}
							}
							else
							{
								Console.WriteLine("**********has data, ..., scheduling conflict, no media");
								Console.WriteLine("success success success");
								// SendFinish tells the device the project is complete; a reply
								// containing the character 0 anywhere is treated as a device
								// failure.
								if ((SendFinish(ip, projectName)).Contains("0") == true) //設備異常:傳送失敗
								{
									ShowListviewIconChange("fail", Deviceindex);
									this.Dispatcher.BeginInvoke(new Action(() =>
									{
									}));
								}
								else //傳送結束
								{
									ShowListviewIconChange("success", Deviceindex);
									this.Dispatcher.BeginInvoke(new Action(() =>
									{
									}));
								}
								// No media thread was started on this path, so the chain continues
								// synchronously with the next device.
								UploadToDevice();
							}
						}
						else
						{
							UploadToDevice();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from the send, the reply reads or the media setup fails this
				// device only, and the loop continues with the next.
				Console.WriteLine("TCPSendProject exception = {0}", ex);
				ShowListviewIconChange("fail", Deviceindex);
				UploadToDevice();
			}

		}

		/// <summary>
		/// Runs once the window has loaded and starts the whole upload; mDevicesItem must already
		/// be filled, since the status and summary rows are built from it here and never rebuilt.
		/// </summary>
		private void UploadingDialog_Loaded(object sender, RoutedEventArgs e)
		{
			Console.WriteLine("UploadingDialog_Loaded");

			// The string resources used later by ShowUploadResult come from the dictionary merged
			// here.
			SetLanguage(MainWindow.languageCode);

			DialogShow_delegate.Invoke();

			// Must be assigned before UploadToDevice runs, since each media thread receives this
			// delegate as its completion callback.
			UploadFile_delegate = UploadFinished;

			//device內容設定
			for (int i = 0; i < mDevicesItem.Count(); i++)
			{
				// The first device starts with the blue in-progress icon and the rest with a grey
				// waiting icon; every summary row starts as failed.
				if (i == 0)
					mUploadDeviceItems.Add(new UploadDeviceItem(mDevicesItem[i].DeviceName, new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_ani_01@2x.png", UriKind.Absolute)), new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#1967FF"))));
				else
					mUploadDeviceItems.Add(new UploadDeviceItem(mDevicesItem[i].DeviceName, new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_d@2x.png", UriKind.Absolute)), new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#B2B2B2"))));

				mUploadResultItems.Add(new UploadDeviceItem(mDevicesItem[i].DeviceName, new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_fail@2x.png", UriKind.Absolute)), false));
			}
			// Queued on the dispatcher, so both lists are bound when the dispatcher next processes
			// its queue rather than at this point.
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				uploadingListview.ItemsSource = mUploadDeviceItems;
				uploadResultListview.ItemsSource = mUploadResultItems;
			}));

			//get the project file
			projectContent = getProjectContent(projectName);
			//get size
			totalSize = calculateTotalSize(projectName);

			// Starts with device 0; by now calculateTotalSize has set haveAnyMedia, which
			// UploadToDevice reads to choose the media path.
			UploadToDevice();
		}

		/// <summary>
		/// Setting cancelupload first makes any media callback still pending end the chain instead
		/// of starting another file. The handlers are detached because the events are static and
		/// would otherwise keep this closed window reachable and keep calling into it.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			cancelupload = true;
			SettingPasswordDialog.dialogMaskShowDelegate_Upload -= ShowDialogMaskDelegate;
			SettingPasswordDialog.dialogMaskDismissDelegate_Upload -= DismissDialogMaskDelegate;
			EnterPasswordDialog.dialogMaskShowDelegate -= ShowDialogMaskDelegate;
			EnterPasswordDialog.dialogMaskDismissDelegate -= DismissDialogMaskDelegate;
			WarningDiskDialog.dialogMaskShowDelegate -= ShowDialogMaskDelegate;
			WarningDiskDialog.dialogMaskDismissDelegate -= DismissDialogMaskDelegate;
			WarningScheDialog.stopCancelDelegate -= StopCancelDelegate;
			WarningScheDialog.stopSkipDelegate -= StopSkipDelegate;
			WarningScheDialog.continueUploadDelegate -= ContinueUploadDelegate;
			WarningScheDialog.continueOverwriteDelegate -= ContinueOverwriteDelegate;
			WarningScheDialog.dialogMaskShowDelegate -= ShowDialogMaskDelegate;
			WarningScheDialog.dialogMaskDismissDelegate -= DismissDialogMaskDelegate;
			DialogDismiss_delegate.Invoke();
		}

		/// <summary>
		/// Completion callback for one media file. It touches the UI only through
		/// Dispatcher.BeginInvoke, then either starts a new thread for the next file in
		/// mediaFileItem or, after the last file, sends the finish notice and hands control back to
		/// UploadToDevice on the dispatcher.
		/// </summary>
		private void UploadFinished(string ip, string project, int index, int Deviceindec, bool result)
		{

			Console.WriteLine(index + " UploadFinished");
			// On cancel, the queued UploadToDevice sees the flag and shows the summary; the
			// current device keeps whatever summary state it already had.
			if (cancelupload)//上傳過久，取消傳送下一個檔案
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					UploadToDevice();
				}));
				return;
			}

			// A failed file ends this device at once, and the files after it in the queue are not
			// sent.
			if (!result)
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					ShowListviewIconChange("fail", Deviceindec);
					UploadToDevice();
				}));
				return;
			}

			// Progress is 100 divided by the file count times the files done: with 4 files, index
			// 1 gives doneCount 2 and a bar at 50.
			int doneCount = index + 1;
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				uploadProgressBar.Value = 100.0f / mediaFileItem.Count * doneCount;
				nowUploadTextBlock.Text = doneCount.ToString();
			}));

			// Blocks the calling thread for one second after each file, before the next one is
			// started or the finish notice is sent.
			Thread.Sleep(1000);

			// doneCount doubles as the index of the next file because indexes start at 0: with 3
			// files, index 2 gives doneCount 3, which is not below 3, so the finish branch runs.
			if (doneCount < mediaFileItem.Count)//除了最後一個index，傳送media
			{
				try
				{
					// Each file gets a new thread; the callback and device index travel with the
					// TCPSendMediafile instance, so the next UploadFinished call knows which file
					// and device it reports on.
					Thread thread = new Thread(new TCPSendMediafile(UploadFile_delegate, doneCount, Deviceindec)
					{
						ChooseIp = ip,
						ProjectName = projectName,
						Md5Name = mediaFileItem[doneCount].MediaFileMD5Name,
						PartialMediaFileSize = mediaFileItem[doneCount].PartialMediaFileSize,
						MediaFileSize = mediaFileItem[doneCount].MediaFileSize,
						FilePath = mediaFileItem[doneCount].FilePath
					}.StartTCPSendMediafile);
					thread.Start();
				}
				catch (Exception ex)
				{
					Console.WriteLine("TCPSendMediafile exception 1 = {0}", ex);
				}
			}
			else //上傳完media後，通知project傳送完畢
			{
				// Reached after the last file; the same rule as in UploadToDevice applies, so a
				// reply containing 0 fails the device.
				if ((SendFinish(ip, projectName)).Contains("0") == true) //設備異常:傳送失敗
				{
					this.Dispatcher.BeginInvoke(new Action(() =>
					{
						ShowListviewIconChange("fail", Deviceindec);
						UploadToDevice();
					}));
					return;
				}

				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					ShowListviewIconChange("success", Deviceindec);
					UploadToDevice();
				}));
			}
		}
		/// <summary>
		/// Reads the device's answer to the project send and settles whether this device may go on,
		/// showing modal warnings on the way. It returns false, after marking the row failed, when
		/// there is no free space or when the user stops at a name or schedule warning; true lets
		/// UploadToDevice go on to the media or the finish notice. Each key read at the top must be
		/// present, or the read throws and UploadToDevice's catch fails the device.
		/// </summary>
		private bool Check_conflicted(JObject mJObject, int deviceIndex, string deviceName)
		{
			Console.WriteLine("**********has data, return mResult == 1");

			bool no_free_space = mJObject["no_free_space"].Value<bool>();
			double storage_total_size = mJObject["storage_total_size"].Value<double>();
			double storage_free_size = mJObject["storage_free_size"].Value<double>();
			bool project_name_duplicated = mJObject["project_name_duplicated"].Value<bool>();
			JObject sche_conflict = mJObject["schedule_conflicted"].Value<JObject>();
			JArray completeMediaFile = mJObject["completed_media_files"].Value<JArray>();
			JArray partialMediaFile = mJObject.GetValue("partial_media_files") as JArray;

			// No free space always fails the device once the user has seen the storage warning;
			// there is no choice that continues from it.
			if (no_free_space == true)//硬碟無足夠空間
			{
				Console.WriteLine("**********has data, return mResult == 1, no free space");
				WarningDiskDialog warningDiskDialog = new WarningDiskDialog(deviceName, storage_total_size, storage_free_size);
				warningDiskDialog.ShowDialog();

				ShowListviewIconChange("fail", deviceIndex);
				return false;
			}
			else
			{
				// A duplicated name shows the schedule dialog with an empty conflict object; the
				// user's choice arrives through the static events as stopCancel before ShowDialog
				// returns.
				if (project_name_duplicated == true) //project名稱重複
				{
					Console.WriteLine("**********has data, return mResult == 1, have space, project name duplicated");
					WarningScheDialog warningScheDialog = new WarningScheDialog(deviceName, projectName, new JObject());
					warningScheDialog.ShowDialog();
					if (stopCancel == true)
					{
						ShowListviewIconChange("fail", deviceIndex);
						stopCancel = false;
						return false;
					}
				}
				// Runs after the name check, so one device can show both dialogs in turn; an empty
				// string or {} means no schedule conflict.
				if (sche_conflict.ToString() != "" && sche_conflict.ToString() != "{}")
				{
					Console.WriteLine("**********has data, ..., project name duplicated, scheduling conflict");
					WarningScheDialog warningScheDialog = new WarningScheDialog(deviceName, projectName, sche_conflict);
					warningScheDialog.ShowDialog();
					if (stopSkip == true)
					{
						ShowListviewIconChange("fail", deviceIndex);
						stopSkip = false;
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Builds the send queue for a device that already holds part of the media, then starts
		/// sending it. Completed MD5 names are only remembered so they are skipped, partial files
		/// go first with the size the device reported, and every other media entry in the project
		/// is appended after them.
		/// </summary>
		private void ProcessResumePartialMediaFiles(string ip, string projectName, JArray CompleteMediaFile, JArray partialMediaFile, JObject projectContent, int deviceindex)
		{
			Console.WriteLine("ProcessResumePartialMediaFiles ip = {0}, projectName = {1}", ip, projectName);
			Console.WriteLine("ProcessResumePartialMediaFiles partialMediaFile = {0}, projectContent = {1}", partialMediaFile, projectContent);
			// The queue is replaced, so nothing from the previous device carries over.
			mediaFileItem = new List<MediaFileItem>();
			List<string> md5Name = new List<string>();
			// Completed names enter md5Name only, so the zone scan below never queues them.
			foreach (var item in CompleteMediaFile)
			{
				string fileMd5Name = (string)item;
				Console.WriteLine("CompleteMediaFile = {0}", fileMd5Name);
				md5Name.Add(fileMd5Name);
			}
			// Partial entries start with MediaFileSize 0 and no path; the zone scan fills both in
			// when it meets the same MD5 name.
			foreach (var item in partialMediaFile)
			{
				string fileMd5Name = item["md5_name"].Value<String>();
				long fileSize = item["size"].Value<long>();
				Console.WriteLine("partialMediaFile = {0}", fileMd5Name);
				mediaFileItem.Add(new MediaFileItem(fileMd5Name, fileSize, 0, "") { });
				md5Name.Add(fileMd5Name);
			}
			// A project has either a single_screen layout or a main_screen and sub_screen pair;
			// the screen value and its layout_content are re-parsed from ToString, which accepts
			// either a nested object or a string holding JSON.
			if (projectContent.ContainsKey("single_screen") == true)
			{
				JObject singleScreen = JObject.Parse(JObject.Parse(projectContent["single_screen"].ToString())["layout_content"].ToString());
				JObject zone_1 = null, zone_2 = null, zone_3 = null;
				// A missing zone key gives null through the ?. operator, and that zone is skipped.
				var zone1Str = singleScreen["zone_1"]?.ToString();
				if (!string.IsNullOrEmpty(zone1Str))
				{ zone_1 = JObject.Parse(zone1Str); }
				var zone2Str = singleScreen["zone_2"]?.ToString();
				if (!string.IsNullOrEmpty(zone2Str))
				{ zone_2 = JObject.Parse(zone2Str); }
				var zone3Str = singleScreen["zone_3"]?.ToString();
				if (!string.IsNullOrEmpty(zone3Str))
				{ zone_3 = JObject.Parse(zone3Str); }

				// Only zones with type "1" have their content entries read as files. Example:
				// completed [A], partial [B, size 300], zone entries A, B, C: A is skipped, B gets
				// its full size and path, C is appended, so the queue is B then C.
				if (zone_1 != null && zone_1["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in zone_1["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (zone_2 != null && zone_2["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in zone_2["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (zone_3 != null && zone_3["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in zone_3["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
			}
			else
			{
				// Same walk as the single-screen branch over both screens, main zones 1 to 3 then
				// sub zones 1 to 3; a name found in several zones is queued once.
				JObject mainScreen = JObject.Parse(JObject.Parse(projectContent["main_screen"].ToString())["layout_content"].ToString());
				JObject mZone_1 = null, mZone_2 = null, mZone_3 = null;
				var mZone1Str = mainScreen["zone_1"]?.ToString();
				if (!string.IsNullOrEmpty(mZone1Str))
				{ mZone_1 = JObject.Parse(mZone1Str); }
				var mZone2Str = mainScreen["zone_2"]?.ToString();
				if (!string.IsNullOrEmpty(mZone2Str))
				{ mZone_2 = JObject.Parse(mZone2Str); }
				var mZone3Str = mainScreen["zone_3"]?.ToString();
				if (!string.IsNullOrEmpty(mZone3Str))
				{ mZone_3 = JObject.Parse(mZone3Str); }
				JObject subScreen = JObject.Parse(JObject.Parse(projectContent["sub_screen"].ToString())["layout_content"].ToString());
				JObject sZone_1 = null, sZone_2 = null, sZone_3 = null;
				var sZone1Str = subScreen["zone_1"]?.ToString();
				if (!string.IsNullOrEmpty(sZone1Str))
				{ sZone_1 = JObject.Parse(sZone1Str); }
				var sZone2Str = subScreen["zone_2"]?.ToString();
				if (!string.IsNullOrEmpty(sZone2Str))
				{ sZone_2 = JObject.Parse(sZone2Str); }
				var sZone3Str = subScreen["zone_3"]?.ToString();
				if (!string.IsNullOrEmpty(sZone3Str))
				{ sZone_3 = JObject.Parse(sZone3Str); }
				if (mZone_1 != null && mZone_1["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in mZone_1["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (mZone_2 != null && mZone_2["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in mZone_2["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (mZone_3 != null && mZone_3["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in mZone_3["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (sZone_1 != null && sZone_1["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in sZone_1["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (sZone_2 != null && sZone_2["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in sZone_2["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (sZone_3 != null && sZone_3["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in sZone_3["content"].Value<JArray>())
					{
						for (int i = 0; i < mediaFileItem.Count; i++)
						{
							if (zoneContent["file_md5_name"].ToString() == mediaFileItem[i].MediaFileMD5Name)
							{
								mediaFileItem[i].MediaFileSize = long.Parse(zoneContent["file_size"].ToString());
								mediaFileItem[i].FilePath = zoneContent["file_path"].ToString();
							}
						}
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
			}

			//showing the upload dialog
			uploadProgressBar.Value = 0;
			// The total counts only the files still to send, not those the device reports as
			// completed.
			nowUploadTextBlock.Text = "0"; totalTextBlock.Text = mediaFileItem.Count().ToString();

			// Only file 0 is started here; each later file is started by UploadFinished after the
			// previous one reports back.
			if (mediaFileItem.Count > 0)
			{
				try
				{
					
					Thread thread = new Thread(new TCPSendMediafile(UploadFile_delegate, 0, deviceindex)
					{
						ChooseIp = ip,
						ProjectName = projectName,
						Md5Name = mediaFileItem[0].MediaFileMD5Name,
						PartialMediaFileSize = mediaFileItem[0].PartialMediaFileSize,
						MediaFileSize = mediaFileItem[0].MediaFileSize,
						FilePath = mediaFileItem[0].FilePath
					}.StartTCPSendMediafile);
					thread.Start();
				}
				catch (Exception ex)
				{
					Console.WriteLine("TCPSendMediafile exception 2 = {0}", ex);
				}
			}
			else //沒有media檔，通知project傳送完畢
			{
				// With nothing left to send, the row is set to success before the finish notice
				// and then set again to fail or success from its reply.
				ShowListviewIconChange("success", deviceindex);
				if ((SendFinish(ip, projectName)).Contains("0") == true) //設備異常:傳送失敗
				{
					this.Dispatcher.BeginInvoke(new Action(() =>
					{
						ShowListviewIconChange("fail", deviceindex);
						UploadToDevice();
					}));
					return;
				}
				
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					ShowListviewIconChange("success", deviceindex);
					UploadToDevice();
				}));
			}
		}

		/// <summary>
		/// Builds the full send queue from the project's media zones for a device with no partial
		/// files, then starts the first transfer. Entries are deduplicated by MD5 name in the order
		/// met, single_screen zones 1 to 3 or main zones 1 to 3 then sub zones 1 to 3, and every
		/// file starts with a partial size of 0.
		/// </summary>
		private void ProcessSendMediaFile(String ip, string projectName, JObject projectContent, int deviceindex)
		{
			Console.WriteLine("ProcessSendMediaFile ip = {0}, projectName = {1}, projectContent = {2}", ip, projectName, projectContent);
			mediaFileItem = new List<MediaFileItem>();
			List<string> md5Name = new List<string>();
			if (projectContent.ContainsKey("single_screen") == true)
			{
				JObject singleScreen = JObject.Parse(JObject.Parse(projectContent["single_screen"].ToString())["layout_content"].ToString());
				JObject zone_1 = null, zone_2 = null, zone_3 = null;
				var zone1Str = singleScreen["zone_1"]?.ToString();
				if (!string.IsNullOrEmpty(zone1Str))
				{ zone_1 = JObject.Parse(zone1Str); }
				var zone2Str = singleScreen["zone_2"]?.ToString();
				if (!string.IsNullOrEmpty(zone2Str))
				{ zone_2 = JObject.Parse(zone2Str); }
				var zone3Str = singleScreen["zone_3"]?.ToString();
				if (!string.IsNullOrEmpty(zone3Str))
				{ zone_3 = JObject.Parse(zone3Str); }

				if (zone_1 != null && zone_1["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in zone_1["content"].Value<JArray>())
					{
						// Example: zone_1 lists X and Y and zone_2 lists Y again; the queue holds
						// X then Y, so Y is sent once.
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (zone_2 != null && zone_2["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in zone_2["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (zone_3 != null && zone_3["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in zone_3["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
			}
			else
			{
				// Without single_screen the project must have both main_screen and sub_screen; a
				// missing one throws here and the device fails in UploadToDevice's catch.
				JObject mainScreen = JObject.Parse(JObject.Parse(projectContent["main_screen"].ToString())["layout_content"].ToString());
				JObject mZone_1 = null, mZone_2 = null, mZone_3 = null;
				var mZone1Str = mainScreen["zone_1"]?.ToString();
				if (!string.IsNullOrEmpty(mZone1Str))
				{ mZone_1 = JObject.Parse(mZone1Str); }
				var mZone2Str = mainScreen["zone_2"]?.ToString();
				if (!string.IsNullOrEmpty(mZone2Str))
				{ mZone_2 = JObject.Parse(mZone2Str); }
				var mZone3Str = mainScreen["zone_3"]?.ToString();
				if (!string.IsNullOrEmpty(mZone3Str))
				{ mZone_3 = JObject.Parse(mZone3Str); }
				JObject subScreen = JObject.Parse(JObject.Parse(projectContent["sub_screen"].ToString())["layout_content"].ToString());
				JObject sZone_1 = null, sZone_2 = null, sZone_3 = null;
				var sZone1Str = subScreen["zone_1"]?.ToString();
				if (!string.IsNullOrEmpty(sZone1Str))
				{ sZone_1 = JObject.Parse(sZone1Str); }
				var sZone2Str = subScreen["zone_2"]?.ToString();
				if (!string.IsNullOrEmpty(sZone2Str))
				{ sZone_2 = JObject.Parse(sZone2Str); }
				var sZone3Str = subScreen["zone_3"]?.ToString();
				if (!string.IsNullOrEmpty(sZone3Str))
				{ sZone_3 = JObject.Parse(sZone3Str); }

				if (mZone_1 != null && mZone_1["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in mZone_1["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (mZone_2 != null && mZone_2["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in mZone_2["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (mZone_3 != null && mZone_3["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in mZone_3["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (sZone_1 != null && sZone_1["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in sZone_1["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (sZone_2 != null && sZone_2["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in sZone_2["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
				if (sZone_3 != null && sZone_3["type"].ToString() == "1")
				{
					foreach (JObject zoneContent in sZone_3["content"].Value<JArray>())
					{
						if (!md5Name.Contains(zoneContent["file_md5_name"].ToString()))
						{
							mediaFileItem.Add(new MediaFileItem(zoneContent["file_md5_name"].ToString(), 0, long.Parse(zoneContent["file_size"].ToString()), zoneContent["file_path"].ToString()) { });
							md5Name.Add(zoneContent["file_md5_name"].ToString());
						}
					}
				}
			}

			//showing the upload dialog
			uploadProgressBar.Value = 0;
			nowUploadTextBlock.Text = "0"; totalTextBlock.Text = mediaFileItem.Count().ToString();

			foreach (MediaFileItem item in mediaFileItem)
			{
				Console.WriteLine("fileJObject = " + item.FilePath);
			}

			// Only file 0 starts here; UploadFinished starts each following file after the
			// previous one reports back, so files go out one at a time.
			if (mediaFileItem.Count > 0)
			{
				try
				{
					Thread thread = new Thread(new TCPSendMediafile(UploadFile_delegate, 0, deviceindex)
					{
						ChooseIp = ip,
						ProjectName = projectName,
						Md5Name = mediaFileItem[0].MediaFileMD5Name,
						PartialMediaFileSize = mediaFileItem[0].PartialMediaFileSize,
						MediaFileSize = mediaFileItem[0].MediaFileSize,
						FilePath = mediaFileItem[0].FilePath
					}.StartTCPSendMediafile);
					thread.Start();
				}
				catch (Exception ex)
				{
					Console.WriteLine("TCPSendMediafile exception 3 = {0}", ex);
				}
			}
			else //沒有media檔，通知project傳送完畢
			{
				// The queue can be empty even with haveAnyMedia set, when every type "1" zone has
				// an empty content list; the device is then finished without any file transfer.
				ShowListviewIconChange("success", deviceindex);
				if ((SendFinish(ip, projectName)).Contains("0") == true) //設備異常:傳送失敗
				{
					this.Dispatcher.BeginInvoke(new Action(() =>
					{
						ShowListviewIconChange("fail", deviceindex);
						UploadToDevice();
					}));
					return;
				}

				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					ShowListviewIconChange("success", deviceindex);
					UploadToDevice();
				}));
			}
		}

		//取project內容，判斷是否有media檔需要updaload
		public JObject getProjectContent(string projectName)
		{
			// Reads the project file named after projectName and returns it parsed; a missing
			// file, or text that does not parse as a JSON object, yields null with the exception
			// only logged.
			string fileName = Environment.ExpandEnvironmentVariables(projectFilePath) + "\\" + projectName + ".txt";
			try
			{

				if (File.Exists(fileName))
				{
					return JObject.Parse(File.ReadAllText(fileName));
				}

			}
			catch (Exception ex)
			{
				Console.WriteLine("exception = {0}", ex);
			}
			return null;
		}

		/// <summary>
		/// Returns the project file length plus the file_size of every content entry in type "1"
		/// zones, setting haveAnyMedia on the way. Unlike the send queue, entries are not
		/// deduplicated, so a file used in two zones counts twice. A missing file or any parse
		/// error returns 0 and leaves haveAnyMedia unchanged.
		/// </summary>
		private long calculateTotalSize(string projectName)
		{
			string fileName = Environment.ExpandEnvironmentVariables(projectFilePath) + "\\" + projectName + ".txt";
			try
			{

				if (File.Exists(fileName))
				{
					// Example: a 2,000-byte project file whose zone_1 lists files of 5,000 and
					// 3,000 bytes gives 10,000; with no type "1" zone the result is just 2,000.
					var projectTxtFileSize = new FileInfo(fileName).Length;
					JObject mJObject = JObject.Parse(File.ReadAllText(fileName));
					if (mJObject.ContainsKey("single_screen") == true)
					{
						JObject singleScreen = JObject.Parse(JObject.Parse(mJObject["single_screen"].ToString())["layout_content"].ToString());
						JObject zone_1 = null, zone_2 = null, zone_3 = null;
						var zone1Str = singleScreen["zone_1"]?.ToString();
						if (!string.IsNullOrEmpty(zone1Str))
						{ zone_1 = JObject.Parse(zone1Str); }
						var zone2Str = singleScreen["zone_2"]?.ToString();
						if (!string.IsNullOrEmpty(zone2Str))
						{ zone_2 = JObject.Parse(zone2Str); }
						var zone3Str = singleScreen["zone_3"]?.ToString();
						if (!string.IsNullOrEmpty(zone3Str))
						{ zone_3 = JObject.Parse(zone3Str); }
						List<long> fileSize = new List<long>();
						// No type "1" zone means no media: the flag is cleared and only the file
						// length is returned.
						if ((zone_1 == null || zone_1["type"].ToString() != "1") && (zone_2 == null || zone_2["type"].ToString() != "1") && (zone_3 == null || zone_3["type"].ToString() != "1"))
						{
							haveAnyMedia = false;
							return (projectTxtFileSize);
						}
						else
						{
							haveAnyMedia = true;
						}
						if (zone_1 != null && zone_1["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in zone_1["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						if (zone_2 != null && zone_2["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in zone_2["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						if (zone_3 != null && zone_3["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in zone_3["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						long totalFileSize = 0;
						for (int i = 0; i < fileSize.Count(); i++)
						{
							totalFileSize = fileSize[i] + totalFileSize;
						}
						totalFileSize = totalFileSize + projectTxtFileSize;
						return totalFileSize;
					}
					else
					{
						JObject mainScreen = JObject.Parse(JObject.Parse(mJObject["main_screen"].ToString())["layout_content"].ToString());
						JObject mZone_1 = null, mZone_2 = null, mZone_3 = null;
						var mZone1Str = mainScreen["zone_1"]?.ToString();
						if (!string.IsNullOrEmpty(mZone1Str))
						{ mZone_1 = JObject.Parse(mZone1Str); }
						var mZone2Str = mainScreen["zone_2"]?.ToString();
						if (!string.IsNullOrEmpty(mZone2Str))
						{ mZone_2 = JObject.Parse(mZone2Str); }
						var mZone3Str = mainScreen["zone_3"]?.ToString();
						if (!string.IsNullOrEmpty(mZone3Str))
						{ mZone_3 = JObject.Parse(mZone3Str); }
						JObject subScreen = JObject.Parse(JObject.Parse(mJObject["sub_screen"].ToString())["layout_content"].ToString());
						JObject sZone_1 = null, sZone_2 = null, sZone_3 = null;
						var sZone1Str = subScreen["zone_1"]?.ToString();
						if (!string.IsNullOrEmpty(sZone1Str))
						{ sZone_1 = JObject.Parse(sZone1Str); }
						var sZone2Str = subScreen["zone_2"]?.ToString();
						if (!string.IsNullOrEmpty(sZone2Str))
						{ sZone_2 = JObject.Parse(sZone2Str); }
						var sZone3Str = subScreen["zone_3"]?.ToString();
						if (!string.IsNullOrEmpty(sZone3Str))
						{ sZone_3 = JObject.Parse(sZone3Str); }
						List<long> fileSize = new List<long>();
						// Same no-media test across all six zones of the two screens.
						if ((mZone_1 == null || mZone_1["type"].ToString() != "1") && (mZone_2 == null || mZone_2["type"].ToString() != "1") && (mZone_3 == null || mZone_3["type"].ToString() != "1")
							&& (sZone_1 == null || sZone_1["type"].ToString() != "1") && (sZone_2 == null || sZone_2["type"].ToString() != "1") && (sZone_3 == null || sZone_3["type"].ToString() != "1"))
						{
							haveAnyMedia = false;
							return (projectTxtFileSize);
						}
						else
						{
							haveAnyMedia = true;
						}
						if (mZone_1 != null && mZone_1["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in mZone_1["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						if (mZone_2 != null && mZone_2["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in mZone_2["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						if (mZone_3 != null && mZone_3["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in mZone_3["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						if (sZone_1 != null && sZone_1["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in sZone_1["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						if (sZone_2 != null && sZone_2["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in sZone_2["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						if (sZone_3 != null && sZone_3["type"].ToString() == "1")
						{
							foreach (JObject zoneContent in sZone_3["content"].Value<JArray>())
							{
								fileSize.Add(long.Parse(zoneContent["file_size"].ToString()));
							}
						}
						long totalFileSize = 0;
						for (int i = 0; i < fileSize.Count(); i++)
						{
							totalFileSize = fileSize[i] + totalFileSize;
						}
						totalFileSize = totalFileSize + projectTxtFileSize;
						return totalFileSize;
					}
				}

			}
			catch (Exception ex)
			{
				Console.WriteLine("exception = {0}", ex);
			}
			return 0;
		}

		/// <summary>
		/// Swaps the progress panel for the summary and counts the summary rows still marked
		/// failed. Devices never reached because of a cancel keep the failed state given in Loaded,
		/// so with 3 devices, one success and a cancel, the text reports 2 failures.
		/// </summary>
		private void ShowUploadResult()
		{
			Console.WriteLine("ShowUploadResult");
			uploadingGrid.Visibility = Visibility.Hidden;
			uploadResultGrid.Visibility = Visibility.Visible;
			// The transfer is over, so the mask shown for it comes down from the results.
			mask.Visibility = Visibility.Hidden;

			int failCount = 0;
			for (int i = 0; i < mUploadResultItems.Count(); i++)
			{
				if (mUploadResultItems[i].UploadSuccess == false)
				{
					Console.WriteLine("device = {0}, mUploadResultItems[{1}] = {2}", mUploadResultItems[i].DeviceName, i, mUploadResultItems[i].UploadSuccess);
					failCount++;
				}
			}

			if (failCount > 0)
			{
				// UploadResultFail is used as a format string whose {0} receives the failure
				// count; both texts come from the dictionary merged by SetLanguage.
				uploadResultTextBlock.Text = string.Format((String)FindResource("UploadResultFail"), failCount);
				uploadResultTextBlock.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#E61717"));
			}
			else
			{
				uploadResultTextBlock.Text = FindResource("UploadResultSuccess") as string;
				uploadResultTextBlock.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#1EBC20"));
			}
		}

		/// <summary>
		/// Updates one device's status row and summary row together from a status word. Only
		/// "success" marks the summary row as succeeded; "fail", "transfer" and "general" all leave
		/// it failed, and an unknown word changes nothing. It changes UI-bound objects, so calls
		/// from UploadFinished go through Dispatcher.BeginInvoke.
		/// </summary>
		private void ShowListviewIconChange(string type, int deviceIndex)
		{
			Console.WriteLine("ShowListviewIconChange type = {0}, deviceIndex = {1}", type, deviceIndex);
			switch (type)
			{
				case "fail":
					mUploadDeviceItems[deviceIndex].UploadStatusImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_fail@2x.png", UriKind.Absolute));
					mUploadDeviceItems[deviceIndex].UploadStatusColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#4D4D4D"));

					mUploadResultItems[deviceIndex].UploadResultImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_fail@2x.png", UriKind.Absolute));
					mUploadResultItems[deviceIndex].UploadSuccess = false;
					break;
				case "transfer":
					mUploadDeviceItems[deviceIndex].UploadStatusImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_transfer@2x.png", UriKind.Absolute));
					mUploadDeviceItems[deviceIndex].UploadStatusColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FEAB02"));

					mUploadResultItems[deviceIndex].UploadResultImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_fail@2x.png", UriKind.Absolute));
					mUploadResultItems[deviceIndex].UploadSuccess = false;
					break;
				case "general":
					mUploadDeviceItems[deviceIndex].UploadStatusImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_ani_01@2x.png", UriKind.Absolute));
					mUploadDeviceItems[deviceIndex].UploadStatusColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#1967FF"));

					mUploadResultItems[deviceIndex].UploadResultImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_fail@2x.png", UriKind.Absolute));
					mUploadResultItems[deviceIndex].UploadSuccess = false;
					break;
				case "success":
					mUploadDeviceItems[deviceIndex].UploadStatusImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_success@2x.png", UriKind.Absolute));
					mUploadDeviceItems[deviceIndex].UploadStatusColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#4D4D4D"));

					mUploadResultItems[deviceIndex].UploadResultImageSource = new BitmapImage(new Uri("pack://application:,,,/Image/ic_upload_success@2x.png", UriKind.Absolute));
					mUploadResultItems[deviceIndex].UploadSuccess = true;
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Sends the finish notice synchronously and returns the raw reply; callers treat any reply
		/// containing "0" as failure.
		/// </summary>
		private string SendFinish(string ip, string projectName)
		{
			TCPSendFinished theTCPSendFinished = new TCPSendFinished();
			return theTCPSendFinished.StartTCPSendFinished(ip, projectName);
		}

		/// <summary>
		/// Returns the whole file as bytes in one read; a missing file throws from
		/// File.ReadAllBytes.
		/// </summary>
		public byte[] ConvertToByte(string imageFile)
		{
			Console.WriteLine("ConvertToByte");
			return File.ReadAllBytes(imageFile);
		}

		/// <summary>
		/// The handlers below are attached to static events in the constructor and detached in
		/// Window_Closed.
		/// </summary>
		private void StopCancelDelegate(bool stop)
		{
			Console.WriteLine("StopCancelDelegate");
			// Takes effect only when Check_conflicted reads it after the name warning closes.
			stopCancel = stop;
		}
		private void StopSkipDelegate(bool stop)
		{
			Console.WriteLine("StopSkipDelegate");
			// Read by Check_conflicted after the schedule-conflict warning closes.
			stopSkip = stop;
		}
		private void ContinueUploadDelegate()
		{
			Console.WriteLine("ContinueUploadDelegate");
			// Continuing clears the flag, so an earlier stop answer cannot fail this device.
			stopCancel = false;
		}
		private void ContinueOverwriteDelegate()
		{
			Console.WriteLine("ContinueOverwriteDelegate");
			// Continuing past the schedule warning clears stopSkip in the same way.
			stopSkip = false;
		}
		private void ShowDialogMaskDelegate()
		{
			// Shared by every attached dialog, so whichever show or dismiss arrives last decides
			// the mask's state.
			mask.Visibility = Visibility.Visible;
		}
		private void DismissDialogMaskDelegate()
		{
			mask.Visibility = Visibility.Hidden;
		}
		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			// Only sets the flag; the running step is not interrupted, and the chain stops at its
			// next check.
			cancelupload = true;
		}

		private void backButton_Click(object sender, RoutedEventArgs e)
		{
			// Closing runs Window_Closed, which also sets cancelupload and detaches the static
			// handlers.
			this.Close();
		}

		/// <summary>
		/// Merges the string resources for the given code into this window; any code not listed
		/// gets the English file. Each call adds another dictionary, and later merged dictionaries
		/// take precedence in lookups.
		/// </summary>
		public void SetLanguage(string language)
		{
			ResourceDictionary rd = new ResourceDictionary();
			switch (language)
			{
				case "en":
					rd.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
					break;
				case "zh-tw":
					rd.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
					break;
				case "zh-cn":
					rd.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
					break;
				case "ja":
					rd.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
					break;
				case "de":
					rd.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
					break;
				case "es":
					rd.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
					break;
				case "fr":
					rd.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
					break;
				case "ru":
					rd.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
					break;
				default:
					rd.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
					break;
			}
			this.Resources.MergedDictionaries.Add(rd);
		}
	}
}
