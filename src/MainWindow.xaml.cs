/*
 * Hosts a single navigation frame and switches it among seven reused page instances, each shown
 * under its own toolbar. A full-window mask covers the window while any dialog is open. On startup
 * it loads or creates the settings row in SQLite and applies the UI language from it. It also
 * binds a UDP socket, starts a receive thread and subscribes its handlers to the static events of
 * the dialogs, pages and TCP helpers. A project is created in steps: choose a layout, add content
 * to its areas, then set a schedule. The confirm step writes the project as JSON into a
 * per-project text file under the local application data folder. That flow is tracked in instance
 * fields such as screenType, the layout template strings, tempItem1/tempItem2, tempPlayTimeItem
 * and several step flags, and InitParameter and the leave handler reset them. Editing an existing
 * project first copies its file to temp__File.txt, which is put back if the edit is left and
 * deleted when the edit is confirmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DSCreatorDuo.AllPage;
using DSCreatorDuo.Database;
using DSCreatorDuo.Dialog;
using DSCreatorDuo.EntityItem;
using DSCreatorDuo.UDPAndTCP;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo;

public partial class MainWindow : Window
{
	/* ===================== MainwindowConfigSetting start =========================*/

	public static string UUID = string.Empty;

	/// <summary>
	/// Code handed to SetLanguage. It is read from the settings table, or taken from the current
	/// culture on first run, and applied again when the language dialog is dismissed.
	/// </summary>
	public static string languageCode = string.Empty;

	/// <summary>
	/// The four history colors come from the settings columns historycolor1 to historycolor4 and
	/// are stored as empty strings on first run.
	/// </summary>
	public static string color1 = string.Empty;

	public static string color2 = string.Empty;

	public static string color3 = string.Empty;

	public static string color4 = string.Empty;

	public static bool UploadDevice_TAG = false;

	public static bool ConfigSettings_TAG = false;

	public static bool AllSchedule_TAG = false;

	public static List<string> receiveDeviceList = new List<string>();

	public static List<DeviceInformation> DeviceInformations = new List<DeviceInformation>();

	public static List<DeviceInfo> DeviceInfos = new List<DeviceInfo>();

	/// <summary>
	/// Created in the constructor before InitSettingDB reads it. Because it is static, every user
	/// of MainWindow shares this one instance.
	/// </summary>
	public static SQLiteDatabase mSQLiteDataBase;

	/// <summary>
	/// Each page is built once in the constructor, and every later navigation reuses that instance.
	/// A page therefore keeps its state between visits unless it is cleared through one of the
	/// static events below.
	/// </summary>
	public AllSchedule pAllSchedule;

	public ConfigSettings pConfigSettings;

	public ProjectList pProjectList;

	public TimeSlotSetting pTimeSlotSetting;

	public CreateProjectAddContent pCreateProjectAddContent;

	public CreateProjectScheduleSetting pCreateProjectScheduleSetting;

	public CreateProjectSelectModel pCreateProjectSelectModel;

	/* ===================== MainwindowConfigSetting end ==========================*/


	/* ===================== ProjectlistButtonDelegate start =========================*/

	public delegate void ProjectEditToAddContent(string projectName, int screenType);

	/// <summary>
	/// Shape of tellAddContentNameChangedDelegate, which carries the new name after every OK in the
	/// project-name dialog.
	/// </summary>
	public delegate void ChangeProjectName(string projectName);

	/* ===================== ProjectlistButtonDelegate end ==========================*/


	/* ===================== CreateProjectbarButtonDelegate start ====================*/

	public delegate void ScheduleEditBtn(bool isEdit);

	public delegate void SelectLayoutTemplateToAddContent(string modelType);

	public delegate void DualSelectLayoutTemplateToAddContent(string modelType1, string modelType2);

	public delegate void LeaveDialogClearSelectModel();

	public delegate void NoticeAddContentSendParameter(string projectName);

	public delegate void ClearAddContentValueCallback();

	public delegate void NoticeScheduleSendParameter();

	public delegate void DualModelItemsToAddContent();

	/// <summary>
	/// item2 is null when a single-screen project is sent back from the schedule step to the
	/// content step.
	/// </summary>
	public delegate void SendParameterBackToAddContent(string projectName, List<ModelTypeItem> item1, List<ModelTypeItem> item2);

	public delegate void SaveColorCallback();

	/* ===================== CreateProjectbarButtonDelegate end ======================*/


	/* ===================== SettingsbarButtonDelegate start =========================*/

	public delegate void AllScheduleReFlash();

	public delegate void ConfigSettingReFlash();

	/* ===================== SettingsbarButtonDelegate end ===========================*/

	/* ===================== TimeSlotSettingsbarButtonDelegate start =========================*/
	public delegate void GetTimeSlotschedule();

	/// <summary>
	/// Carries the time-slot schedule JSON that TimeSlotSetting sent, once the settings page is
	/// showing again.
	/// </summary>
	public delegate void ReturnTimeSlotSchedule(JObject schedule);

	/* ===================== TimeSlotSettingsbarButtonDelegate end ===========================*/

	public delegate void WindowSize(double width, double height);


	/// <summary>
	/// Environment variables are expanded at each use. Each project is stored as "&lt;project
	/// name&gt;.txt" in this folder, and temp__File.txt holds the backup copy while an existing
	/// project is edited.
	/// </summary>
	private readonly string projectFilePath = "%LOCALAPPDATA%\\Northwind Displays";

	/// <summary>
	/// Bound in the constructor to UDP port 27881 on every local IPv4 address. It is public and
	/// static, so it is reachable without a window reference.
	/// </summary>
	public static Socket UDPSocket;

	public static EndPoint EP;

	/// <summary>
	/// Written by CloseWindow_delegate while the close dialog is modal, and read right after
	/// ShowDialog returns. A value of true cancels the close.
	/// </summary>
	private bool ClosingWindowResult;

	/// <summary>
	/// Create-project step: 0 for none, 1 for the layout-selection page and 2 for the add-content
	/// page. It picks the LeaveDialog mode in the Back handler and the wherePageNow sent to the
	/// name dialog.
	/// </summary>
	private int whichCreateProjectEditButton = 0;

	/// <summary>
	/// Where the All Schedule view was opened from: 0 is the project list, 1 the project schedule
	/// and 2 the time-slot page. AllScheduleBack returns to that view and resets this to 0.
	/// </summary>
	private int whereCalBtn = 0;

	/// <summary>
	/// Model value reported by the last leave callback. It is passed to the next LeaveDialog as
	/// whichChangeButton.
	/// </summary>
	private int tempChangeButton = 0;

	/// <summary>
	/// True from ProjectEditDelegate until the edit is confirmed or left. While true, Back opens
	/// the edit leave mode, a rename on the content step rewrites the existing file, and closing
	/// the window puts the backup back.
	/// </summary>
	private bool isProjectEditBtn = false;

	/// <summary>
	/// Selects what Next does. At 0 (layout selection) it creates the empty project file and moves
	/// to add content. At 1 it moves to the schedule step.
	/// </summary>
	private int whichPageNextButton = 0;

	/// <summary>
	/// Set when going back from the schedule step to content. While set, a rename on the content
	/// step moves the existing file with modifyFileFunction instead of calling createFileFunction.
	/// </summary>
	private bool isScheduleBackBtn = false;

	/// <summary>
	/// Width and height from before the last maximize. A tempWidth of 0 means no size is waiting to
	/// be restored.
	/// </summary>
	private double tempWidth;

	private double tempHeight;

	/// <summary>
	/// 1 means single screen and 2 dual screen in every branch of this class; the leave handler
	/// sets -1. It is set by ProjectList, by ProjectEditDelegate, or kept from the last project.
	/// </summary>
	public int screenType = 0;

	/// <summary>
	/// Layout chosen for a single screen. The templates "16_9_H_0", "9_16_V_0" and "4_3_H_0" are
	/// written with one content area, and any other template with three.
	/// </summary>
	public string singleLayoutTemplate = "";

	/// <summary>
	/// Layouts for the two screens of a dual project. They follow the same one-area or three-area
	/// rule as singleLayoutTemplate.
	/// </summary>
	public string dualLayoutTemplate1 = "";

	public string dualLayoutTemplate2 = "";

	/// <summary>
	/// Content items for screen 1, indexed by area, as received by AddContentParameterDelegate, the
	/// only place in this class that assigns tempItem1 and tempItem2.
	/// </summary>
	private List<ModelTypeItem> tempItem1;

	private List<ModelTypeItem> tempItem2;

	/// <summary>
	/// Schedule JSON set only by ScheduleParameterDelegate and embedded in the project file on
	/// confirm. InitParameter clears it.
	/// </summary>
	private JObject tempPlayTimeItem;

	#region Multilingual

	/// <summary>
	/// Swaps the string resources for the given code. For example "ja" loads Strings.ja-JP.xaml,
	/// while an unlisted code such as "pt", or "en", falls back to Strings.xaml.
	/// </summary>
	public void SetLanguage(string language)
	{
		ResourceDictionary resources = new ResourceDictionary();
		switch (language)
		{
			case "en":
				resources.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
				break;
			case "zh-tw":
				resources.Source = new Uri("..\\Language\\Strings.zh-TW.xaml", UriKind.Relative);
				break;
			case "zh-cn":
				resources.Source = new Uri("..\\Language\\Strings.zh-CN.xaml", UriKind.Relative);
				break;
			case "ja":
				resources.Source = new Uri("..\\Language\\Strings.ja-JP.xaml", UriKind.Relative);
				break;
			case "de":
				resources.Source = new Uri("..\\Language\\Strings.de-DE.xaml", UriKind.Relative);
				break;
			case "es":
				resources.Source = new Uri("..\\Language\\Strings.es-ES.xaml", UriKind.Relative);
				break;
			case "fr":
				resources.Source = new Uri("..\\Language\\Strings.fr-FR.xaml", UriKind.Relative);
				break;
			case "ru":
				resources.Source = new Uri("..\\Language\\Strings.ru-RU.xaml", UriKind.Relative);
				break;
			default:
				resources.Source = new Uri("..\\Language\\Strings.xaml", UriKind.Relative);
				break;
		}

		// Each call replaces the merged dictionary of the last call.
		base.Resources.MergedDictionaries.Clear();
		base.Resources.MergedDictionaries.Add(resources);
	}

	#endregion Multilingual

	#region ProjectListButtonDelegate

	/// <summary>
	/// Raised when a dual project is confirmed and in every leave case for a dual project.
	/// </summary>
	public static event DualModelItemsToAddContent dualModelItemsClearDelegate;

	#endregion

	#region

	/// <summary>
	/// Raised by ShowCreateProjectBar(1) for a single screen, before the add-content page is
	/// navigated to.
	/// </summary>
	public static event SelectLayoutTemplateToAddContent layoutTemplateDelegate;

	public static event DualSelectLayoutTemplateToAddContent dualLayoutTemplateDelegate;

	/// <summary>
	/// Raised by InitParameter and in every LeaveDialog case, for both single and dual projects.
	/// </summary>
	public static event LeaveDialogClearSelectModel clearSelectTemplateDelegate;

	/// <summary>
	/// Raised on Next from the content step, with the current name-box text.
	/// </summary>
	public static event NoticeAddContentSendParameter noticeAddContentSendParameterDelegate;

	/// <summary>
	/// Raised by InitParameter and in leave cases 1 to 3, but not case 0, which leaves from layout
	/// selection.
	/// </summary>
	public static event ClearAddContentValueCallback clearAddContentDelegate;

	/// <summary>
	/// Raised first in the schedule confirm handler, before txtJsonSingle or txtJsonDual reads
	/// tempPlayTimeItem.
	/// </summary>
	public static event NoticeScheduleSendParameter noticeScheduleSendParameterDelegate;

	#endregion

	/// <summary>
	/// Raised when going back from the schedule step, with the stored items, just before those
	/// fields are set to null.
	/// </summary>
	public static event SendParameterBackToAddContent sendParameterBackToAddContentDelegate;

	/// <summary>
	/// Raised last in the Next handler on the content step.
	/// </summary>
	public static event SaveColorCallback saveColorCallbackDelegate;

	/// <summary>
	/// Raised by the refresh button on the All Schedule bar.
	/// </summary>
	public static event AllScheduleReFlash AllScheduleReFlash_delegate;

	public static event ConfigSettingReFlash ConfigSettingReFlash_delegate;

	/// <summary>
	/// Raised by the time-slot confirm button. In this window a time-slot schedule comes back only
	/// through TimeSlotSetting_SendTimeSlotschedule_delegate1.
	/// </summary>
	public static event GetTimeSlotschedule GetTimeSlotschedule_delegate;

	public static event ReturnTimeSlotSchedule ReturnTimeSlotSchedule_delegate;

	#region

	/// <summary>
	/// Raised at the end of ProjectEditDelegate, after the add-content page has been shown and the
	/// backup copy made.
	/// </summary>
	public static event ProjectEditToAddContent projectEditToAddContentDelegate;

	/// <summary>
	/// Raised on Next from the content step with isProjectEditBtn, so the schedule step can tell an
	/// edit from a new project.
	/// </summary>
	public static event ScheduleEditBtn tellScheduleEditBtnDelegate;

	public static event ChangeProjectName tellAddContentNameChangedDelegate;

	#endregion

	/// <summary>
	/// Sends the usable size computed in Window_SizeChanged, which is the width less 16 and the
	/// height capped at the work area.
	/// </summary>
	public static event WindowSize windowSizedDelegate;

	/// <summary>
	/// Settings are loaded and the language is applied before the pages are constructed. Then the
	/// UDP socket is bound and the receive thread started, and then every handler is attached. Bind
	/// throws a SocketException if port 27881 is already taken, and the constructor then fails. All
	/// handlers go onto static events and are never removed, so a second MainWindow would double
	/// every callback.
	/// </summary>
	public MainWindow()
	{
		InitializeComponent();
		mSQLiteDataBase = new SQLiteDatabase();
		InitSettingDB();
		Console.WriteLine("DSWin_UUID = " + UUID);
		Console.WriteLine("DSWin_Color1 =" + color1);
		Console.WriteLine("DSWin_Color2 = " + color2);
		Console.WriteLine("DSWin_Color3 = " + color3);
		Console.WriteLine("DSWin_Color4 = " + color4);
		pAllSchedule = new AllSchedule();
		pConfigSettings = new ConfigSettings();
		pProjectList = new ProjectList();
		pTimeSlotSetting = new TimeSlotSetting();
		pCreateProjectAddContent = new CreateProjectAddContent();
		pCreateProjectScheduleSetting = new CreateProjectScheduleSetting();
		pCreateProjectSelectModel = new CreateProjectSelectModel();
		// IPv4 datagram socket. IPAddress.Any accepts packets on every local interface.
		UDPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		EP = new IPEndPoint(IPAddress.Any, 27881);
		UDPSocket.Bind(EP);
		// A new Thread is a foreground thread by default, so while StartReceive is still running
		// it would keep the process alive; Window_Closed ends the process with Environment.Exit.
		Thread thread = new Thread(new UDPReceiveThread().StartReceive);
		thread.Start();
		// Show and dismiss of every dialog, the two password dialogs and the content page's mask
		// events drive the one shared Mask.
		ContentTypeDialog.DialogShow_delegate += DialogShow_delegate;
		CreateProjectDialog.DialogShow_delegate += DialogShow_delegate;
		DeleteProjectDialog.DialogShow_delegate += DialogShow_delegate;
		LeaveDialog.DialogShow_delegate += DialogShow_delegate;
		NoteDialog.DialogShow_delegate += DialogShow_delegate;
		SelectLanguageDialog.DialogShow_delegate += DialogShow_delegate;
		ItemNotFoundDialog.DialogShow_delegate += DialogShow_delegate;
		SelectDeviceDialog.DialogShow_delegate += DialogShow_delegate;
		UploadingDialog.DialogShow_delegate += DialogShow_delegate;
		AudioOutputNoteDialog.DialogShow_delegate += DialogShow_delegate;
		SettingPasswordDialog.dialogMaskShowDelegate_MainWindow += DialogShow_delegate;
		EnterPasswordDialog.dialogMaskShowDelegate_MainWindow += DialogShow_delegate;
		CreateProjectAddContent.maskShowDelegate += DialogShow_delegate;
		UnableConnectDialog.DialogShow_delegate += DialogShow_delegate;
		UnableSaveDialog.DialogShow_delegate += DialogShow_delegate;
		CloseWindowDialog.DialogShow_delegate += DialogShow_delegate;
		ContentTypeDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		CreateProjectDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		DeleteProjectDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		LeaveDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		NoteDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		// The language dialog's dismiss also reapplies languageCode, so a new choice takes effect
		// at once.
		SelectLanguageDialog.DialogDismiss_delegate += SelectLanguageDialog_DialogDismiss_delegate;
		ItemNotFoundDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		SelectDeviceDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		UploadingDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		AudioOutputNoteDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		SettingPasswordDialog.dialogMaskDismissDelegate_MainWindow += DialogDismiss_delegate;
		EnterPasswordDialog.dialogMaskDismissDelegate_MainWindow += DialogDismiss_delegate;
		CreateProjectAddContent.maskDismissDelegate += DialogDismiss_delegate;
		UnableConnectDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		UnableSaveDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		CloseWindowDialog.DialogDismiss_delegate += DialogDismiss_delegate;
		// From here on, the page and dialog callbacks drive the create, edit, schedule and
		// time-slot flow.
		CreateProjectDialog.okButtonDelegate += CreateProjectDialogOkButtonDelegate;
		ProjectList.screenTypeDelegate += ReceiveScreenTypeDelegate;
		ProjectList.projectEditDelegate += ProjectEditDelegate;
		CreateProjectSelectModel.selectLayoutTemplateDelegate += ReceiveLayoutTemplateDelegate;
		CreateProjectSelectModel.dualSelectLayoutTemplateDelegate += DualReceiveLayoutTemplateDelegate;
		CreateProjectAddContent.sendLayoutTemplateForEditBtnDelegate += UpdateLayoutTemplateForEditBtnDelegate;
		CreateProjectAddContent.mainWindowNextBtnForEditBtnDelegate += CreateProjectbarNextBtnForEditBtnDelegate;
		CreateProjectAddContent.mainWindowNextButtonDelegate += CreateProjectbarNextButtonDelegate;
		CreateProjectAddContent.mainWindowNextButtonMediaDelegate += CreateProjectbarNextButtonMediaDelegate;
		CreateProjectAddContent.sendParameterToMainWindowDelegate += AddContentParameterDelegate;
		LeaveDialog.leaveButtonDelegate += LeaveDialogLeaveButtonDelegate;
		CreateProjectScheduleSetting.showAllScheduleDelegate += ShowAllScheduleDelegate;
		CreateProjectScheduleSetting.mainWindowConfirmButtonDelegate += MainWindowConfirmButtonDelegate;
		CreateProjectScheduleSetting.sendParameterToMainWindowDelegate += ScheduleParameterDelegate;
		ConfigSettings.AddTimeSlot_delegate += ConfigSettings_AddTimeSlot_delegate;
		TimeSlotSetting.SendTimeSlotschedule_delegate += TimeSlotSetting_SendTimeSlotschedule_delegate1;
		TimeSlotSetting.GoToAllSchedule_delegate += TimeSlotSetting_GoToAllSchedule_delegate;
		TimeSlotSetting.mainWindowTimeSlotConfirmButtonDelegate += MainWindowTimeSlotConfirmButtonDelegate;
		// A TCP failure in a device name change, a password change or a config fetch opens
		// UnableConnectDialog, and a failed config send opens UnableSaveDialog.
		TCPChangeDeviceName.UnableToConnect_delegate += UnableToConnect_delegate;
		TCPChangePassword.UnableToConnect_delegate += UnableToConnect_delegate;
		TCPGetDeviceConfig.UnableToConnect_delegate += UnableToConnect_delegate;
		TCPSendDeviceConfig.UnableToSave_delegate += UnableToSave_delegate;
		CloseWindowDialog.closeWindowDelegate += CloseWindow_delegate;
	}

	/// <summary>
	/// languageCode is public and static, so its value while the language dialog was open decides
	/// which strings load here.
	/// </summary>
	private void SelectLanguageDialog_DialogDismiss_delegate()
	{
		Mask.Visibility = Visibility.Hidden;
		SetLanguage(languageCode);
	}

	/// <summary>
	/// The project list is the first view once the window is loaded.
	/// </summary>
	private void Window_Loaded(object sender, RoutedEventArgs e)
	{
		ShowProjectListBar();
		Console.WriteLine("W=" + Width);
		Console.WriteLine("H=" + Height);
	}

	/// <summary>
	/// Setting 2 makes the All Schedule Back button return to the time-slot page.
	/// </summary>
	private void TimeSlotSetting_GoToAllSchedule_delegate()
	{
		whereCalBtn = 2;
		ShowAllScheduleBar();
	}

	/// <summary>
	/// Both paths show the settings page first. A null schedule stops there. Otherwise the UI
	/// thread waits 100 ms before ReturnTimeSlotSchedule_delegate hands the schedule on.
	/// </summary>
	private void TimeSlotSetting_SendTimeSlotschedule_delegate1(JObject TimeSlot)
	{
		Console.WriteLine("TimeSlotSetting_SendTimeSlotschedule_delegate1 = " + TimeSlot?.ToString());
		if (TimeSlot == null)
		{
			ShowSettingsBar();
			return;
		}

		ShowSettingsBar();
		Thread.Sleep(100);
		ReturnTimeSlotSchedule_delegate(TimeSlot);
	}

	/// <summary>
	/// The mask is not counted, so one dismiss hides it even if another dialog is still open.
	/// </summary>
	private void DialogDismiss_delegate()
	{
		Mask.Visibility = Visibility.Hidden;
	}

	private void DialogShow_delegate()
	{
		Mask.Visibility = Visibility.Visible;
	}

	/// <summary>
	/// Ends the whole process, including the UDP receive thread, once the window has closed.
	/// </summary>
	private void Window_Closed(object sender, EventArgs e)
	{
		Console.WriteLine("Window_Closed");
		Environment.Exit(0);
	}

	/// <summary>
	/// Only the create-project, project-schedule and time-slot bars ask before closing. From any
	/// other view the window closes at once.
	/// </summary>
	private void Window_Closing(object sender, CancelEventArgs e)
	{
		Console.WriteLine("Window_Closing");

		#region Close window

		if (CreateProjectbar.Visibility == Visibility.Visible
		    || CreateProjectSchedulebar.Visibility == Visibility.Visible
		    || TimeslotSettingsbar.Visibility == Visibility.Visible)
		{
			CloseWindowDialog closeWindowDialog = new CloseWindowDialog();
			// CloseWindowDialog reports its choice through CloseWindow_delegate before ShowDialog
			// returns. True here keeps the window open, also when the dialog is closed unanswered.
			ClosingWindowResult = true;
			closeWindowDialog.ShowDialog();
			if (this.ClosingWindowResult)
			{
				e.Cancel = true;
			}
			// Closing during an edit puts the pre-edit copy back, as leaving the edit does.
			else if (isProjectEditBtn)
			{
				deleteFileFunction(CreateProject_ProjectName.Text);
				renameFileFunction();
			}
		}

		#endregion
	}

	/// <summary>
	/// Every Show* method calls this first, so exactly one bar is visible afterwards.
	/// </summary>
	private void HiddenAllBar()
	{
		Projectlistbar.Visibility = Visibility.Hidden;
		CreateProjectbar.Visibility = Visibility.Hidden;
		CreateProjectSchedulebar.Visibility = Visibility.Hidden;
		AllSchedulebar.Visibility = Visibility.Hidden;
		ConfigSettingsbar.Visibility = Visibility.Hidden;
		TimeslotSettingsbar.Visibility = Visibility.Hidden;
	}

	private void ShowProjectListBar()
	{
		HiddenAllBar();
		Projectlistbar.Visibility = Visibility.Visible;
		PageFrame.Navigate(pProjectList);
	}

	/// <summary>
	/// actiion 0 shows layout selection and marks step 1. actiion 1 shows the content step and
	/// marks step 2, and it raises the layout event only for screenType 1 or 2. Any other value
	/// shows the bar without navigating.
	/// </summary>
	private void ShowCreateProjectBar(int actiion)
	{
		HiddenAllBar();
		CreateProjectbar.Visibility = Visibility.Visible;
		if (actiion == 0)
		{
			whichCreateProjectEditButton = 1;
			pCreateProjectSelectModel.screenType = screenType;
			PageFrame.Navigate(pCreateProjectSelectModel);
		}
		else if (actiion == 1)
		{
			whichCreateProjectEditButton = 2;
			if (screenType == 1)
			{
				// The template must reach the content page before navigation, so that the page has
				// its layout when it is shown.
				layoutTemplateDelegate(singleLayoutTemplate);
			}
			else if (screenType == 2)
			{
				dualLayoutTemplateDelegate(dualLayoutTemplate1, dualLayoutTemplate2);
			}

			// The content page takes whatever name is in the name box at this moment.
			pCreateProjectAddContent.projectNameToPreviewButton = CreateProject_ProjectName.Text;
			pCreateProjectAddContent.screenType = screenType;
			PageFrame.Navigate(pCreateProjectAddContent);
			whichPageNextButton = 1;
		}
	}

	private void ShowProjectScheduleBar()
	{
		HiddenAllBar();
		CreateProjectSchedulebar.Visibility = Visibility.Visible;
		PageFrame.Navigate(pCreateProjectScheduleSetting);
	}

	private void ShowAllScheduleBar()
	{
		HiddenAllBar();
		AllSchedulebar.Visibility = Visibility.Visible;
		PageFrame.Navigate(pAllSchedule);
	}

	private void ShowSettingsBar()
	{
		HiddenAllBar();
		ConfigSettingsbar.Visibility = Visibility.Visible;
		PageFrame.Navigate(pConfigSettings);
	}

	private void ShowTimeSlotBar()
	{
		HiddenAllBar();
		TimeslotSettingsbar.Visibility = Visibility.Visible;
		PageFrame.Navigate(pTimeSlotSetting);
	}

	#region MainWindow buttom event

	/// <summary>
	/// whereCalBtn is left as it is, normally 0, so Back from here leads to the project list.
	/// </summary>
	private void DateRange_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		ShowAllScheduleBar();
	}

	private void Settings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		ShowSettingsBar();
	}

	/// <summary>
	/// Each branch resets whereCalBtn to 0. Any other value leaves the view unchanged.
	/// </summary>
	private void AllScheduleBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		if (whereCalBtn == 0)
		{
			whereCalBtn = 0;
			ShowProjectListBar();
		}
		else if (whereCalBtn == 1)
		{
			whereCalBtn = 0;
			ShowProjectScheduleBar();
		}
		else if (whereCalBtn == 2)
		{
			whereCalBtn = 0;
			ShowTimeSlotBar();
		}
	}

	private void AllScheduleReflash_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		AllScheduleReFlash_delegate();
	}

	private void ConfigSettingsBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		ShowProjectListBar();
	}

	/// <summary>
	/// An edit in progress takes precedence over the step. Mode 3 is used for an edit, 0 for layout
	/// selection and 1 for content. With no step and no edit, nothing opens. The choice comes back
	/// through LeaveDialogLeaveButtonDelegate.
	/// </summary>
	private void CreateProjectBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		if (isProjectEditBtn)
		{
			new LeaveDialog
			{
				whichButtonClick = 3,
				whichChangeButton = tempChangeButton
			}.ShowDialog();
		}
		else if (whichCreateProjectEditButton == 1)
		{
			new LeaveDialog
			{
				whichButtonClick = 0,
				whichChangeButton = tempChangeButton
			}.ShowDialog();
		}
		else if (whichCreateProjectEditButton == 2)
		{
			new LeaveDialog
			{
				whichButtonClick = 1,
				whichChangeButton = tempChangeButton
			}.ShowDialog();
		}
	}

	/// <summary>
	/// From layout selection, Next moves to content, disables itself until the content callbacks
	/// enable it again, and creates the empty file named after the name box. From content, it shows
	/// the schedule step and raises the three events in this order.
	/// </summary>
	private void CreateProjectNext_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		if (whichPageNextButton == 0)
		{
			ShowCreateProjectBar(1);
			CreateProjectNext.IsEnabled = false;
			createFileFunction();
		}
		else if (whichPageNextButton == 1)
		{
			ShowProjectScheduleBar();
			noticeAddContentSendParameterDelegate(CreateProject_ProjectName.Text);
			tellScheduleEditBtnDelegate(isProjectEditBtn);
			saveColorCallbackDelegate();
		}
	}

	/// <summary>
	/// The name dialog gets the current name and the step, 1 or 2. With no step, wherePageNow keeps
	/// the dialog's own default. OK arrives in CreateProjectDialogOkButtonDelegate.
	/// </summary>
	private void CreateProjectEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		CreateProjectDialog createProjectDialog = new CreateProjectDialog();
		createProjectDialog.originalProjectName = CreateProject_ProjectName.Text;
		if (whichCreateProjectEditButton == 1)
		{
			createProjectDialog.wherePageNow = 1;
		}
		else if (whichCreateProjectEditButton == 2)
		{
			createProjectDialog.wherePageNow = 2;
		}

		createProjectDialog.ShowDialog();
	}

	/// <summary>
	/// The stored item lists go back to the content page by reference, and then the fields are
	/// nulled. isScheduleBackBtn stays true until a confirm, so a later rename moves the existing
	/// file.
	/// </summary>
	private void CreateProjectScheduleBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		isScheduleBackBtn = true;
		if (screenType == 1)
		{
			sendParameterBackToAddContentDelegate(CreateProject_ProjectName.Text, tempItem1, null);
		}
		else if (screenType == 2)
		{
			sendParameterBackToAddContentDelegate(CreateProject_ProjectName.Text, tempItem1, tempItem2);
		}

		tempItem1 = null;
		tempItem2 = null;
		ShowCreateProjectBar(1);
	}

	/// <summary>
	/// The JSON must be written before InitParameter, because InitParameter empties the templates,
	/// the items and tempPlayTimeItem that the writers read. For example, confirming project "A"
	/// writes A.txt, shows the list and then removes the edit backup temp__File.txt.
	/// </summary>
	private void CreateProjectScheduleConfirm_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		Console.WriteLine("CreateProjectScheduleConfirm_MouseLeftButtonDown");
		noticeScheduleSendParameterDelegate();
		if (screenType == 1)
		{
			txtJsonSingle(tempItem1);
		}
		else if (screenType == 2)
		{
			txtJsonDual(tempItem1, tempItem2);
		}

		InitParameter();
		ShowProjectListBar();
		deleteFileFunction("temp__File");
		isScheduleBackBtn = false;
		dualModelItemsClearDelegate();
	}

	/// <summary>
	/// Resets the step flags, the templates, the schedule and the item lists, and tells the pages
	/// to clear. screenType and isScheduleBackBtn are not touched here. Clear empties the very list
	/// objects received from the content page, not copies of them.
	/// </summary>
	private void InitParameter()
	{
		Console.WriteLine("InitParameter()");
		whichPageNextButton = 0;
		whichCreateProjectEditButton = 0;
		isProjectEditBtn = false;
		whereCalBtn = 0;
		tempChangeButton = 0;
		singleLayoutTemplate = "";
		dualLayoutTemplate1 = "";
		dualLayoutTemplate2 = "";
		if (screenType == 1)
		{
			tempItem1.Clear();
		}
		else if (screenType == 2)
		{
			tempItem1.Clear();
			tempItem2.Clear();
		}

		tempPlayTimeItem = null;
		clearSelectTemplateDelegate();
		clearAddContentDelegate();
	}

	/// <summary>
	/// For example, a 1216 x 900 window with a 1040-high work area gives 1200 x 900 for the grid,
	/// frame, mask and event. A height of 1100 would be capped to 1040. Widths of 16 or less are
	/// ignored.
	/// </summary>
	private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
	{
		Console.WriteLine("Window_SizeChanged");
		Console.WriteLine("W=" + Width);
		Console.WriteLine("H=" + Height);
		if (this.Width - 16.0 <= 0.0)
		{
			return;
		}

		double screenHeight = SystemParameters.WorkArea.Height;
		if (this.Height < screenHeight)
		{
			windowSizedDelegate(this.Width - 16.0, this.Height);
			MainWindowGrid.Width = this.Width - 16.0;
			MainWindowGrid.Height = this.Height;
			PageFrame.Width = this.Width - 16.0;
			PageFrame.Height = this.Height;
			Mask.Width = this.Width - 16.0;
			Mask.Height = this.Height;
		}
		else
		{
			windowSizedDelegate(this.Width - 16.0, screenHeight);
			MainWindowGrid.Width = this.Width - 16.0;
			MainWindowGrid.Height = screenHeight;
			PageFrame.Width = this.Width - 16.0;
			PageFrame.Height = screenHeight;
			Mask.Width = this.Width - 16.0;
			Mask.Height = screenHeight;
		}
	}

	private void Window_StateChanged(object sender, EventArgs e)
	{
		Console.WriteLine("Window_StateChanged =" + WindowState);
		// SystemInformation reports the primary monitor in device pixels. The values are turned to
		// strings here and parsed back below.
		string screenResolution = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.ToString();
		string screenWidth = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width.ToString();
		string screenHeight = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height.ToString();
		Console.WriteLine("螢幕解析度 :" + screenResolution + "\n Width = " + screenWidth + "\n Height = " + screenHeight);
		// The size before maximizing is kept in tempWidth/tempHeight, and the next other state
		// restores it once, if one has been kept. Width and Height are then forced to the primary
		// monitor's full pixel size, not the work area.
		if (WindowState.ToString() == "Maximized")
		{
			// For example, maximizing a 1280 x 720 window on a 1920 x 1080 monitor stores 1280 and
			// 720 and sets 1920 x 1080. The next normal state restores 1280 x 720 and sets
			// tempWidth to 0.
			tempWidth = Width;
			tempHeight = Height;
			Width = double.Parse(screenWidth);
			Height = double.Parse(screenHeight);
		}
		else if (tempWidth > 0)
		{
			Width = tempWidth;
			Height = tempHeight;
			tempWidth = 0;
		}
	}

	/// <summary>
	/// A single template alone is enough, while a dual layout needs both templates. For example,
	/// dual "16_9_H_0" with an empty second template disables Next unless a single template is also
	/// set.
	/// </summary>
	private void checkCreateProjectNextButtonEnable()
	{
		Console.WriteLine("single layout template = {0}", singleLayoutTemplate);
		Console.WriteLine("dualModelType1 = {0}, dualModelType2 = {1}", dualLayoutTemplate1, dualLayoutTemplate2);
		if (singleLayoutTemplate != null && singleLayoutTemplate != "")
		{
			CreateProjectNext.IsEnabled = true;
			return;
		}

		if (dualLayoutTemplate1 != null && dualLayoutTemplate2 != null && dualLayoutTemplate1 != "" && dualLayoutTemplate2 != "")
		{
			CreateProjectNext.IsEnabled = true;
			return;
		}

		CreateProjectNext.IsEnabled = false;
	}

	/// <summary>
	/// Makes the folder if needed and an empty file for the current name-box text if none exists.
	/// If an older name is given, that file is deleted, so a rename through this path leaves only
	/// an empty file under the new name. Failures are only logged.
	/// </summary>
	private void createFileFunction(string originalProjectName = "")
	{
		try
		{
			string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
			Console.WriteLine("folderPath = {0}", folderPath);
			if (!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}

			if (!File.Exists(folderPath + "/" + CreateProject_ProjectName.Text + ".txt"))
			{
				File.Create(folderPath + "/" + CreateProject_ProjectName.Text + ".txt").Dispose();
			}

			if (originalProjectName != "")
			{
				Console.WriteLine("folderPath originalProjectName = {0}", folderPath + "/" + originalProjectName + ".txt");
				if (File.Exists(folderPath + "/" + originalProjectName + ".txt"))
				{
					File.Delete(folderPath + "/" + originalProjectName + ".txt");
				}
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine("exception = {0}", ex);
		}
	}

	/// <summary>
	/// Does nothing when the old file is missing. For example, renaming "Lobby" to "Hall" turns
	/// "project_name": "Lobby" into "Hall" and moves Lobby.txt to Hall.txt. JsonConvert.ToString
	/// adds the quotes and escapes, and text with other spacing after the colon does not match.
	/// </summary>
	private void modifyFileFunction(string originalProjectName, string projectName)
	{
		string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
		string srcPath = folderPath + "\\" + originalProjectName + ".txt";
		string destPath = folderPath + "\\" + projectName + ".txt";
		try
		{
			if (File.Exists(srcPath))
			{
				string fileContent = File.ReadAllText(srcPath);
				// Only the project_name value is replaced, so the same text inside text content or
				// paths stays as it is. The file is rewritten before the move, so if the move fails
				// (for example, the destination exists) the old file keeps the new text.
				fileContent = fileContent.Replace("\"project_name\": " + JsonConvert.ToString(originalProjectName), "\"project_name\": " + JsonConvert.ToString(projectName));
				File.WriteAllText(srcPath, fileContent);
				File.Move(srcPath, destPath);
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine("exception = {0}", ex);
		}
	}

	/// <summary>
	/// File.Copy here does not overwrite. If temp__File.txt already exists, the exception is logged
	/// and the older backup is kept.
	/// </summary>
	private void copyFileFunction(string originalProjectName)
	{
		string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
		string srcPath = folderPath + "\\" + originalProjectName + ".txt";
		string destPath = folderPath + "\\temp__File.txt";
		try
		{
			if (File.Exists(srcPath))
			{
				File.Copy(srcPath, destPath);
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine("exception = {0}", ex);
		}
	}

	/// <summary>
	/// Puts the backup back under the name stored in its own project_name. A missing file, JSON
	/// that will not parse, or a missing key leaves the backup where it is. File.Move fails when
	/// the target exists, so callers delete the current project file first.
	/// </summary>
	private void renameFileFunction()
	{
		string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
		string srcPath = folderPath + "\\temp__File.txt";
		try
		{
			if (File.Exists(srcPath))
			{
				JObject jsonData = JObject.Parse(File.ReadAllText(srcPath));
				if (jsonData.ContainsKey("project_name"))
				{
					string projectName = jsonData["project_name"].Value<string>();
					string destPath = folderPath + "\\" + projectName + ".txt";
					File.Move(srcPath, destPath);
				}
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine("exception = {0}", ex);
		}
	}

	/// <summary>
	/// fileName is given without ".txt". A file that is absent is skipped, and failures are only
	/// logged.
	/// </summary>
	public void deleteFileFunction(string fileName)
	{
		try
		{
			string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
			if (File.Exists(folderPath + "/" + fileName + ".txt"))
			{
				File.Delete(folderPath + "/" + fileName + ".txt");
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine("exception = {0}", ex);
		}
	}

	/// <summary>
	/// Builds the content list for one screen. Type 0 becomes text, 1 media and 2 web, and an empty
	/// area becomes a -1 entry. One-area templates get one entry, and other templates get areas 0,
	/// 1 and 2 in order. For example, text, empty, and media with two files gives [text, none(-1),
	/// media{2 files}]. The result is wrapped with the name and schedule and written to the file.
	/// </summary>
	private void txtJsonSingle(List<ModelTypeItem> tempItem1)
	{
		Console.WriteLine("txtJsonSingle tempItem1 = {0}", tempItem1);
		List<JObject> list = new List<JObject>();
		if (singleLayoutTemplate == "16_9_H_0" || singleLayoutTemplate == "9_16_V_0" || singleLayoutTemplate == "4_3_H_0")
		{
			int type = tempItem1[0].ConentItem.type;
			switch (type)
			{
				case 0:
					list.Insert(0, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[0].ConentItem.TextContent, type: 0, textSize: tempItem1[0].ConentItem.TextSize, textColor: tempItem1[0].ConentItem.TextTextColor, bgColor: tempItem1[0].ConentItem.TextBackgroundColor,
						textAnimated: tempItem1[0].ConentItem.TextAnimated, textSpeed: tempItem1[0].ConentItem.TextSpeed));
					break;
				case 1:
				{
					JArray mediaArray = new JArray();
					for (int i = 0; i < tempItem1[0].ConentItem.MediaContent.Count(); i++)
					{
						// Each media file adds its hashed name, path and size, in list order.
						mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[0].ConentItem.MediaContent[i].file_md5_name, tempItem1[0].ConentItem.MediaContent[i].file_path, tempItem1[0].ConentItem.MediaContent[i].file_size));
					}

					list.Insert(0, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[0].ConentItem.MediaAnimated, mediaSpeed: tempItem1[0].ConentItem.MediaSpeed, mute: tempItem1[0].ConentItem.MediaMute, media_content: mediaArray));
					break;
				}
				case 2:
					list.Insert(0, LayoutContentItem.changeToJSON_Web(2, tempItem1[0].ConentItem.WebContent));
					break;
			}
		}
		else
		{
			if (tempItem1[0].ConentItem != null)
			{
				int type = tempItem1[0].ConentItem.type;
				switch (type)
				{
					case 0:
						list.Insert(0, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[0].ConentItem.TextContent, type: 0, textSize: tempItem1[0].ConentItem.TextSize, textColor: tempItem1[0].ConentItem.TextTextColor, bgColor: tempItem1[0].ConentItem.TextBackgroundColor,
							textAnimated: tempItem1[0].ConentItem.TextAnimated, textSpeed: tempItem1[0].ConentItem.TextSpeed));
						break;
					case 1:
					{
						JArray mediaArray = new JArray();
						for (int i = 0; i < tempItem1[0].ConentItem.MediaContent.Count(); i++)
						{
							mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[0].ConentItem.MediaContent[i].file_md5_name, tempItem1[0].ConentItem.MediaContent[i].file_path, tempItem1[0].ConentItem.MediaContent[i].file_size));
						}

						list.Insert(0, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[0].ConentItem.MediaAnimated, mediaSpeed: tempItem1[0].ConentItem.MediaSpeed, mute: tempItem1[0].ConentItem.MediaMute, media_content: mediaArray));
						break;
					}
					case 2:
						list.Insert(0, LayoutContentItem.changeToJSON_Web(2, tempItem1[0].ConentItem.WebContent));
						break;
				}
			}
			else
			{
				list.Insert(0, LayoutContentItem.changeToJSON_None(-1));
			}

			if (tempItem1[1].ConentItem != null)
			{
				int type = tempItem1[1].ConentItem.type;
				switch (type)
				{
					case 0:
						list.Insert(1, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[1].ConentItem.TextContent, type: 0, textSize: tempItem1[1].ConentItem.TextSize, textColor: tempItem1[1].ConentItem.TextTextColor, bgColor: tempItem1[1].ConentItem.TextBackgroundColor,
							textAnimated: tempItem1[1].ConentItem.TextAnimated, textSpeed: tempItem1[1].ConentItem.TextSpeed));
						break;
					case 1:
					{
						JArray mediaArray = new JArray();
						for (int i = 0; i < tempItem1[1].ConentItem.MediaContent.Count(); i++)
						{
							mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[1].ConentItem.MediaContent[i].file_md5_name, tempItem1[1].ConentItem.MediaContent[i].file_path, tempItem1[1].ConentItem.MediaContent[i].file_size));
						}

						list.Insert(1, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[1].ConentItem.MediaAnimated, mediaSpeed: tempItem1[1].ConentItem.MediaSpeed, mute: tempItem1[1].ConentItem.MediaMute, media_content: mediaArray));
						break;
					}
					case 2:
						list.Insert(1, LayoutContentItem.changeToJSON_Web(2, tempItem1[1].ConentItem.WebContent));
						break;
				}
			}
			else
			{
				list.Insert(1, LayoutContentItem.changeToJSON_None(-1));
			}

			if (tempItem1[2].ConentItem != null)
			{
				int type = tempItem1[2].ConentItem.type;
				switch (type)
				{
					case 0:
						list.Insert(2, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[2].ConentItem.TextContent, type: 0, textSize: tempItem1[2].ConentItem.TextSize, textColor: tempItem1[2].ConentItem.TextTextColor, bgColor: tempItem1[2].ConentItem.TextBackgroundColor,
							textAnimated: tempItem1[2].ConentItem.TextAnimated, textSpeed: tempItem1[2].ConentItem.TextSpeed));
						break;
					case 1:
					{
						JArray mediaArray = new JArray();
						for (int i = 0; i < tempItem1[2].ConentItem.MediaContent.Count(); i++)
						{
							mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[2].ConentItem.MediaContent[i].file_md5_name, tempItem1[2].ConentItem.MediaContent[i].file_path, tempItem1[2].ConentItem.MediaContent[i].file_size));
						}

						list.Insert(2, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[2].ConentItem.MediaAnimated, mediaSpeed: tempItem1[2].ConentItem.MediaSpeed, mute: tempItem1[2].ConentItem.MediaMute, media_content: mediaArray));
						break;
					}
					case 2:
						list.Insert(2, LayoutContentItem.changeToJSON_Web(2, tempItem1[2].ConentItem.WebContent));
						break;
				}
			}
			else
			{
				list.Insert(2, LayoutContentItem.changeToJSON_None(-1));
			}
		}

		// Writes only if the project file already exists; see writeToTheFile.
		writeToTheFile(ProjectItem.changeSingleJSON(projectName: CreateProject_ProjectName.Text, screen_content: ScreenItem.changeToJSON(singleLayoutTemplate, list), tempPlayTimeItem));
	}

	/// <summary>
	/// Each screen is built with the same area rules as txtJsonSingle. A screen with an empty item
	/// list always gets three -1 entries, whatever its template. The screen1 and screen2 arguments
	/// below are named, so their order in the call does not matter.
	/// </summary>
	private void txtJsonDual(List<ModelTypeItem> tempItem1, List<ModelTypeItem> tempItem2)
	{
		Console.WriteLine("txtJsonDual tempItem1 = {0}, tempItem2 = {1}", tempItem1, tempItem2);
		List<JObject> screen1List = new List<JObject>();
		List<JObject> screen2List;
		if (tempItem1.Count != 0)
		{
			if (dualLayoutTemplate1 == "16_9_H_0" || dualLayoutTemplate1 == "9_16_V_0" || dualLayoutTemplate1 == "4_3_H_0")
			{
				// A screen never filled is read back with no content in its one area.
				int type = tempItem1[0].ConentItem == null ? -1 : tempItem1[0].ConentItem.type;
				switch (type)
				{
					case -1:
						screen1List.Insert(0, LayoutContentItem.changeToJSON_None(-1));
						break;
					case 0:
						screen1List.Insert(0, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[0].ConentItem.TextContent, type: 0, textSize: tempItem1[0].ConentItem.TextSize, textColor: tempItem1[0].ConentItem.TextTextColor, bgColor: tempItem1[0].ConentItem.TextBackgroundColor,
							textAnimated: tempItem1[0].ConentItem.TextAnimated, textSpeed: tempItem1[0].ConentItem.TextSpeed));
						break;
					case 1:
					{
						JArray mediaArray = new JArray();
						for (int i = 0; i < tempItem1[0].ConentItem.MediaContent.Count(); i++)
						{
							mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[0].ConentItem.MediaContent[i].file_md5_name, tempItem1[0].ConentItem.MediaContent[i].file_path, tempItem1[0].ConentItem.MediaContent[i].file_size));
						}

						screen1List.Insert(0, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[0].ConentItem.MediaAnimated, mediaSpeed: tempItem1[0].ConentItem.MediaSpeed, mute: tempItem1[0].ConentItem.MediaMute, media_content: mediaArray));
						break;
					}
					case 2:
						screen1List.Insert(0, LayoutContentItem.changeToJSON_Web(2, tempItem1[0].ConentItem.WebContent));
						break;
				}
			}
			else
			{
				if (tempItem1[0].ConentItem != null)
				{
					int type = tempItem1[0].ConentItem.type;
					switch (type)
					{
						case 0:
							screen1List.Insert(0, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[0].ConentItem.TextContent, type: 0, textSize: tempItem1[0].ConentItem.TextSize, textColor: tempItem1[0].ConentItem.TextTextColor, bgColor: tempItem1[0].ConentItem.TextBackgroundColor,
								textAnimated: tempItem1[0].ConentItem.TextAnimated, textSpeed: tempItem1[0].ConentItem.TextSpeed));
							break;
						case 1:
						{
							JArray mediaArray = new JArray();
							for (int i = 0; i < tempItem1[0].ConentItem.MediaContent.Count(); i++)
							{
								mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[0].ConentItem.MediaContent[i].file_md5_name, tempItem1[0].ConentItem.MediaContent[i].file_path, tempItem1[0].ConentItem.MediaContent[i].file_size));
							}

							screen1List.Insert(0, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[0].ConentItem.MediaAnimated, mediaSpeed: tempItem1[0].ConentItem.MediaSpeed, mute: tempItem1[0].ConentItem.MediaMute, media_content: mediaArray));
							break;
						}
						case 2:
							screen1List.Insert(0, LayoutContentItem.changeToJSON_Web(2, tempItem1[0].ConentItem.WebContent));
							break;
					}
				}
				else
				{
					screen1List.Insert(0, LayoutContentItem.changeToJSON_None(-1));
				}

				if (tempItem1[1].ConentItem != null)
				{
					int type = tempItem1[1].ConentItem.type;
					switch (type)
					{
						case 0:
							screen1List.Insert(1, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[1].ConentItem.TextContent, type: 0, textSize: tempItem1[1].ConentItem.TextSize, textColor: tempItem1[1].ConentItem.TextTextColor, bgColor: tempItem1[1].ConentItem.TextBackgroundColor,
								textAnimated: tempItem1[1].ConentItem.TextAnimated, textSpeed: tempItem1[1].ConentItem.TextSpeed));
							break;
						case 1:
						{
							JArray mediaArray = new JArray();
							for (int i = 0; i < tempItem1[1].ConentItem.MediaContent.Count(); i++)
							{
								mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[1].ConentItem.MediaContent[i].file_md5_name, tempItem1[1].ConentItem.MediaContent[i].file_path, tempItem1[1].ConentItem.MediaContent[i].file_size));
							}

							screen1List.Insert(1, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[1].ConentItem.MediaAnimated, mediaSpeed: tempItem1[1].ConentItem.MediaSpeed, mute: tempItem1[1].ConentItem.MediaMute, media_content: mediaArray));
							break;
						}
						case 2:
							screen1List.Insert(1, LayoutContentItem.changeToJSON_Web(2, tempItem1[1].ConentItem.WebContent));
							break;
					}
				}
				else
				{
					screen1List.Insert(1, LayoutContentItem.changeToJSON_None(-1));
				}

				if (tempItem1[2].ConentItem != null)
				{
					int type = tempItem1[2].ConentItem.type;
					switch (type)
					{
						case 0:
							screen1List.Insert(2, LayoutContentItem.changeToJSON_Text(textContent: tempItem1[2].ConentItem.TextContent, type: 0, textSize: tempItem1[2].ConentItem.TextSize, textColor: tempItem1[2].ConentItem.TextTextColor, bgColor: tempItem1[2].ConentItem.TextBackgroundColor,
								textAnimated: tempItem1[2].ConentItem.TextAnimated, textSpeed: tempItem1[2].ConentItem.TextSpeed));
							break;
						case 1:
						{
							JArray mediaArray = new JArray();
							for (int i = 0; i < tempItem1[2].ConentItem.MediaContent.Count(); i++)
							{
								mediaArray.Add(MediaFileItem.changeToJSON(tempItem1[2].ConentItem.MediaContent[i].file_md5_name, tempItem1[2].ConentItem.MediaContent[i].file_path, tempItem1[2].ConentItem.MediaContent[i].file_size));
							}

							screen1List.Insert(2, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem1[2].ConentItem.MediaAnimated, mediaSpeed: tempItem1[2].ConentItem.MediaSpeed, mute: tempItem1[2].ConentItem.MediaMute, media_content: mediaArray));
							break;
						}
						case 2:
							screen1List.Insert(2, LayoutContentItem.changeToJSON_Web(2, tempItem1[2].ConentItem.WebContent));
							break;
					}
				}
				else
				{
					screen1List.Insert(2, LayoutContentItem.changeToJSON_None(-1));
				}
			}
		}
		else
		{
			// Screen 1 was never filled, so three empty areas are written.
			screen1List.Insert(0, LayoutContentItem.changeToJSON_None(-1));
			screen1List.Insert(1, LayoutContentItem.changeToJSON_None(-1));
			screen1List.Insert(2, LayoutContentItem.changeToJSON_None(-1));
		}

		screen2List = new List<JObject>();
		if (tempItem2.Count != 0)
		{
			if (dualLayoutTemplate2 == "16_9_H_0" || dualLayoutTemplate2 == "9_16_V_0" || dualLayoutTemplate2 == "4_3_H_0")
			{
				// A screen never filled is read back with no content in its one area.
				int type = tempItem2[0].ConentItem == null ? -1 : tempItem2[0].ConentItem.type;
				switch (type)
				{
					case -1:
						screen2List.Insert(0, LayoutContentItem.changeToJSON_None(-1));
						break;
					case 0:
						screen2List.Insert(0, LayoutContentItem.changeToJSON_Text(textContent: tempItem2[0].ConentItem.TextContent, type: 0, textSize: tempItem2[0].ConentItem.TextSize, textColor: tempItem2[0].ConentItem.TextTextColor, bgColor: tempItem2[0].ConentItem.TextBackgroundColor,
							textAnimated: tempItem2[0].ConentItem.TextAnimated, textSpeed: tempItem2[0].ConentItem.TextSpeed));
						break;
					case 1:
					{
						JArray mediaArray = new JArray();
						for (int i = 0; i < tempItem2[0].ConentItem.MediaContent.Count(); i++)
						{
							mediaArray.Add(MediaFileItem.changeToJSON(tempItem2[0].ConentItem.MediaContent[i].file_md5_name, tempItem2[0].ConentItem.MediaContent[i].file_path, tempItem2[0].ConentItem.MediaContent[i].file_size));
						}

						screen2List.Insert(0, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem2[0].ConentItem.MediaAnimated, mediaSpeed: tempItem2[0].ConentItem.MediaSpeed, mute: tempItem2[0].ConentItem.MediaMute, media_content: mediaArray));
						break;
					}
					case 2:
						screen2List.Insert(0, LayoutContentItem.changeToJSON_Web(2, tempItem2[0].ConentItem.WebContent));
						break;
				}
			}
			else
			{
				if (tempItem2[0].ConentItem != null)
				{
					int type = tempItem2[0].ConentItem.type;
					switch (type)
					{
						case 0:
							screen2List.Insert(0, LayoutContentItem.changeToJSON_Text(textContent: tempItem2[0].ConentItem.TextContent, type: 0, textSize: tempItem2[0].ConentItem.TextSize, textColor: tempItem2[0].ConentItem.TextTextColor, bgColor: tempItem2[0].ConentItem.TextBackgroundColor,
								textAnimated: tempItem2[0].ConentItem.TextAnimated, textSpeed: tempItem2[0].ConentItem.TextSpeed));
							break;
						case 1:
						{
							JArray mediaArray = new JArray();
							for (int i = 0; i < tempItem2[0].ConentItem.MediaContent.Count(); i++)
							{
								mediaArray.Add(MediaFileItem.changeToJSON(tempItem2[0].ConentItem.MediaContent[i].file_md5_name, tempItem2[0].ConentItem.MediaContent[i].file_path, tempItem2[0].ConentItem.MediaContent[i].file_size));
							}

							screen2List.Insert(0, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem2[0].ConentItem.MediaAnimated, mediaSpeed: tempItem2[0].ConentItem.MediaSpeed, mute: tempItem2[0].ConentItem.MediaMute, media_content: mediaArray));
							break;
						}
						case 2:
							screen2List.Insert(0, LayoutContentItem.changeToJSON_Web(2, tempItem2[0].ConentItem.WebContent));
							break;
					}
				}
				else
				{
					screen2List.Insert(0, LayoutContentItem.changeToJSON_None(-1));
				}

				if (tempItem2[1].ConentItem != null)
				{
					int type = tempItem2[1].ConentItem.type;
					switch (type)
					{
						case 0:
							screen2List.Insert(1, LayoutContentItem.changeToJSON_Text(textContent: tempItem2[1].ConentItem.TextContent, type: 0, textSize: tempItem2[1].ConentItem.TextSize, textColor: tempItem2[1].ConentItem.TextTextColor, bgColor: tempItem2[1].ConentItem.TextBackgroundColor,
								textAnimated: tempItem2[1].ConentItem.TextAnimated, textSpeed: tempItem2[1].ConentItem.TextSpeed));
							break;
						case 1:
						{
							JArray mediaArray = new JArray();
							for (int i = 0; i < tempItem2[1].ConentItem.MediaContent.Count(); i++)
							{
								mediaArray.Add(MediaFileItem.changeToJSON(tempItem2[1].ConentItem.MediaContent[i].file_md5_name, tempItem2[1].ConentItem.MediaContent[i].file_path, tempItem2[1].ConentItem.MediaContent[i].file_size));
							}

							screen2List.Insert(1, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem2[1].ConentItem.MediaAnimated, mediaSpeed: tempItem2[1].ConentItem.MediaSpeed, mute: tempItem2[1].ConentItem.MediaMute, media_content: mediaArray));
							break;
						}
						case 2:
							screen2List.Insert(1, LayoutContentItem.changeToJSON_Web(2, tempItem2[1].ConentItem.WebContent));
							break;
					}
				}
				else
				{
					screen2List.Insert(1, LayoutContentItem.changeToJSON_None(-1));
				}

				if (tempItem2[2].ConentItem != null)
				{
					int type = tempItem2[2].ConentItem.type;
					switch (type)
					{
						case 0:
							screen2List.Insert(2, LayoutContentItem.changeToJSON_Text(textContent: tempItem2[2].ConentItem.TextContent, type: 0, textSize: tempItem2[2].ConentItem.TextSize, textColor: tempItem2[2].ConentItem.TextTextColor, bgColor: tempItem2[2].ConentItem.TextBackgroundColor,
								textAnimated: tempItem2[2].ConentItem.TextAnimated, textSpeed: tempItem2[2].ConentItem.TextSpeed));
							break;
						case 1:
						{
							JArray mediaArray = new JArray();
							for (int i = 0; i < tempItem2[2].ConentItem.MediaContent.Count(); i++)
							{
								mediaArray.Add(MediaFileItem.changeToJSON(tempItem2[2].ConentItem.MediaContent[i].file_md5_name, tempItem2[2].ConentItem.MediaContent[i].file_path, tempItem2[2].ConentItem.MediaContent[i].file_size));
							}

							screen2List.Insert(2, LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: tempItem2[2].ConentItem.MediaAnimated, mediaSpeed: tempItem2[2].ConentItem.MediaSpeed, mute: tempItem2[2].ConentItem.MediaMute, media_content: mediaArray));
							break;
						}
						case 2:
							screen2List.Insert(2, LayoutContentItem.changeToJSON_Web(2, tempItem2[2].ConentItem.WebContent));
							break;
					}
				}
				else
				{
					screen2List.Insert(2, LayoutContentItem.changeToJSON_None(-1));
				}
			}
		}
		else
		{
			// Screen 2 was never filled, so three empty areas are written.
			screen2List.Insert(0, LayoutContentItem.changeToJSON_None(-1));
			screen2List.Insert(1, LayoutContentItem.changeToJSON_None(-1));
			screen2List.Insert(2, LayoutContentItem.changeToJSON_None(-1));
		}

		writeToTheFile(ProjectItem.changeDualJSON(projectName: CreateProject_ProjectName.Text, screen2_content: ScreenItem.changeToJSON(dualLayoutTemplate2, screen2List), screen1_content: ScreenItem.changeToJSON(dualLayoutTemplate1, screen1List), tempPlayTimeItem));
	}

	/// <summary>
	/// The name-box text picks the file. The content is written only if that file exists, which the
	/// Next step or an existing project provides; otherwise it is discarded after a log line.
	/// </summary>
	private void writeToTheFile(string content)
	{
		Console.WriteLine("MainWindow writeToTheFile");
		string folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
		Console.WriteLine("folderPath = {0}", folderPath);
		string filePath = folderPath + "\\" + CreateProject_ProjectName.Text + ".txt";
		Console.WriteLine("filePath = {0}", filePath);
		try
		{
			if (File.Exists(filePath))
			{
				Console.WriteLine("(File.Exists---------------------------------------");
				File.WriteAllText(filePath, content);
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine("exception = {0}", ex);
		}
	}

	#endregion

	#region CreateProjectbarFunction

	/// <summary>
	/// The name box and content page are updated first. Steps 0 and 1 go to layout selection, where
	/// no file exists yet. On the content step, an edit or a return from the schedule step moves
	/// the existing file. Otherwise createFileFunction makes an empty new-name file and removes the
	/// old one.
	/// </summary>
	private void CreateProjectDialogOkButtonDelegate(string originalProjectName, string projectName, int wherePageNow)
	{
		CreateProject_ProjectName.Text = projectName;
		tellAddContentNameChangedDelegate(projectName);
		if (wherePageNow == 0 || wherePageNow == 1)
		{
			ShowCreateProjectBar(0);
		}
		else if (wherePageNow == 2)
		{
			if (isProjectEditBtn)
			{
				Console.WriteLine("isProjectEditBtn = {0}", isProjectEditBtn);
				modifyFileFunction(originalProjectName, projectName);
			}
			else
			{
				Console.WriteLine("isProjectEditBtn = {0}", isProjectEditBtn);
				if (isScheduleBackBtn)
				{
					Console.WriteLine("isScheduleBackBtn = {0}", isScheduleBackBtn);
					modifyFileFunction(originalProjectName, projectName);
				}
				else
				{
					Console.WriteLine("isScheduleBackBtn = {0}", isScheduleBackBtn);
					createFileFunction(originalProjectName);
				}
			}
		}
	}

	private void ReceiveScreenTypeDelegate(int type)
	{
		Console.WriteLine("ReceiveScreenTypeDelegate type = {0}", type);
		screenType = type;
	}

	/// <summary>
	/// The edit flags and step are set before the content bar is shown. The file is copied to
	/// temp__File.txt before anything changes it, so that leaving or closing can restore it.
	/// </summary>
	private void ProjectEditDelegate(string project_name, int screen_type)
	{
		Console.WriteLine("ProjectEditDelegate project_name = {0}, screen_type = {1}", project_name, screen_type);
		isProjectEditBtn = true;
		screenType = screen_type;
		whichCreateProjectEditButton = 2;
		whichPageNextButton = 1;
		ShowCreateProjectBar(1);
		copyFileFunction(project_name);
		CreateProject_ProjectName.Text = project_name;
		projectEditToAddContentDelegate(project_name, screen_type);
	}

	/// <summary>
	/// Stores the single template and rechecks whether Next may be enabled.
	/// </summary>
	private void ReceiveLayoutTemplateDelegate(string type)
	{
		Console.WriteLine("ReceiveLayoutTemplateDelegate = {0}", type);
		singleLayoutTemplate = type;
		checkCreateProjectNextButtonEnable();
	}

	/// <summary>
	/// Stores both dual templates and rechecks Next.
	/// </summary>
	private void DualReceiveLayoutTemplateDelegate(string type, string type2)
	{
		Console.WriteLine("DualReceiveLayoutTemplate1 = {0}, DualReceiveLayoutTemplate2 = {1}", type, type2);
		dualLayoutTemplate1 = type;
		dualLayoutTemplate2 = type2;
		checkCreateProjectNextButtonEnable();
	}

	/// <summary>
	/// Two non-empty values mark a dual layout; anything else is treated as single. For example,
	/// ("16_9_H_0", "") sets only singleLayoutTemplate.
	/// </summary>
	private void UpdateLayoutTemplateForEditBtnDelegate(string type1, string type2)
	{
		Console.WriteLine("UpdateLayoutTemplateForEditBtnDelegate type1 = {0}, type2 = {1}", type1, type2);
		if (type1 != "" && type2 != "")
		{
			dualLayoutTemplate1 = type1;
			dualLayoutTemplate2 = type2;
		}
		else
		{
			singleLayoutTemplate = type1;
		}
	}

	/// <summary>
	/// Called by the content page when it edits; true enables Next and false disables it.
	/// </summary>
	private void CreateProjectbarNextBtnForEditBtnDelegate(bool isEdit)
	{
		Console.WriteLine("CreateProjectbarNextBtnForEditBtnDelegate");
		if (isEdit)
		{
			CreateProjectNext.IsEnabled = true;
		}
		else
		{
			CreateProjectNext.IsEnabled = false;
		}
	}

	/// <summary>
	/// Any non-empty text enables Next, and an empty string disables it.
	/// </summary>
	private void CreateProjectbarNextButtonDelegate(string text)
	{
		Console.WriteLine("CreateProjectbarNextButtonDelegate");
		if (text != "")
		{
			CreateProjectNext.IsEnabled = true;
		}
		else
		{
			CreateProjectNext.IsEnabled = false;
		}
	}

	/// <summary>
	/// At least one media file on either screen enables Next. For example, counts 0 and 3 enable
	/// it, and 0 and 0 disable it.
	/// </summary>
	private void CreateProjectbarNextButtonMediaDelegate(int count1, int count2)
	{
		Console.WriteLine("CreateProjectbarNextButtonMediaDelegate");
		if (count1 > 0 || count2 > 0)
		{
			CreateProjectNext.IsEnabled = true;
		}
		else
		{
			CreateProjectNext.IsEnabled = false;
		}
	}

	/// <summary>
	/// The lists are stored by reference, so later changes by the content page show up in tempItem1
	/// and tempItem2.
	/// </summary>
	private void AddContentParameterDelegate(string projectName, List<ModelTypeItem> item1, List<ModelTypeItem> item2)
	{
		CreateProject_ProjectName.Text = projectName;
		Console.WriteLine("AddContentParameterDelegate: projectName = {0}, item1 = {1}, item2 = {2}", projectName, item1, item2);
		tempItem1 = item1;
		tempItem2 = item2;
	}

	/// <summary>
	/// Stores the schedule that the project file will embed on confirm.
	/// </summary>
	private void ScheduleParameterDelegate(JObject item)
	{
		Console.WriteLine("ScheduleParameterDelegate: item = {0}", item);
		tempPlayTimeItem = item;
	}

	/// <summary>
	/// 0 leaves layout selection, 1 leaves content, 2 goes back to layout selection and 3 leaves an
	/// edit. Every case deletes the current name's file, and case 3 then restores the backup. Cases
	/// 0, 1 and 3 set screenType to -1, while case 2 keeps it. Dual projects also clear their
	/// items. Any screenType other than 1 or 2 changes only the flags.
	/// </summary>
	private void LeaveDialogLeaveButtonDelegate(int model, int whichBtn)
	{
		Console.WriteLine("LeaveDialogLeaveButtonDelegate");
		whichPageNextButton = 0;
		// Leaving for the project list (every case but 2, the layout change) ends an edit.
		if (whichBtn != 2)
		{
			isProjectEditBtn = false;
		}
		if (screenType == 1)
		{
			tempChangeButton = model;
			switch (whichBtn)
			{
				case 0:
					screenType = -1;
					clearSelectTemplateDelegate();
					ShowProjectListBar();
					deleteFileFunction(CreateProject_ProjectName.Text);
					break;
				case 1:
					screenType = -1;
					clearSelectTemplateDelegate();
					clearAddContentDelegate();
					ShowProjectListBar();
					deleteFileFunction(CreateProject_ProjectName.Text);
					break;
				case 2:
					clearSelectTemplateDelegate();
					clearAddContentDelegate();
					ShowCreateProjectBar(0);
					deleteFileFunction(CreateProject_ProjectName.Text);
					break;
				case 3:
					screenType = -1;
					clearSelectTemplateDelegate();
					clearAddContentDelegate();
					ShowProjectListBar();
					deleteFileFunction(CreateProject_ProjectName.Text);
					renameFileFunction();
					break;
			}
		}
		else if (screenType == 2)
		{
			tempChangeButton = model;
			switch (whichBtn)
			{
				case 0:
					screenType = -1;
					dualModelItemsClearDelegate();
					clearSelectTemplateDelegate();
					ShowProjectListBar();
					deleteFileFunction(CreateProject_ProjectName.Text);
					break;
				case 1:
					screenType = -1;
					dualModelItemsClearDelegate();
					clearSelectTemplateDelegate();
					clearAddContentDelegate();
					ShowProjectListBar();
					deleteFileFunction(CreateProject_ProjectName.Text);
					break;
				case 2:
					dualModelItemsClearDelegate();
					clearSelectTemplateDelegate();
					clearAddContentDelegate();
					ShowCreateProjectBar(0);
					deleteFileFunction(CreateProject_ProjectName.Text);
					break;
				case 3:
					screenType = -1;
					dualModelItemsClearDelegate();
					clearSelectTemplateDelegate();
					clearAddContentDelegate();
					ShowProjectListBar();
					deleteFileFunction(CreateProject_ProjectName.Text);
					renameFileFunction();
					break;
			}
		}
	}

	/// <summary>
	/// whichBtn becomes the view that All Schedule's Back returns to.
	/// </summary>
	private void ShowAllScheduleDelegate(int whichBtn)
	{
		Console.WriteLine("ShowAllScheduleDelegate whichBtn = {0}", whichBtn);
		whereCalBtn = whichBtn;
		ShowAllScheduleBar();
	}

	/// <summary>
	/// Mirrors the schedule page's validity on the Confirm button.
	/// </summary>
	private void MainWindowConfirmButtonDelegate(bool checkEnabled)
	{
		Console.WriteLine("MainWindowConfirmButtonDelegate checkEnabled = {0}", checkEnabled);
		if (checkEnabled)
		{
			CreateProjectScheduleConfirm.IsEnabled = true;
		}
		else
		{
			CreateProjectScheduleConfirm.IsEnabled = false;
		}
	}

	/// <summary>
	/// Mirrors the time-slot page's validity on its Confirm button.
	/// </summary>
	private void MainWindowTimeSlotConfirmButtonDelegate(bool checkEnabled)
	{
		Console.WriteLine("MainWindowTimeSlotConfirmButtonDelegate checkEnabled = {0}", checkEnabled);
		if (checkEnabled)
		{
			TimeslotSettingsScheduleConfirm.IsEnabled = true;
		}
		else
		{
			TimeslotSettingsScheduleConfirm.IsEnabled = false;
		}
	}

	#endregion

	#region SettingsbarFunction

	/// <summary>
	/// Reads the settings row. If it exists, the UUID, language and four colors are taken from it;
	/// otherwise first-run values are created. The language is applied in both cases.
	/// </summary>
	private void InitSettingDB()
	{
		JObject settings = new JObject();
		settings = mSQLiteDataBase.SearchSettingTable();
		if (settings != null)
		{
			// Keys read here: UUID, languagecode and historycolor1 to historycolor4.
			UUID = settings["UUID"].ToString();
			languageCode = settings["languagecode"].ToString();
			color1 = settings["historycolor1"].ToString();
			color2 = settings["historycolor2"].ToString();
			color3 = settings["historycolor3"].ToString();
			color4 = settings["historycolor4"].ToString();
			Console.WriteLine("InitSettingDB = " + settings);
		}
		else
		{
			Console.WriteLine();
			// On first run the current culture's language is stored in SetLanguage's codes (the
			// full lower-case name for Chinese, such as "zh-tw", else two letters, such as "de").
			// It is saved to the database together with a new UUID and four empty history colors.
			languageCode = Thread.CurrentThread.CurrentCulture.Name.StartsWith("zh") ? Thread.CurrentThread.CurrentCulture.Name.ToLower() : Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
			UUID = Guid.NewGuid().ToString();
			mSQLiteDataBase.AddSettings(UUID, languageCode, string.Empty, string.Empty, string.Empty, string.Empty);
		}

		SetLanguage(languageCode);
	}

	/// <summary>
	/// Asks the settings page to reload through ConfigSettingReFlash_delegate.
	/// </summary>
	private void ConfigSettingsReflash_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		ConfigSettingReFlash_delegate();
	}

	/// <summary>
	/// The new choice takes effect in SelectLanguageDialog_DialogDismiss_delegate.
	/// </summary>
	private void ConfigSettingsLanguage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		SelectLanguageDialog selectLanguageDialog = new SelectLanguageDialog();
		selectLanguageDialog.ShowDialog();
	}

	#endregion

	#region TimeSlotbarFunction

	/// <summary>
	/// Leaves the time-slot page without asking the page for its schedule.
	/// </summary>
	private void TimeslotSettingsScheduleBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		ShowSettingsBar();
	}

	/// <summary>
	/// Asks the time-slot page for its schedule through GetTimeSlotschedule_delegate.
	/// </summary>
	private void TimeslotSettingsScheduleConfirm_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		GetTimeSlotschedule_delegate();
	}

	#endregion

	#region ProjectListBar

	/// <summary>
	/// Opens the time-slot page when the settings page asks for a new slot.
	/// </summary>
	private void ConfigSettings_AddTimeSlot_delegate()
	{
		ShowTimeSlotBar();
	}

	#endregion


	#region delegate function

	/// <summary>
	/// Modal, so it blocks the calling code until it is dismissed.
	/// </summary>
	private void UnableToConnect_delegate()
	{
		UnableConnectDialog unableConnectDialog = new UnableConnectDialog();
		unableConnectDialog.ShowDialog();
	}

	/// <summary>
	/// Modal, shown when a config send reports that it could not save.
	/// </summary>
	private void UnableToSave_delegate()
	{
		UnableSaveDialog unableSaveDialog = new UnableSaveDialog();
		unableSaveDialog.ShowDialog();
	}

	/// <summary>
	/// true keeps the window open and false lets Window_Closing finish the close.
	/// </summary>
	private void CloseWindow_delegate(bool result)
	{
		ClosingWindowResult = result;
	}

	#endregion
}
