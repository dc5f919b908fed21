/*
 * Callbacks for the content-setup page that keep per-zone content lists in step with the user and
 * with the main window. modelItems serves the single-display layout, and dualModelItems1 and
 * dualModelItems2 serve the first and second display of the dual layout; each is indexed by zone
 * minus one. Picking or deleting content rewrites one slot and turns the matching preview button
 * on or off. The lists are handed to sendParameterToMainWindowDelegate and later taken back from
 * the other page, according to screenType. A separate path keeps a most-recent-first history of up
 * to four text/background colour pairs in MainWindow's static slots and stores it through the
 * SQLite helper.
 */
using DSCreatorDuo.EntityItem;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using Point = System.Windows.Point;

namespace DSCreatorDuo.AllPage
{
	/// <summary>
	/// CreateProjectAddContent.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class CreateProjectAddContent : Page
	{
		/// <summary>
		/// addBtn picks the list (0 modelItems, 1 dualModelItems1, 2 dualModelItems2), zone 1 to 3
		/// picks index 0 to 2, and contentType 0, 1 or 2 picks text, media or web. For example,
		/// addBtn 2, zone 3, contentType 1 puts a new media item into dualModelItems2[2] and opens
		/// the media editor. The chosen list must already hold at least zone entries, or the List
		/// indexer throws.
		/// </summary>
		private void SelectButtonDelegate(int addBtn, int zone, int contentType, string contentTitle)
		{
			// contentTitle is only logged; no branch below reads it.
			Console.WriteLine("addBtn = {0}, zone = {1}, contentType = {2}, contentTitle = {3}", addBtn, zone, contentType, contentTitle);

			if (addBtn == 0) // 싱글 모니터(HDMI 1)의 경우
			{
				// The button is enabled before zone and contentType are checked, so an
				// unrecognised zone or type still enables preview without storing anything.
				previewButton.IsEnabled = true;

				// ModelItmes에 컨텐츠 저장해줌
				if (zone == 1)
				{
					if (contentType == 0)       // TEXT
					{
						// Each pick replaces whatever the zone held with a fresh item carrying
						// default settings. The text defaults here are repeated in all nine text
						// branches, so changing them means changing every copy.
						modelItems[0].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)  // MEDIA
					{
						// A new media item starts with an empty file list; the other media
						// defaults are likewise repeated in every media branch.
						modelItems[0].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)  // WEB
					{
						modelItems[0].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
				else if (zone == 2)
				{
					if (contentType == 0)
					{
						modelItems[1].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)
					{
						modelItems[1].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)
					{
						modelItems[1].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
				else if (zone == 3)
				{
					if (contentType == 0)
					{
						modelItems[2].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)
					{
						modelItems[2].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)
					{
						modelItems[2].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
			}
			else if (addBtn == 1) // 듀얼 모니터(HDMI 1)의 경우
			{
				// Both dual-display branches share dualPreviewButton, so content on either display
				// enables the same preview.
				dualPreviewButton.IsEnabled = true;

				if (zone == 1)
				{
					if (contentType == 0)       // TEXT
					{
						dualModelItems1[0].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)  // MEDIA
					{
						dualModelItems1[0].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)  // WEB
					{
						dualModelItems1[0].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
				else if (zone == 2)
				{
					if (contentType == 0)
					{
						dualModelItems1[1].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)
					{
						dualModelItems1[1].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)
					{
						dualModelItems1[1].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
				else if (zone == 3)
				{
					if (contentType == 0)
					{
						dualModelItems1[2].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)
					{
						dualModelItems1[2].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)
					{
						dualModelItems1[2].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
			}
			else if (addBtn == 2) // 듀얼 모니터(HDMI 2)의 경우
			{
				// Same zone and content-type mapping as above, writing into the second display's
				// list.
				dualPreviewButton.IsEnabled = true;

				if (zone == 1)
				{
					if (contentType == 0)       // TEXT
					{
						dualModelItems2[0].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)  // MEDIA
					{
						dualModelItems2[0].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)  // WEB
					{
						dualModelItems2[0].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
				else if (zone == 2)
				{
					if (contentType == 0)
					{
						dualModelItems2[1].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)
					{
						dualModelItems2[1].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)
					{
						dualModelItems2[1].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
				else if (zone == 3)
				{
					if (contentType == 0)
					{
						dualModelItems2[2].ConentItem = new LayoutContentItem(LayouType.文本, "", 48, "#FFFFFF", "#1967FF", 0, 1);
						ShowContenTextView(0);
					}
					else if (contentType == 1)
					{
						dualModelItems2[2].ConentItem = new LayoutContentItem(LayouType.媒体, 0, 5, false, new List<MediaFileItem>());
						ShowContenMediaView();
					}
					else if (contentType == 2)
					{
						dualModelItems2[2].ConentItem = new LayoutContentItem(LayouType.网页, "");
						ShowContenWebView();
					}
				}
			}
		}

		// 컨텐츠 Delete 라디오 버튼 이벤트 핸들러
		private void DeleteButtonDelegate(int addBtn, int zone)
		{
			Console.WriteLine("addBtn = {0}, zone = {1}", addBtn, zone);
			// The editor view and values are reset before the slot is emptied, whatever addBtn and
			// zone are.
			ClearContenView();      // 예전 값 지워줌

			ClearContenValue(1);	// 예전 값 지워줌

			if (addBtn == 0)
			{
				if (zone == 1)
				{
					// Setting the slot to null removes that zone's content but keeps the entry, so
					// the list's Count and zone indices do not change.
					modelItems[0].ConentItem = null;
				}
				else if (zone == 2)
				{
					modelItems[1].ConentItem = null;
				}
				else if (zone == 3)
				{
					modelItems[2].ConentItem = null;
				}

				if (modelItems.Count == 1)
				{
					if (modelItems[0].ConentItem == null || modelItems[1].ConentItem == null || modelItems[2].ConentItem == null)
					{
						previewButton.IsEnabled = false;
						return;
					}
				}
				else if (modelItems.Count == 2)
				{
					// With two zones, preview stays enabled while either zone still has content;
					// it is turned off only when both are empty.
					if (modelItems[0].ConentItem == null && modelItems[1].ConentItem == null)
					{
						previewButton.IsEnabled = false;
						return;
					}
				}
				else if (modelItems.Count == 3)
				{
					// With three zones, preview is turned off only when every zone is empty; a
					// list of any other size leaves the button as it was.
					if (modelItems[0].ConentItem == null && modelItems[1].ConentItem == null && modelItems[2].ConentItem == null)
					{
						previewButton.IsEnabled = false;
						return;
					}
				}
			}
			else if (addBtn == 1)
			{
				// Only dualModelItems1 is checked before dualPreviewButton is turned off, even
				// though content on the second display also enables that button.
				if (zone == 1)
				{
					dualModelItems1[0].ConentItem = null;
				}
				else if (zone == 2)
				{
					dualModelItems1[1].ConentItem = null;
				}
				else if (zone == 3)
				{
					dualModelItems1[2].ConentItem = null;
				}

				if (dualModelItems1.Count == 1)
				{
					if (dualModelItems1[0].ConentItem == null || dualModelItems1[1].ConentItem == null || dualModelItems1[2].ConentItem == null)
					{
						dualPreviewButton.IsEnabled = false;
						return;
					}
				}
				else if (dualModelItems1.Count == 2)
				{
					if (dualModelItems1[0].ConentItem == null && dualModelItems1[1].ConentItem == null)
					{
						dualPreviewButton.IsEnabled = false;
						return;
					}
				}
				else if (dualModelItems1.Count == 3)
				{
					if (dualModelItems1[0].ConentItem == null && dualModelItems1[1].ConentItem == null && dualModelItems1[2].ConentItem == null)
					{
						dualPreviewButton.IsEnabled = false;
						return;
					}
				}
			}
			else if (addBtn == 2)
			{
				// Same handling for the second display, checking only dualModelItems2.
				if (zone == 1)
				{
					dualModelItems2[0].ConentItem = null;
				}
				else if (zone == 2)
				{
					dualModelItems2[1].ConentItem = null;
				}
				else if (zone == 3)
				{
					dualModelItems2[2].ConentItem = null;
				}

				if (dualModelItems2.Count == 1)
				{
					if (dualModelItems2[0].ConentItem == null || dualModelItems2[1].ConentItem == null || dualModelItems2[2].ConentItem == null)
					{
						dualPreviewButton.IsEnabled = false;
						return;
					}
				}
				else if (dualModelItems2.Count == 2)
				{
					if (dualModelItems2[0].ConentItem == null && dualModelItems2[1].ConentItem == null)
					{
						dualPreviewButton.IsEnabled = false;
						return;
					}
				}
				else if (dualModelItems2.Count == 3)
				{
					if (dualModelItems2[0].ConentItem == null && dualModelItems2[1].ConentItem == null && dualModelItems2[2].ConentItem == null)
					{
						dualPreviewButton.IsEnabled = false;
						return;
					}
				}
			}
		}
		// 컨텐츠 모델 초기화
		private void DualModelItemsClearDelegate()
		{
			Console.WriteLine("DualModelItemsClearDelegate");
			// Both dual lists and countHDMI2 are reset together, so both displays start from an
			// empty state.
			dualModelItems1.Clear();
			dualModelItems2.Clear();
			countHDMI2 = 0;
		}

		// TV 화면 Template 코드 (템플릿 1개 쓰는 싱글모니터)
		private void LayoutTemplateDelegate(string type)
		{
			Console.WriteLine("LayoutTemplateDelegate type = {0}", type);
			// The template code is kept in modeTypeTemp so later code can read it after this call
			// returns.
			modeTypeTemp = type;

			showModelTypeFunction(modeTypeTemp);
		}

		// TV 화면 Template 코드 (템플릿 2개 쓰는 듀얼모니터)
		private void DualLayoutTemplateDelegate(string type1, string type2)
		{
			Console.WriteLine("DualLayoutTemplateDelegate type1 = {0}, type2 = {1}", type1, type2);
			dualModeTypeTemp1 = type1;
			dualModeTypeTemp2 = type2;

			// Only the first display's template is shown now; type2 is just stored in
			// dualModeTypeTemp2.
			showDualModelTypeFunction(1, dualModeTypeTemp1);
		}

		// Preview에서 Second로 이동하는 함수 
		private void SendParameterDelegate(string projectName)
		{
			Console.WriteLine("SendParameterDelegate: projectName = {0}", projectName);

			projectNameToPreviewButton = projectName;
			// Sending always leaves edit mode; only ProjectEditDelegate sets isEditButton back to
			// true.
			isEditButton = false;

			// screenType decides which lists go out; a value other than 1 or 2 sends nothing.
			if (screenType == 1)  // singleApp
			{
				// The single layout has no second list, so null fills that argument.
				sendParameterToMainWindowDelegate.Invoke(projectName, modelItems, null);
			}
			else if (screenType == 2) // dualApp
			{
				sendParameterToMainWindowDelegate.Invoke(projectName, dualModelItems1, dualModelItems2);
			}
		}

		// AddContenPage 초기화
		private void ClearAddContentDelegate()
		{
			Console.WriteLine("ClearAddContentDelegate");
			ClearContenView();      // 예전 값 지워줌
			modelItems.Clear();     // ModelTypeItem 지워줌 
			dualModelItems1.Clear();
			dualModelItems2.Clear();
			// The zones are emptied first: resetting the combo boxes raises their handlers, which
			// write into the current zone while the lists still hold it, and it may have no content.
			ClearContenValue(2);    // 예전 값 지워줌
			backToAddContentTag = false;
		}

		// Second Page에서 넘어 온 값들 ***********
		private void ParameterBackDelegate(string projectName, List<ModelTypeItem> item1, List<ModelTypeItem> item2)
		{ 
			Console.WriteLine("ParameterBackDelegate projectName = {0}, item1 = {1}, item2 = {2}", projectName, item1, item2);

			// This flag is set here and cleared only by ClearAddContentDelegate.
			backToAddContentTag = true;
			projectNameToPreviewButton = projectName;

			// historyColor runs before the lists are replaced.
			historyColor();

			if (screenType == 1)
			{
				// The list handed back replaces modelItems outright, and preview is enabled
				// without checking whether any zone has content.
				modelItems = item1;
				previewButton.IsEnabled = true;
			}
			else if (screenType == 2)
			{
				// dualModelItems1[0] == null || dualModelItems1[1] == null || dualModelItems1[2] == null이여도 백버튼 됨
				// dualModelItems2[0] == null || dualModelItems2[1] == null || dualModelItems2[2] == null이여도 백버튼 됨
				dualModelItems1 = item1;
				dualModelItems2 = item2;
			
				// recordWhichAddBtn is set to 1 by setDualFromTxtDelegate; any other value leaves
				// dualPreviewButton unchanged here.
				if (recordWhichAddBtn == 1 || recordWhichAddBtn == 2)
				{
					dualPreviewButton.IsEnabled = true;
				}
			}
		}
		// Second Page에서 넘어 온 값들 ***********

		// 컨텐츠 MainPageKind 색상 저장 작동
		private void SaveColorDelegate()
        {
			Console.WriteLine("SaveColorDelegate");

			// colorTextList and colorBackgroundList run in parallel: every add, remove or insert
			// touches both at the same index, so entry i of each forms one pair. First the stored
			// pairs are loaded in slot order, then a pair equal to the current button colours is
			// moved to the front, or a new pair is pushed to the front. Finally the slots are
			// rewritten from the lists and saved.
			List<string> colorTextList = new List<string>();
			List<string> colorBackgroundList = new List<string>();

			// 기존 꺼 있으면 현재 거 텍스트 색깔 채워줌
			if (MainWindow.color1 != "")
			{
				// A slot holds "#RRGGBB_#RRGGBB", text colour then background. For
				// "#FFFFFF_#1967FF", Substring(0, 7) gives "#FFFFFF" and Substring(8) gives
				// "#1967FF". The matching tests use Substring(1, 6) "FFFFFF" and Substring(9)
				// "1967FF".
				colorTextList.Add(MainWindow.color1.ToString().Substring(0, 7));
				colorBackgroundList.Add(MainWindow.color1.ToString().Substring(8));
			}

			if (MainWindow.color2 != "")
			{
				colorTextList.Add(MainWindow.color2.ToString().Substring(0, 7));
				colorBackgroundList.Add(MainWindow.color2.ToString().Substring(8));
			}

			if (MainWindow.color3 != "")
			{
				colorTextList.Add(MainWindow.color3.ToString().Substring(0, 7));
				colorBackgroundList.Add(MainWindow.color3.ToString().Substring(8));
			}

			if (MainWindow.color4 != "")
			{
				colorTextList.Add(MainWindow.color4.ToString().Substring(0, 7));
				colorBackgroundList.Add(MainWindow.color4.ToString().Substring(8));
			}
			// 기존 꺼 있으면 현재 거 배경 색깔 채워줌 ******************


			// 이미 색상이 있다면 배경 색 기본 색상 뭐든 간에 최신 색상이 항상 1번째로(앞으로 오는)로 오게 만들어줌
			if (MainWindow.color1 != "" && textBackgroundColorButton.Foreground.ToString().Substring(3) == MainWindow.color1.ToString().Substring(1, 6) && textBackgroundColorButton.Background.ToString().Substring(3) == MainWindow.color1.ToString().Substring(9))
			{
				Console.WriteLine("MainWindow.color1 REMOVE");

				// A WPF SolidColorBrush prints as "#AARRGGBB", so Substring(3) on the button's
				// Foreground or Background drops "#" and the alpha pair, leaving "RRGGBB" to
				// compare with the slot's hex digits.
				colorTextList.Remove(MainWindow.color1.ToString().Substring(0, 7));
				colorBackgroundList.Remove(MainWindow.color1.ToString().Substring(8));

				// 현재 클릭한 색상 list 1번째 (0번 인덱스)에 강제로 끼워줌
				colorTextList.Insert(0, MainWindow.color1.ToString().Substring(0, 7));
				colorBackgroundList.Insert(0, MainWindow.color1.ToString().Substring(8));
			}

			// Remove then Insert(0) moves a matching pair to the front. With slots A, B, C and the
			// button showing C, the lists become C, A, B. Because C is stored, no insert branch
			// below matches, and the count stays 3.
			if (MainWindow.color2 != "" && textBackgroundColorButton.Foreground.ToString().Substring(3) == MainWindow.color2.ToString().Substring(1, 6) && textBackgroundColorButton.Background.ToString().Substring(3) == MainWindow.color2.ToString().Substring(9))
			{
				Console.WriteLine("MainWindow.color2 REMOVE");

				// 클릭한 값 지워주고 텍스트, 배경
				colorTextList.Remove(MainWindow.color2.ToString().Substring(0, 7));
				colorBackgroundList.Remove(MainWindow.color2.ToString().Substring(8));

				// 현재 클릭한 색상 list 1번째 (0번 인덱스)에 강제로 끼워줌
				colorTextList.Insert(0, MainWindow.color2.ToString().Substring(0, 7));
				colorBackgroundList.Insert(0, MainWindow.color2.ToString().Substring(8));
			}

			if (MainWindow.color3 != "" && textBackgroundColorButton.Foreground.ToString().Substring(3) == MainWindow.color3.ToString().Substring(1, 6) && textBackgroundColorButton.Background.ToString().Substring(3) == MainWindow.color3.ToString().Substring(9))
			{
				Console.WriteLine("MainWindow.color3 REMOVE");

				colorTextList.Remove(MainWindow.color3.ToString().Substring(0, 7));
				colorBackgroundList.Remove(MainWindow.color3.ToString().Substring(8));

				// 현재 클릭한 색상 list 1번째 (0번 인덱스)에 강제로 끼워줌
				colorTextList.Insert(0, MainWindow.color3.ToString().Substring(0, 7));
				colorBackgroundList.Insert(0, MainWindow.color3.ToString().Substring(8));
			}


			if (MainWindow.color4 != "" && textBackgroundColorButton.Foreground.ToString().Substring(3) == MainWindow.color4.ToString().Substring(1, 6) && textBackgroundColorButton.Background.ToString().Substring(3) == MainWindow.color4.ToString().Substring(9))
			{
				Console.WriteLine("MainWindow.color4 REMOVE");

				colorTextList.Remove(MainWindow.color4.ToString().Substring(0, 7));
				colorBackgroundList.Remove(MainWindow.color4.ToString().Substring(8));

				// 현재 클릭한 색상 list 1번째 (0번 인덱스)에 강제로 끼워줌
				colorTextList.Insert(0, MainWindow.color4.ToString().Substring(0, 7));
				colorBackgroundList.Insert(0, MainWindow.color4.ToString().Substring(8));
			}
			// 이미 색상이 있다면 배경 색 기본 색상 뭐든 간에 최신 색상이 항상 1번쨰로(앞으로 오는)로 오게 만들어 줌 ******************


			// 초기 초기화 상태값 이였으면 그냥 Text, Background 넣어주기만 함 - Color1
			if (MainWindow.color1 == "" && MainWindow.color2 == "" && MainWindow.color3 == "" && MainWindow.color4 == "")
			{
				Console.WriteLine("MainWindow ALL empty");

				// On the very first save the pair is built from the button alone. For example, a
				// foreground brush "#FFFFFFFF" gives "#FFFFFF".
				colorTextList.Add("#" + textBackgroundColorButton.Foreground.ToString().Substring(3));
				colorBackgroundList.Add("#" + textBackgroundColorButton.Background.ToString().Substring(3));
			}

			// 색상이 1개 상태에서 다른거 한개 더 선택할 경우 - Color2
			else if (MainWindow.color1 != ""
					 && MainWindow.color2 == ""
					 && MainWindow.color3 == ""
					 && MainWindow.color4 == ""
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color1.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color1.ToString().Substring(9))
			{
				// A new pair is inserted only when its text colour and its background colour each
				// differ from every stored pair. A pair sharing just one of the two colours with a
				// stored pair is not added.
				Console.WriteLine("MainWindow != empty & default 1");

				colorTextList.Insert(0, "#" + textBackgroundColorButton.Foreground.ToString().Substring(3));
				colorBackgroundList.Insert(0, "#" + textBackgroundColorButton.Background.ToString().Substring(3));
			}

			// 색상이 2개 상태에서 다른거 한개 더 선택할 경우 - Color3
			else if (MainWindow.color1 != ""
					 && MainWindow.color2 != ""
					 && MainWindow.color3 == ""
					 && MainWindow.color4 == ""
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color1.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color1.ToString().Substring(9)
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color2.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color2.ToString().Substring(9))
			{
				// Slots are expected to fill in order, with color1 first, so this branch tests
				// exactly two filled slots.
				Console.WriteLine("MainWindow != empty & default 2");

				colorTextList.Insert(0, "#" + textBackgroundColorButton.Foreground.ToString().Substring(3));
				colorBackgroundList.Insert(0, "#" + textBackgroundColorButton.Background.ToString().Substring(3));
			}

			// 색상이 3개 상태에서 다른거 한개 더 선택할 경우 - Color4
			else if (MainWindow.color1 != ""
					 && MainWindow.color2 != ""
					 && MainWindow.color3 != ""
					 && MainWindow.color4 == ""
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color1.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color1.ToString().Substring(9)
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color2.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color2.ToString().Substring(9)
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color3.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color3.ToString().Substring(9))
			{
				Console.WriteLine("MainWindow != empty & default 3");

				colorTextList.Insert(0, "#" + textBackgroundColorButton.Foreground.ToString().Substring(3));
				colorBackgroundList.Insert(0, "#" + textBackgroundColorButton.Background.ToString().Substring(3));
			}

			// 색상이 4개 상태에서 아예 새로운 색상을 선택했을 경우
			else if (MainWindow.color1 != ""
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color1.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color1.ToString().Substring(9)
					 && MainWindow.color2 != ""
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color2.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color2.ToString().Substring(9)
					 && MainWindow.color3 != ""
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color3.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color3.ToString().Substring(9)
					 && MainWindow.color4 != ""
					 && textBackgroundColorButton.Foreground.ToString().Substring(3) != MainWindow.color4.ToString().Substring(1, 6)
					 && textBackgroundColorButton.Background.ToString().Substring(3) != MainWindow.color4.ToString().Substring(9))
			{
				// With all four slots filled, a new pair makes five entries; case 5 below keeps
				// the first four, so the oldest pair at the end is dropped.
				Console.WriteLine("MainWindow != empty & default 4");

				colorTextList.Insert(0, "#" + textBackgroundColorButton.Foreground.ToString().Substring(3));
				colorBackgroundList.Insert(0, "#" + textBackgroundColorButton.Background.ToString().Substring(3));
			}


			// These loops only log the lists.
			foreach (string value in colorTextList)
			{
				Console.WriteLine("*****colorTextList = {0}", value);  // #00FF00
			}

			foreach (string value in colorBackgroundList)
			{
				Console.WriteLine("*****colorBackgroundList = {0}", value);  // #FFFF00
			}

			// Color Index 1~4에 값 넣어줌 - 색상 선택할 시마다 밀려나게 됨
			switch (colorTextList.Count)
			{
				// Only the first Count slots are written; higher slots keep their values, which
				// holds because entries are moved but never removed overall.
				case 1:
					MainWindow.color1 = colorTextList[0] + "_" + colorBackgroundList[0];
					break;

				case 2:
					MainWindow.color1 = colorTextList[0] + "_" + colorBackgroundList[0];
					MainWindow.color2 = colorTextList[1] + "_" + colorBackgroundList[1];
					break;

				case 3:
					MainWindow.color1 = colorTextList[0] + "_" + colorBackgroundList[0];
					MainWindow.color2 = colorTextList[1] + "_" + colorBackgroundList[1];
					MainWindow.color3 = colorTextList[2] + "_" + colorBackgroundList[2];
					break;

				case 4:
					MainWindow.color1 = colorTextList[0] + "_" + colorBackgroundList[0];
					MainWindow.color2 = colorTextList[1] + "_" + colorBackgroundList[1];
					MainWindow.color3 = colorTextList[2] + "_" + colorBackgroundList[2];
					MainWindow.color4 = colorTextList[3] + "_" + colorBackgroundList[3];
					break;

				case 5:
					// Writing the first four of five entries pushes the last, oldest pair out of
					// the history.
					MainWindow.color1 = colorTextList[0] + "_" + colorBackgroundList[0];
					MainWindow.color2 = colorTextList[1] + "_" + colorBackgroundList[1];
					MainWindow.color3 = colorTextList[2] + "_" + colorBackgroundList[2];
					MainWindow.color4 = colorTextList[3] + "_" + colorBackgroundList[3];
					break;
			}
			// The four slots are stored on every call, even when the order did not change.
			MainWindow.mSQLiteDataBase.UpdateHistoryColors(MainWindow.color1, MainWindow.color2, MainWindow.color3, MainWindow.color4);
		}

		// Second Page에서 넘어 온 값들 ***********
		private void ProjectEditDelegate(string projectName, int screen_type)
		{
			Console.WriteLine("ProjectEditDelegate projectName = {0}, screen_type = {1}", projectName, screen_type);

			// screenType set here decides which lists SendParameterDelegate passes on.
			screenType = screen_type;
			isEditButton = true;
			projectNameToPreviewButton = projectName;
		}
		// Second Page에서 넘어 온 값들 ***********

		private void NowProjectNameDelegate(string projectName)
		{
			Console.WriteLine("NowProjectNameDelegate projectName = {0}", projectName);

			// Only the recorded project name changes; no list or button is touched.
			projectNameToPreviewButton = projectName;
		}

		// 음성인식으로 만든 메모장 내용 싱글 모니터 처리
		private void setSingleFromTxtDelegate(List<ModelTypeItem> items)
		{
			Console.WriteLine("setSingleFromTxtDelegate item = {0}", items);

			// The list is replaced immediately on the calling thread, while the UI work below is
			// queued onto the page's dispatcher and runs later.
			modelItems = items;

			Dispatcher.BeginInvoke(new Action(() =>
			{
				// items must hold at least one entry, or this throws inside the queued action;
				// only the first zone decides whether setValueFunction is called.
				if (items[0].ConentItem != null)
				{
					setValueFunction(0, 1);
				}

				// The mask is dismissed whether or not any value was applied.
				maskDismissDelegate();
			}));
		}

		// 음성인식으로 만든 메모장 내용 듀얼 모니터 처리
		private void setDualFromTxtDelegate(List<ModelTypeItem> item1, List<ModelTypeItem> item2)
		{
			Console.WriteLine("setDualFromTxtDelegate item1 = {0}, item2 = {1}", item1, item2);

			dualModelItems1 = item1;
			dualModelItems2 = item2;
			
			// Marking the first display as the current one lets ParameterBackDelegate later enable
			// dualPreviewButton.
			recordWhichAddBtn = 1;

			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (item1[0].ConentItem != null)
				{
					// Only the first display's first zone is checked, and setValueFunction gets 1
					// where the single-display version passes 0.
					setValueFunction(1, 1);
				}

				maskDismissDelegate();
			}));

		}

		// 스크린 사이즈 재조정
		private void WindowSizedDelegate(double width, double height)
		{
			// The page is sized directly to the values passed in, with no bounds check.
			this.Width = width;
			this.Height = height;
		}
	}
}
