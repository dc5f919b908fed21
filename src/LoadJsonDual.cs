/*
 * Loads a saved two-screen project from JSON into two caller-owned lists of zone slots.
 * StartLoading reads "main_screen" and "sub_screen", each holding "layout_content" with up to
 * three zones. Each zone's "type" text chooses text, media or web content for the matching slot,
 * or clears that slot. Main-screen zones fill the second list and sub-screen zones fill the first.
 * When all six zones are done and a 100 ms pause has passed, the delegate given to the constructor
 * receives both lists. The constructor must run before StartLoading, and each list needs at least
 * three entries.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using DSCreatorDuo.EntityItem;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace DSCreatorDuo
{
    /// <summary>
    /// Keeps the project JSON, both slot lists and the callback between construction and
    /// StartLoading. The lists are not reset between calls, so calling StartLoading again rewrites
    /// the same slots and leaves skipped zones as they were.
    /// </summary>
    public class LoadJsonDual
    {
        /// <summary>
        /// The whole project object. StartLoading reads "main_screen" and "sub_screen" from its top
        /// level, and either key missing throws NullReferenceException, because the indexer yields
        /// null and ToString is then called on it.
        /// </summary>
        JObject projectContent;
        /// <summary>
        /// Called once at the end of StartLoading, with the sub-screen list first and the
        /// main-screen list second.
        /// </summary>
        AllPage.CreateProjectAddContent.TxtLoadJsonDual setTxtReturnDualDelegate;
        /// <summary>
        /// The constructor replaces both of these initial lists with the caller's lists. The slots
        /// StartLoading fills are therefore the caller's own ModelTypeItem objects, changed in
        /// place.
        /// </summary>
        List<ModelTypeItem> dualModelItems1 = new List<ModelTypeItem>();
        List<ModelTypeItem> dualModelItems2 = new List<ModelTypeItem>();


        // 构造函数
        public LoadJsonDual(JObject ProjectContent, List<ModelTypeItem> ModelItem1, List<ModelTypeItem> ModelItem2, AllPage.CreateProjectAddContent.TxtLoadJsonDual SetTxtReturnDualDelegate)
        {
            setTxtReturnDualDelegate = SetTxtReturnDualDelegate;
            projectContent = ProjectContent;
            // ModelItem1 receives the sub screen and ModelItem2 the main screen. Each must hold at
            // least three items, because StartLoading indexes 0 to 2 directly, and a shorter list
            // throws ArgumentOutOfRangeException as soon as that zone is present.
            dualModelItems1 = ModelItem1;
            dualModelItems2 = ModelItem2;
        }

        // 开始加载
        public void StartLoading()
        {
            // Going through ToString and then Parse accepts either a nested JSON object or a
            // string that holds object text, since JToken.ToString of a string value returns the
            // raw text. Any other value makes Parse throw.
            JObject projectContentMain1 = JObject.Parse(projectContent["main_screen"].ToString());
            JObject projectContentSub1 = JObject.Parse(projectContent["sub_screen"].ToString());

            // 主屏
            JObject mainLayoutContent = JObject.Parse(projectContentMain1["layout_content"].ToString());
            // Each of these is used only inside its own zone block below. It starts null and stays
            // null when its zone is skipped.
            JObject mainZone1 = null;
            JObject mainZone2 = null;
            JObject mainZone3 = null;

            #region 第一路数据解析
            // A missing key yields null, and a JSON null or empty string yields a token whose
            // ToString is empty. Both cases skip the block and leave dualModelItems2[0] as the
            // caller supplied it, unlike type -1, which clears the slot.
            object Item_Zone1 = mainLayoutContent["zone_1"];
            if (Item_Zone1 != null && !string.IsNullOrEmpty(Item_Zone1.ToString()))
            {
                // The zone value may also be a nested object or a string of object text, for the
                // same ToString and Parse reason as the screen values.
                mainZone1 = JObject.Parse(Item_Zone1.ToString());
                if (mainZone1 != null)
                {
                    
                    // 主屏-首行
                    if (mainZone1["type"].ToString() == "-1")
                    {
                        // "type" is compared as text, so a JSON number -1 and the string "-1" both
                        // match. A type other than -1, 0, 1 or 2 falls through every branch and
                        // leaves the slot unchanged. A missing "type" key throws
                        // NullReferenceException.
                        Console.WriteLine("mainZone1 type = -1");
                        // Storing null removes any content the slot already had, so type -1 makes
                        // an empty zone rather than a skipped one.
                        dualModelItems2[0].ConentItem = null;
                    }
                    else if (mainZone1["type"].ToString() == "0")
                    {   //type = 0 时
                        // A text zone needs all six keys. size, animated and speed pass through
                        // int.Parse, so a missing key throws NullReferenceException and a value
                        // such as 12.5 throws FormatException. Example: size 24, animated 1, speed
                        // 3 give a text item with those three integers plus the content and both
                        // colour strings.
                        dualModelItems2[0].ConentItem = new LayoutContentItem(LayouType.文本, mainZone1["content"].ToString(), int.Parse(mainZone1["size"].ToString()), mainZone1["text_color"].ToString(), mainZone1["background_color"].ToString(), int.Parse(mainZone1["animated"].ToString()), int.Parse(mainZone1["speed"].ToString()));
                    }
                    else if (mainZone1["type"].ToString() == "1")
                    {   //type = 1 时
                        // A JSON boolean true prints as "True" and sets mute. A string "true" in
                        // lower case, or the number 1, gives false. A missing "mute" key throws.
                        bool mute = mainZone1["mute"].ToString() == "True" ? true : false;
                        // An empty array gives a media item whose file list stays empty.
                        JArray jarr = mainZone1["content"].Value<JArray>();

                        // The item is stored with an empty list first, and the files are appended
                        // to its MediaContent afterwards. A file that fails to parse partway
                        // through therefore leaves the slot holding the files added before it.
                        dualModelItems2[0].ConentItem = new LayoutContentItem(LayouType.媒体, 
                            int.Parse(mainZone1["animated"].ToString()), 
                            int.Parse(mainZone1["speed"].ToString()), mute, 
                            new List<MediaFileItem>());

                        // foreach casts each element to JObject, so a string or number in the
                        // array throws InvalidCastException.
                        foreach (JObject item in jarr)
                        {
                            // The type is taken from the last four characters of the file name,
                            // in lower case. ".mp4", ".mov" and ".3gp" (".MP4" too) count as video
                            // (false). Anything else, such as ".jpeg", is passed as
                            // true. A name shorter than four characters makes Substring throw.
                            if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                            {
                                // The first argument is the file's zero-based array position plus
                                // 2. The first file gets 2 and the third gets 4, so numbering
                                // follows array order. file_size is parsed as long, which allows
                                // sizes above the int range. A missing file_md5_name, file_path or
                                // file_size throws.
                                dualModelItems2[0].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, false,
                                item["file_md5_name"].ToString(),
                                 item["file_path"].ToString(),
                                long.Parse(item["file_size"].ToString())));
                            }
                            else
                            {
                                // Matches the video branch except for the second argument, true.
                                // Any name not ending in the three video extensions takes this
                                // branch, including a name with no extension at all.
                                dualModelItems2[0].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, true,
                                    item["file_md5_name"].ToString(),
                                    item["file_path"].ToString(),
                                    long.Parse(item["file_size"].ToString())));
                            }
                        }

                    }
                    else if (mainZone1["type"].ToString() == "2")
                    {   //type = 2 时
                        // Web zones carry only their "content" string. No size, colour or speed
                        // is read.
                        dualModelItems2[0].ConentItem = new LayoutContentItem(LayouType.网页, mainZone1["content"].ToString());
                    }
                }
            }
            #endregion


            #region 第二路数据解析
            // zone_2 fills dualModelItems2[1] under the same rules as zone_1; only the slot index
            // differs.
            object Item_zone2 = mainLayoutContent["zone_2"];
            if (Item_zone2 != null && !string.IsNullOrEmpty(Item_zone2.ToString()))
            {
                mainZone2 = JObject.Parse(Item_zone2.ToString());
                if (mainZone2 != null)
                {
                    // 主屏-次行
                    if (mainZone2["type"].ToString() == "-1")
                    {
                        Console.WriteLine("mainZone2 type = -1");
                        // Clears the second main-screen slot, as type -1 does for zone_1.
                        dualModelItems2[1].ConentItem = null;
                    }
                    else if (mainZone2["type"].ToString() == "0")
                    {   //type = 0 时

                        // Needs the same six keys as the zone_1 text branch and fails in the same
                        // ways on missing or non-integer values.
                        dualModelItems2[1].ConentItem = new LayoutContentItem(LayouType.文本, mainZone2["content"].ToString(), int.Parse(mainZone2["size"].ToString()), mainZone2["text_color"].ToString(), mainZone2["background_color"].ToString(), int.Parse(mainZone2["animated"].ToString()), int.Parse(mainZone2["speed"].ToString()));
                    }
                    else if (mainZone2["type"].ToString() == "1")
                    {   //type = 1 时
                        // Uses the same "True" text comparison as zone_1.
                        bool mute = mainZone2["mute"].ToString() == "True" ? true : false;
                        JArray jarr = mainZone2["content"].Value<JArray>();

                        // Built with an empty list before the loop, so files are appended to this
                        // slot's MediaContent in array order.
                        dualModelItems2[1].ConentItem = new LayoutContentItem(LayouType.媒体, int.Parse(mainZone2["animated"].ToString()), int.Parse(mainZone2["speed"].ToString()), mute, new List<MediaFileItem>());

                        foreach (JObject item in jarr)
                        {
                            // Same extension rule as zone_1: the last four characters,
                            // in lower case, and names under four characters throw.
                            if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                            {
                                // Numbering starts again at 2 for the first file of this zone,
                                // because each zone counts its own array.
                                dualModelItems2[1].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, false,
                                item["file_md5_name"].ToString(),
                                 item["file_path"].ToString(),
                                long.Parse(item["file_size"].ToString())));
                            }
                            else
                            {
                                dualModelItems2[1].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, true,
                                    item["file_md5_name"].ToString(),
                                    item["file_path"].ToString(),
                                    long.Parse(item["file_size"].ToString())));
                            }
                        }

                    }
                    else if (mainZone2["type"].ToString() == "2")
                    {   //type = 2 时
                        // A web zone reads only "content"; any other keys in the zone are ignored.
                        dualModelItems2[1].ConentItem = new LayoutContentItem(LayouType.网页, mainZone2["content"].ToString());
                    }
                }
            }
            #endregion


            #region 第三路数据解析
            // zone_3 fills dualModelItems2[2]. This is the highest index used, which is why each
            // list needs three entries.
            object Item_zone3 = mainLayoutContent["zone_3"];
            if (Item_zone3 != null && !string.IsNullOrEmpty(Item_zone3.ToString()))
            {
                mainZone3 = JObject.Parse(Item_zone3.ToString());
                if (mainZone3 != null)
                {
                    // 主屏-第三行
                    if (mainZone3["type"].ToString() == "-1")
                    {
                        Console.WriteLine("mainZone3 type = -1");
                        // Clears the third main-screen slot.
                        dualModelItems2[2].ConentItem = null;
                    }
                    else if (mainZone3["type"].ToString() == "0")
                    {   //type = 0 时

                        // Same arguments in the same order as the other text branches: content,
                        // size, text colour, background colour, animated and speed.
                        dualModelItems2[2].ConentItem = new LayoutContentItem(
                            LayouType.文本,
                            mainZone3["content"].ToString(),
                            int.Parse(mainZone3["size"].ToString()),
                            mainZone3["text_color"].ToString(),
                            mainZone3["background_color"].ToString(),
                            int.Parse(mainZone3["animated"].ToString()),
                            int.Parse(mainZone3["speed"].ToString()));
                    }
                    else if (mainZone3["type"].ToString() == "1")
                    {   //type = 1 时
                        // Uses the same "True" comparison as the other media zones.
                        bool mute = mainZone3["mute"].ToString() == "True" ? true : false;
                        JArray jarr = mainZone3["content"].Value<JArray>();

                        // Starts the third main-screen slot with an empty file list, which the
                        // loop then fills.
                        dualModelItems2[2].ConentItem = new LayoutContentItem(LayouType.媒体, int.Parse(mainZone3["animated"].ToString()), int.Parse(mainZone3["speed"].ToString()), mute, new List<MediaFileItem>());

                        foreach (JObject item in jarr)
                        {
                            // Same extension rule as zone_1: the last four characters,
                            // in lower case, and names under four characters throw.
                            if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                            {
                                dualModelItems2[2].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, false,
                                item["file_md5_name"].ToString(),
                                 item["file_path"].ToString(),
                                long.Parse(item["file_size"].ToString())));
                            }
                            else
                            {
                                dualModelItems2[2].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, true,
                                    item["file_md5_name"].ToString(),
                                    item["file_path"].ToString(),
                                    long.Parse(item["file_size"].ToString())));
                            }
                        }

                    }
                    else if (mainZone3["type"].ToString() == "2")
                    {   //type = 2 时

                        // Web content for the third main-screen slot, taken from "content" alone.
                        dualModelItems2[2].ConentItem = new LayoutContentItem(LayouType.网页, mainZone3["content"].ToString());
                    }
                }
            }
            #endregion

            // 副屏
            JObject subLayoutContent = JObject.Parse(projectContentSub1["layout_content"].ToString());

            // 副屏数据解析
            JObject subZone1 = null;
            // Sub-screen zone objects. Like the main-screen ones, they stay null for zones that
            // are skipped.
            JObject subZone2 = null;
            JObject subZone3 = null;

            #region 第一路数据解析
            // Sub-screen zones write into dualModelItems1, the reverse of the main screen. All
            // main-screen slots are already changed by now, so an exception here leaves the
            // main-screen list updated and the delegate never called.
            object Item_subZone1 = subLayoutContent["zone_1"];
            if (Item_subZone1 != null && !string.IsNullOrEmpty(Item_subZone1.ToString()))
            {
                subZone1 = JObject.Parse(Item_subZone1.ToString());
                if (subZone1 != null)
                {

                    // 副屏-首行
                    if (subZone1["type"].ToString() == "-1")
                    {
                        Console.WriteLine("subZone1 type = -1");
                        // Clears the first sub-screen slot.
                        dualModelItems1[0].ConentItem = null;
                    }
                    else if (subZone1["type"].ToString() == "0")
                    {   //type = 0 时
                        // Has the same key requirements and int.Parse failures as the main-screen
                        // text zones.
                        dualModelItems1[0].ConentItem = new LayoutContentItem(LayouType.文本, subZone1["content"].ToString(), int.Parse(subZone1["size"].ToString()), subZone1["text_color"].ToString(), subZone1["background_color"].ToString(), int.Parse(subZone1["animated"].ToString()), int.Parse(subZone1["speed"].ToString()));
                    }
                    else if (subZone1["type"].ToString() == "1")
                    {   //type = 1 时
                        // Any mute text other than "True" gives false.
                        bool mute = subZone1["mute"].ToString() == "True" ? true : false;
                        JArray jarr = subZone1["content"].Value<JArray>();

                        // The sub-screen media slot starts empty and gains one MediaFileItem per
                        // array element.
                        dualModelItems1[0].ConentItem = new LayoutContentItem(LayouType.媒体, int.Parse(subZone1["animated"].ToString()), int.Parse(subZone1["speed"].ToString()), mute, new List<MediaFileItem>());

                        foreach (JObject item in jarr)
                        {
                            // Same extension rule as the main screen: the last four characters,
                            // in lower case, and names under four characters throw.
                            if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                            {
                                // Numbered from 2 by array position, as on the main screen.
                                dualModelItems1[0].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, false,
                                item["file_md5_name"].ToString(),
                                 item["file_path"].ToString(),
                                long.Parse(item["file_size"].ToString())));
                            }
                            else
                            {
                                dualModelItems1[0].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, true,
                                    item["file_md5_name"].ToString(),
                                    item["file_path"].ToString(),
                                    long.Parse(item["file_size"].ToString())));
                            }
                        }
                    }
                    else if (subZone1["type"].ToString() == "2")
                    {   //type = 2 时
                        // Web content for the first sub-screen slot.
                        dualModelItems1[0].ConentItem = new LayoutContentItem(LayouType.网页, subZone1["content"].ToString());
                    }
                }
            }
            #endregion


            #region 第二路数据解析
            // zone_2 of the sub screen fills dualModelItems1[1].
            object Item_subZone2 = subLayoutContent["zone_2"];
            if (Item_subZone2 != null && !string.IsNullOrEmpty(Item_subZone2.ToString()))
            {
                subZone2 = JObject.Parse(Item_subZone2.ToString());
                if (subZone2 != null)
                {

                    // 副屏-次行
                    if (subZone2["type"].ToString() == "-1")
                    {
                        Console.WriteLine("subZone2 type = -1");
                        // Clears the second sub-screen slot.
                        dualModelItems1[1].ConentItem = null;
                    }
                    else if (subZone2["type"].ToString() == "0")
                    {   //type = 0 时
                        dualModelItems1[1].ConentItem = new LayoutContentItem(LayouType.文本, subZone2["content"].ToString(), int.Parse(subZone2["size"].ToString()), subZone2["text_color"].ToString(), subZone2["background_color"].ToString(), int.Parse(subZone2["animated"].ToString()), int.Parse(subZone2["speed"].ToString()));
                    }
                    else if (subZone2["type"].ToString() == "1")
                    {   //type = 1 时
                        // Same "True" comparison for mute.
                        bool mute = subZone2["mute"].ToString() == "True" ? true : false;
                        JArray jarr = subZone2["content"].Value<JArray>();

                        dualModelItems1[1].ConentItem = new LayoutContentItem(LayouType.媒体, int.Parse(subZone2["animated"].ToString()), int.Parse(subZone2["speed"].ToString()), mute, new List<MediaFileItem>());

                        foreach (JObject item in jarr)
                        {
                            // Same extension rule: the last four characters, in lower case, and
                            // names under four characters throw.
                            if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                            {
                                dualModelItems1[1].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, false,
                                item["file_md5_name"].ToString(),
                                 item["file_path"].ToString(),
                                long.Parse(item["file_size"].ToString())));
                            }
                            else
                            {
                                dualModelItems1[1].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, true,
                                    item["file_md5_name"].ToString(),
                                    item["file_path"].ToString(),
                                    long.Parse(item["file_size"].ToString())));
                            }
                        }

                    }
                    else if (subZone2["type"].ToString() == "2")
                    {   //type = 2 时
                        // Web content for the second sub-screen slot.
                        dualModelItems1[1].ConentItem = new LayoutContentItem(LayouType.网页, subZone2["content"].ToString());
                    }
                }
            }
            #endregion


            #region 第三路数据解析
            // zone_3 of the sub screen fills dualModelItems1[2], the last slot written before the
            // callback.
            object Item_subZone3 = subLayoutContent["zone_3"];
            if (Item_subZone3 != null && !string.IsNullOrEmpty(Item_subZone3.ToString()))
            {
                subZone3 = JObject.Parse(Item_subZone3.ToString());
                if (subZone3 != null)
                {

                    // 副屏-第三行
                    if (subZone3["type"].ToString() == "-1")
                    {
                        Console.WriteLine("subZone3 type = -1");
                        // Clears the third sub-screen slot.
                        dualModelItems1[2].ConentItem = null;
                    }
                    else if (subZone3["type"].ToString() == "0")
                    {   //type = 0 时
                        dualModelItems1[2].ConentItem = new LayoutContentItem(LayouType.文本, subZone3["content"].ToString(), int.Parse(subZone3["size"].ToString()), subZone3["text_color"].ToString(), subZone3["background_color"].ToString(), int.Parse(subZone3["animated"].ToString()), int.Parse(subZone3["speed"].ToString()));
                    }
                    else if (subZone3["type"].ToString() == "1")
                    {   //type = 1 时
                        bool mute = subZone3["mute"].ToString() == "True" ? true : false;
                        JArray jarr = subZone3["content"].Value<JArray>();

                        // Starts the third sub-screen slot with an empty file list, which the loop
                        // then fills.
                        dualModelItems1[2].ConentItem = new LayoutContentItem(LayouType.媒体, int.Parse(subZone3["animated"].ToString()), int.Parse(subZone3["speed"].ToString()), mute, new List<MediaFileItem>());

                        foreach (JObject item in jarr)
                        {
                            // Same extension rule: the last four characters, in lower case, and
                            // names under four characters throw.
                            if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" ||
                                item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                            {
                                dualModelItems1[2].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, false,
                                item["file_md5_name"].ToString(),
                                 item["file_path"].ToString(),
                                long.Parse(item["file_size"].ToString())));
                            }
                            else
                            {
                                dualModelItems1[2].ConentItem.MediaContent.Add(new MediaFileItem(jarr.IndexOf(item) + 2, true,
                                    item["file_md5_name"].ToString(),
                                    item["file_path"].ToString(),
                                    long.Parse(item["file_size"].ToString())));
                            }
                        }

                    }
                    else if (subZone3["type"].ToString() == "2")
                    {   //type = 2 时
                        // Web content for the third sub-screen slot.
                        dualModelItems1[2].ConentItem = new LayoutContentItem(LayouType.网页, subZone3["content"].ToString());
                    }
                }
            }
            #endregion
            // Blocks the calling thread for 100 ms after all six zones are written and before the
            // callback. That thread does no other work during the pause.
            Thread.Sleep(100);

            // Runs synchronously on the thread that called StartLoading, and only if no zone
            // threw. The arguments are in constructor order: the sub-screen list, then the
            // main-screen list. A null delegate throws NullReferenceException here.
            setTxtReturnDualDelegate(dualModelItems1, dualModelItems2);
        }
    }

    /// <summary>
    /// Zone content types as LayoutContentItem stores them: 0 text, 1 media, 2 web.
    /// </summary>
    public static class LayouType
    {
        /// <summary>
        /// The branches above match the JSON "type" as the strings "0", "1" and "2" and pass these
        /// constants. The values agree, but nothing ties them together. Type -1 has no constant
        /// because it stores null.
        /// </summary>
        public const int 文本 = 0;
        public const int 媒体 = 1;
        public const int 网页 = 2;
    }
}
