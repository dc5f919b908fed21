/*
 * Moves, adds and deletes media files for the content page, keeping two lists in step: the visible
 * rows and the stored MediaContent list of one zone. recordWhichAddBtn picks the row collection
 * and its model array (0: mediasItemlists with modelItems, 1: dualMediasItemlists with
 * dualModelItems1, 2: dualMedias2Itemlists with dualModelItems2), and recordWhichZone, 1 to 3,
 * picks the model entry at index zone - 1. Both must be set before any click handler runs. The
 * reorder handlers parse each row's MediaIndex text from the button Tag, so every change ends by
 * renumbering. Add and delete go through currentMediaContent and currentMediaRows, then
 * renumberMediaRows, then sendMediaCount.
 */
using DSCreatorDuo.EntityItem;
using DSCreatorDuo.Security;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Application = System.Windows.Application;
using ListViewItem = System.Windows.Controls.ListViewItem;
using TabControl = System.Windows.Controls.TabControl;
using TextBox = System.Windows.Controls.TextBox;

namespace DSCreatorDuo.AllPage
{
    public partial class CreateProjectAddContent : Page
    {
        #region Media Load and Drop and Move

        /// <summary>
        /// Moves the clicked file one place earlier in both the rows and the selected zone's
        /// MediaContent, then renumbers both. The first file never moves back, so the add tile,
        /// when shown, stays at row 0. Each list selector has the same two cases, one with the tile
        /// showing and one without, and each case has one branch per zone.
        /// </summary>
        private void MediaIndexBackButton_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine(@"MediaIndexBackButton_Click");
            // sender as Button gives null for any other sender, and every branch below then does
            // nothing.
            Button btn = sender as Button;
            if (recordWhichAddBtn == 0)
            {
                if (btn != null)
                {
                    Console.WriteLine(@"single btn.Tag.ToString() = {0}", btn.Tag.ToString());
                    // A list that starts with the add tile is indexed as if the media item with
                    // Tag n sits at list index n. So the visible list index runs one ahead of the
                    // stored MediaContent index, which is n - 1. Tag "1" is the first media item
                    // and cannot go earlier, so that click does nothing.
                    if (mediasItemlists[0].AddVisibility == Visibility.Visible && btn.Tag.ToString() != "1")
                    {
                        // Example with the tile: rows are tile, A, B, C, numbered 0 to 3, and Tag
                        // "3" is C. Move(3, 2) gives tile, A, C, B. The stored A, B, C loses index
                        // 2 and gets C back at index 1, giving A, C, B as well.
                        mediasItemlists.Move(int.Parse(btn.Tag.ToString()), int.Parse(btn.Tag.ToString()) - 1);
                        // Each zone branch does the same remove-and-insert on its own model entry.
                        // Removing at n - 1 and inserting at n - 2 swaps the item with its earlier
                        // neighbour.
                        if (recordWhichZone == 1)
                        {
                            // The item is read before RemoveAt so it can be put back after the
                            // list has closed the gap.
                            MediaFileItem mediaFileItem = modelItems[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < modelItems[0].ConentItem.MediaContent.Count; i++)
                            {
                                // While the tile shows, stored MediaIndex values start at 2.
                                // AddMediaButton_Click uses the same base when it gives a new file
                                // files.Count + 2.
                                modelItems[0].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem = modelItems[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < modelItems[1].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[1].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem = modelItems[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < modelItems[2].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[2].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }

                        // Rows are renumbered from their list index, so the tile stays "0" and
                        // each moved row shows the index it now sits at, which the next click
                        // parses.
                        for (int i = 0; i < mediasItemlists.Count; i++)
                        {
                            mediasItemlists[i].MediaIndex = i.ToString();
                        }

                        return;
                    }

                    // With 15 files there is no tile, and the list index equals the stored index,
                    // n - 1, so both collections use the same offsets. Tag "3" moves list index 2
                    // to 1 and MediaContent index 2 to 1.
                    if (mediasItemlists[0].AddVisibility != Visibility.Visible && btn.Tag.ToString() != "1")
                    {
                        // Without the tile, row index and stored index are both n - 1, so Move(n -
                        // 1, n - 2) on the rows and RemoveAt(n - 1) with Insert(n - 2) on the
                        // content are the same step on two lists of equal length.
                        mediasItemlists.Move(int.Parse(btn.Tag.ToString()) - 1, int.Parse(btn.Tag.ToString()) - 2);
                        if (recordWhichZone == 1)
                        {
                            // Zone 1 is model entry 0; the two branches below use entries 1 and 2
                            // in the same way.
                            MediaFileItem mediaFileItem = modelItems[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < modelItems[0].ConentItem.MediaContent.Count; i++)
                            {
                                // With no tile, stored MediaIndex starts at 1, matching the i + 1
                                // row numbering set below.
                                modelItems[0].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem = modelItems[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < modelItems[1].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[1].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem = modelItems[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < modelItems[2].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[2].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }

                        for (int i = 0; i < mediasItemlists.Count; i++)
                        {
                            // Row i now shows i + 1, so with 15 rows the Tags run 1 to 15.
                            mediasItemlists[i].MediaIndex = (i + 1).ToString();
                        }

                        return;
                    }
                }
            }
            else if (recordWhichAddBtn == 1)
            {
                // The first dual list follows the same two cases as the single list, with
                // dualModelItems1 holding the three zones.
                if (btn != null)
                {
                    Console.WriteLine(@"dual-1 btn.Tag.ToString() = {0}", btn.Tag.ToString());
                    if (dualMediasItemlists[0].AddVisibility == Visibility.Visible && btn.Tag.ToString() != "1")
                    {
                        // The tile case again moves row n to n - 1, with the stored index one
                        // lower than the row index.
                        dualMediasItemlists.Move(int.Parse(btn.Tag.ToString()), int.Parse(btn.Tag.ToString()) - 1);
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems1[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems1[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 2 while the tile shows, as in the single
                                // list.
                                dualModelItems1[0].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems1[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems1[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[1].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems1[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems1[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[2].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }

                        for (int i = 0; i < dualMediasItemlists.Count; i++)
                        {
                            // The rows' text numbering is index based, so the tile keeps "0".
                            dualMediasItemlists[i].MediaIndex = i.ToString();
                        }

                        return;
                    }

                    if (dualMediasItemlists[0].AddVisibility != Visibility.Visible && btn.Tag.ToString() != "1")
                    {
                        // No tile: rows and content share the offsets n - 1 and n - 2.
                        dualMediasItemlists.Move(int.Parse(btn.Tag.ToString()) - 1, int.Parse(btn.Tag.ToString()) - 2);
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems1[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems1[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 1 once the tile is gone.
                                dualModelItems1[0].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem = dualModelItems1[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems1[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[1].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem = dualModelItems1[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems1[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[2].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }

                        for (int i = 0; i < dualMediasItemlists.Count; i++)
                        {
                            // With no tile, rows are numbered from 1.
                            dualMediasItemlists[i].MediaIndex = (i + 1).ToString();
                        }

                        return;
                    }
                }
            }
            else if (recordWhichAddBtn == 2)
            {
                // The second dual list, with dualModelItems2, uses the same offsets and numbering
                // as the other two lists.
                if (btn != null)
                {
                    Console.WriteLine(@"dual-1 btn.Tag.ToString() = {0}", btn.Tag.ToString());
                    if (dualMedias2Itemlists[0].AddVisibility == Visibility.Visible && btn.Tag.ToString() != "1")
                    {
                        // Tile case: row n goes to n - 1 and stored n - 1 goes to n - 2.
                        dualMedias2Itemlists.Move(int.Parse(btn.Tag.ToString()), int.Parse(btn.Tag.ToString()) - 1);
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems2[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems2[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 2 while the tile shows.
                                dualModelItems2[0].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems2[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems2[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[1].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems2[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems2[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[2].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }

                        for (int i = 0; i < dualMedias2Itemlists.Count; i++)
                        {
                            // Row numbering from 0, the tile included.
                            dualMedias2Itemlists[i].MediaIndex = i.ToString();
                        }

                        return;
                    }

                    if (dualMedias2Itemlists[0].AddVisibility != Visibility.Visible && btn.Tag.ToString() != "1")
                    {
                        // No tile: the same n - 1 to n - 2 move on rows and content.
                        dualMedias2Itemlists.Move(int.Parse(btn.Tag.ToString()) - 1, int.Parse(btn.Tag.ToString()) - 2);
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems2[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems2[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 1 with no tile.
                                dualModelItems2[0].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems2[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems2[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[1].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem = dualModelItems2[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()) - 2, mediaFileItem);
                            for (int i = 0; i < dualModelItems2[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[2].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }

                        for (int i = 0; i < dualMedias2Itemlists.Count; i++)
                        {
                            // This last case has no return because the method ends here.
                            dualMedias2Itemlists[i].MediaIndex = (i + 1).ToString();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Moves the clicked file one place later in both the rows and the selected zone's
        /// MediaContent, then renumbers both. The last file never moves forward. The list
        /// selectors, zone branches and numbering bases are the same as in
        /// MediaIndexBackButton_Click; only the move targets change.
        /// </summary>
        private void MediaIndexForwardButton_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine(@"MediaIndexForwardButton_Click");
            // A sender that is not a Button leaves btn null, and nothing happens.
            Button btn = sender as Button;
            if (recordWhichAddBtn == 0)
            {
                if (btn != null)
                {
                    Console.WriteLine(@"single btn.Tag.ToString() = {0}", btn.Tag.ToString());
                    // With the add tile the last media item sits at list index Count - 1, and its
                    // Tag equals that index. Clicking it does nothing, because there is no later
                    // slot. With 6 entries, Tag "5" is the last item.
                    if (mediasItemlists[0].AddVisibility == Visibility.Visible && int.Parse(btn.Tag.ToString()) != mediasItemlists.Count - 1)
                    {
                        // Example with the tile: rows are tile, A, B, C and Tag "1" is A. Move(1,
                        // 2) gives tile, B, A, C. The stored A, B, C loses index 0 and gets A back
                        // at index 1, giving B, A, C.
                        mediasItemlists.Move(int.Parse(btn.Tag.ToString()), int.Parse(btn.Tag.ToString()) + 1);
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = modelItems[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            // Inserting at n after RemoveAt(n - 1) lands the item one place later,
                            // because the removal has already shifted the items after it down by
                            // one.
                            modelItems[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < modelItems[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 2 while the tile shows, as in the back
                                // handler.
                                modelItems[0].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem = modelItems[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < modelItems[1].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[1].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem = modelItems[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < modelItems[2].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[2].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }

                        for (int i = 0; i < mediasItemlists.Count; i++)
                        {
                            // The tile keeps "0", and each file shows its row index.
                            mediasItemlists[i].MediaIndex = i.ToString();
                        }

                        return;
                    }

                    // With 15 files and no tile, Tag "15" is the last item and cannot move later.
                    // Any other Tag moves list index n - 1 to n, the same offsets the stored
                    // content uses.
                    if (mediasItemlists[0].AddVisibility != Visibility.Visible && int.Parse(btn.Tag.ToString()) != 15)
                    {
                        // Here row index and stored index are both n - 1, and n is at most 14, so
                        // n is a valid target in a 15-entry list. Example: Tag "14" moves index 13
                        // to 14 in both lists.
                        mediasItemlists.Move(int.Parse(btn.Tag.ToString()) - 1, int.Parse(btn.Tag.ToString()));
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = modelItems[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < modelItems[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 1 when there is no tile.
                                modelItems[0].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem = modelItems[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < modelItems[1].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[1].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem = modelItems[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            modelItems[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            modelItems[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < modelItems[2].ConentItem.MediaContent.Count; i++)
                            {
                                modelItems[2].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }

                        for (int i = 0; i < mediasItemlists.Count; i++)
                        {
                            // Rows are numbered from 1 when there is no tile.
                            mediasItemlists[i].MediaIndex = (i + 1).ToString();
                        }

                        return;
                    }
                }
            }
            else if (recordWhichAddBtn == 1)
            {
                if (btn != null)
                {
                    Console.WriteLine(@"dual-1 btn.Tag.ToString() = {0}", btn.Tag.ToString());
                    // The first dual list: the file at Count - 1 is last and cannot move later.
                    if (dualMediasItemlists[0].AddVisibility == Visibility.Visible && int.Parse(btn.Tag.ToString()) != dualMediasItemlists.Count - 1)
                    {
                        // Row n moves to n + 1, and stored n - 1 moves to n.
                        dualMediasItemlists.Move(int.Parse(btn.Tag.ToString()), int.Parse(btn.Tag.ToString()) + 1);
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems1[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems1[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 2 while the tile shows.
                                dualModelItems1[0].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems1[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems1[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[1].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems1[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems1[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[2].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }

                        for (int i = 0; i < dualMediasItemlists.Count; i++)
                        {
                            dualMediasItemlists[i].MediaIndex = i.ToString();
                        }

                        return;
                    }

                    // No tile: 15 is the last Tag and cannot move later.
                    if (dualMediasItemlists[0].AddVisibility != Visibility.Visible && int.Parse(btn.Tag.ToString()) != 15)
                    {
                        // Same offsets for rows and content: n - 1 to n.
                        dualMediasItemlists.Move(int.Parse(btn.Tag.ToString()) - 1, int.Parse(btn.Tag.ToString()));
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems1[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems1[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 1 with no tile.
                                dualModelItems1[0].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems1[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems1[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[1].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems1[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems1[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems1[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems1[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems1[2].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }

                        for (int i = 0; i < dualMediasItemlists.Count; i++)
                        {
                            dualMediasItemlists[i].MediaIndex = (i + 1).ToString();
                        }

                        return;
                    }
                }
            }
            else if (recordWhichAddBtn == 2)
            {
                if (btn != null)
                {
                    Console.WriteLine(@"dual-2 btn.Tag.ToString() = {0}", btn.Tag.ToString());
                    // The second dual list: the last file at Count - 1 stays put.
                    if (dualMedias2Itemlists[0].AddVisibility == Visibility.Visible && int.Parse(btn.Tag.ToString()) != dualMedias2Itemlists.Count - 1)
                    {
                        // Row n moves to n + 1, and stored n - 1 moves to n.
                        dualMedias2Itemlists.Move(int.Parse(btn.Tag.ToString()), int.Parse(btn.Tag.ToString()) + 1);
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems2[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems2[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 2 while the tile shows.
                                dualModelItems2[0].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems2[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems2[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[1].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems2[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems2[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[2].ConentItem.MediaContent[i].MediaIndex = i + 2;
                            }
                        }

                        for (int i = 0; i < dualMedias2Itemlists.Count; i++)
                        {
                            dualMedias2Itemlists[i].MediaIndex = i.ToString();
                        }

                        return;
                    }

                    // No tile: Tag 15 is last and is left alone.
                    if (dualMedias2Itemlists[0].AddVisibility != Visibility.Visible && int.Parse(btn.Tag.ToString()) != 15)
                    {
                        // Rows and content both move n - 1 to n.
                        dualMedias2Itemlists.Move(int.Parse(btn.Tag.ToString()) - 1, int.Parse(btn.Tag.ToString()));
                        if (recordWhichZone == 1)
                        {
                            MediaFileItem mediaFileItem = dualModelItems2[0].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[0].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[0].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems2[0].ConentItem.MediaContent.Count; i++)
                            {
                                // Stored numbering from 1 with no tile.
                                dualModelItems2[0].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 2)
                        {
                            MediaFileItem mediaFileItem =
                                dualModelItems2[1].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[1].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[1].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems2[1].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[1].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }
                        else if (recordWhichZone == 3)
                        {
                            MediaFileItem mediaFileItem = dualModelItems2[2].ConentItem.MediaContent[int.Parse(btn.Tag.ToString()) - 1];
                            dualModelItems2[2].ConentItem.MediaContent.RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
                            dualModelItems2[2].ConentItem.MediaContent.Insert(int.Parse(btn.Tag.ToString()), mediaFileItem);
                            for (int i = 0; i < dualModelItems2[2].ConentItem.MediaContent.Count; i++)
                            {
                                dualModelItems2[2].ConentItem.MediaContent[i].MediaIndex = i + 1;
                            }
                        }

                        for (int i = 0; i < dualMedias2Itemlists.Count; i++)
                        {
                            // Rows are numbered from 1 with no tile; the method ends here.
                            dualMedias2Itemlists[i].MediaIndex = (i + 1).ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the media file exists and its cached .jpg preview exists, building the
        /// preview first if it is missing. Returns false when the file is gone or any step throws.
        /// </summary>
        private bool checkMediaImageExist(string filepath)
        {
            try
            {
                // tempMediaFolderPath may hold %VAR% references; ExpandEnvironmentVariables
                // replaces them before the path is joined.
                string tempFolder = Environment.ExpandEnvironmentVariables(tempMediaFolderPath);

                if(!File.Exists(filepath))
                {
                    // A source file that is gone also loses its cached preview, which is named by
                    // the source's base name plus .jpg. File.Delete raises no error when that
                    // preview does not exist.
                    File.Delete(tempFolder + @"\" + Path.GetFileNameWithoutExtension(filepath) + @".jpg");
                    return false;
                }

                // The preview is built only when it is absent, so later rows for the same file
                // reuse it.
                if (!File.Exists(tempFolder + @"\" + Path.GetFileNameWithoutExtension(filepath) + @".jpg"))
                {
                    ProcessMediaPath(filepath);
                }
                return true;
            }
            catch (Exception e)
            {
                // Any I/O error, including one from ProcessMediaPath, is logged and treated as a
                // missing file, so createMediaRow keeps the source path as the preview.
                Console.WriteLine(@"exception = {0}", e);
                return false;
            }
        }

        /// <summary>
        /// Removes the row's file from the current zone and from the rows. The button's Tag is the
        /// row's MediaIndex n, and the file is MediaContent[n - 1], as in the reorder handlers.
        /// </summary>
        private void DeleteMediaButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // The rows are fetched before the content changes. Both helpers read
            // recordWhichAddBtn, and the content also reads recordWhichZone, so the row and the
            // file come from the same list pair.
            ObservableCollection<ListViewMediaItem> rows = currentMediaRows();
            // Example: Tag "2" removes MediaContent[1]. Only the rows are renumbered afterwards;
            // the stored MediaIndex values are left as they were.
            currentMediaContent().RemoveAt(int.Parse(btn.Tag.ToString()) - 1);
            foreach (ListViewMediaItem row in rows)
            {
                // Rows are matched by their MediaIndex text. The tile, numbered "0" when shown,
                // never matches a file button's Tag, which is at least 1.
                if (row.MediaIndex == btn.Tag.ToString())
                {
                    rows.Remove(row);
                    // The break stops the foreach at once. Continuing after Remove would make the
                    // collection's enumerator throw, because the collection has changed.
                    break;
                }
            }
            // Renumbering closes the gap. If the list drops below 15 rows with no tile, it also
            // puts the tile back at row 0.
            renumberMediaRows(rows);
            // The count sent is the content count after the removal.
            sendMediaCount();
        }

        /// <summary>
        /// The add tile: adds an image or video to the current zone, as a MediaFileItem whose
        /// md5 name keeps the file's extension (the loaders tell videos by it), and shows its row.
        /// The tile is gone at 15 files, the most the reorder handlers allow.
        /// </summary>
        private void AddMediaButton_Click(object sender, RoutedEventArgs e)
        {
            // Microsoft.Win32.OpenFileDialog, limited to the image and video extensions this
            // handler recognises.
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Images and videos|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.mp4;*.mov;*.3gp"
            };
            // ShowDialog returns a nullable bool. Cancel gives false, and anything but true ends
            // here with nothing added.
            if (openFileDialog.ShowDialog() != true)
            {
                return;
            }
            string path = openFileDialog.FileName;
            // ToLower lets ".MP4" or ".Mov" count as video too.
            string extension = Path.GetExtension(path).ToLower();
            // Anything that is not one of the three video extensions counts as an image, including
            // every image type in the filter.
            bool isImage = extension != ".mp4" && extension != ".mov" && extension != ".3gp";
            List<MediaFileItem> files = currentMediaContent();
            // The first argument, files.Count + 2, matches the numbering the reorder handlers give
            // stored items while the tile shows: with 3 files, the new one at index 3 gets 5. The
            // name is the file's MD5 hash from SecurityManager with the extension appended, and
            // the size is FileInfo.Length.
            MediaFileItem file = new MediaFileItem(files.Count + 2, isImage, SecurityManager.GetMD5HashFromFile(path) + extension, path, new FileInfo(path).Length);
            // The file joins the content before its row is shown, so the stored list and the rows
            // grow together and stay the same length.
            files.Add(file);
            // showMediaRows adds the row at the end and renumbers. That drops the tile when this
            // file is the fifteenth.
            showMediaRows(new List<MediaFileItem> { file });
            // MainWindow learns the new count right after the add.
            sendMediaCount();
        }

        /// <summary>
        /// Zone 1 to 3 maps to entry 0 to 2 of the model array for the current list selector, the
        /// same entries the reorder handlers address directly.
        /// </summary>
        private List<MediaFileItem> currentMediaContent()
        {
            return zoneItems(recordWhichAddBtn)[recordWhichZone - 1].ConentItem.MediaContent;
        }

        private ObservableCollection<ListViewMediaItem> currentMediaRows()
        {
            // Any selector other than 0 or 1 gives the second dual list, matching the reorder
            // handlers' branch for 2.
            return recordWhichAddBtn == 0 ? mediasItemlists : recordWhichAddBtn == 1 ? dualMediasItemlists : dualMedias2Itemlists;
        }

        /// <summary>
        /// Shows files as rows at the end of the current screen's list.
        /// </summary>
        private void showMediaRows(List<MediaFileItem> files)
        {
            ObservableCollection<ListViewMediaItem> rows = currentMediaRows();
            foreach (MediaFileItem file in files)
            {
                // Rows go after the tile and the existing rows, so new files appear last, the same
                // place files.Add puts them in the stored list.
                rows.Add(createMediaRow(file));
            }
            // One renumber after the loop is enough. It also adds the tile to a list that was
            // empty.
            renumberMediaRows(rows);
        }

        /// <summary>
        /// A row for one file: the image itself, or for a video the frame that ProcessMediaPath
        /// saves in the temp media folder; a missing file shows the lost image.
        /// </summary>
        private ListViewMediaItem createMediaRow(MediaFileItem file)
        {
            // Images use their own path as the preview.
            string preview = file.file_path;
            // checkMediaImageExist runs only for videos. It builds the frame if missing, and
            // returns false when the video itself is gone, leaving the video path as the preview.
            if (!file.FileType && checkMediaImageExist(file.file_path))
            {
                // The frame path is built as in checkMediaImageExist: the expanded temp folder,
                // the video's base name, and .jpg.
                preview = Environment.ExpandEnvironmentVariables(tempMediaFolderPath) + @"\" + Path.GetFileNameWithoutExtension(file.file_path) + ".jpg";
            }
            // ProcessImagePath is given a size of 160. The row is not numbered here;
            // renumberMediaRows sets its MediaIndex, and every caller runs it after adding rows.
            return new ListViewMediaItem("", ImageFunction.ProcessImagePath(preview, 160), Path.GetFileName(file.file_path),
                Visibility.Hidden, Visibility.Visible, Visibility.Visible);
        }

        /// <summary>
        /// Keeps the numbering the reorder handlers expect: below 15 files the add tile is row 0
        /// and the files are numbered from 1 at their own row index; with 15 files there is no
        /// tile and row i is numbered i + 1.
        /// </summary>
        private void renumberMediaRows(ObservableCollection<ListViewMediaItem> rows)
        {
            // An empty list counts as having no tile, so it gets one below.
            bool hasAddTile = rows.Count > 0 && rows[0].AddVisibility == Visibility.Visible;
            // Example: deleting from 15 files leaves 14 rows and no tile, so the tile goes back in
            // and the list has 15 rows again.
            if (!hasAddTile && rows.Count < 15)
            {
                // GetInitMedia()[0] supplies the tile row. The numbering below reads its
                // AddVisibility rather than assuming it.
                rows.Insert(0, GetInitMedia()[0]);
            }
            else if (hasAddTile && rows.Count > 15)
            {
                // A tile plus 15 files is 16 rows. The tile is dropped so that a full list holds
                // the 15 files alone.
                rows.RemoveAt(0);
            }
            // first is 0 when row 0 is the tile, so the tile is "0" and files count up from 1;
            // otherwise rows are numbered from 1.
            int first = rows[0].AddVisibility == Visibility.Visible ? 0 : 1;
            for (int i = 0; i < rows.Count; i++)
            {
                // The reorder and delete handlers parse these strings back with int.Parse, so they
                // must stay plain integers.
                rows[i].MediaIndex = (i + first).ToString();
            }
        }

        //通知 MainWindow 目前区域的媒体档案数, 以决定下一步按钮
        private void sendMediaCount()
        {
            // The count is the stored content of the current zone, not the row count, which may
            // include the tile.
            int count = currentMediaContent().Count;
            // The count goes in the second argument for the second dual list and in the first for
            // the other lists, with 0 in the unused one. Example: 4 files on list 2 send (0, 4),
            // and 4 files on list 0 or 1 send (4, 0).
            mainWindowNextButtonMediaDelegate(recordWhichAddBtn == 2 ? 0 : count, recordWhichAddBtn == 2 ? count : 0);
        }
        #endregion
    }
}
