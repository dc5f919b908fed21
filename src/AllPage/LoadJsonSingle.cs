/*
 * Rebuilds the per-zone content of a saved single-screen project into the caller's list of
 * ModelTypeItem, then hands that list back through a delegate. The constructor only stores the
 * project JSON, the list and the delegate, and StartLoading does all the work. StartLoading reads
 * single_screen, then its layout_content. For each of zone_1, zone_2 and zone_3 it sets the
 * ConentItem of list entry 0, 1 or 2 to a text, media or web item, or clears it. It then passes
 * that same list to the delegate.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using DSCreatorDuo.EntityItem;

namespace DSCreatorDuo.AllPage
{
    /// <summary>
    /// 載入JSON單螢幕類
    /// </summary>
    public class LoadJsonSingle
    {
        /// <summary>
        /// 類的全域變數
        /// </summary>
        private Newtonsoft.Json.Linq.JObject projectContent;
        /// <summary>
        /// Always replaced by the constructor argument, so this empty list is never the one that
        /// gets filled.
        /// </summary>
        private List<ModelTypeItem> modelItems = new List<ModelTypeItem>() { };
        /// <summary>
        /// Invoked once, at the end of StartLoading, with the filled list.
        /// </summary>
        private CreateProjectAddContent.TxtLoadJsonSingle setTxtReturnDelegate;

        /// <summary>
        /// 載入JSON單螢幕類建構子
        /// </summary>
        public LoadJsonSingle(Newtonsoft.Json.Linq.JObject ProjectContent, List<ModelTypeItem> ModelItems, CreateProjectAddContent.TxtLoadJsonSingle SetTxtReturnDelegate)
        {
            this.setTxtReturnDelegate = SetTxtReturnDelegate;
            this.projectContent = ProjectContent;
            // The list is stored by reference, so StartLoading changes the caller's own entries in
            // place. Its entries for zones 1 to 3 are reached by index 0 to 2, and a list too
            // short for a zone that holds a known type throws on assignment.
            this.modelItems = ModelItems;
        }

        /// <summary>
        /// 開始載入JSON單螢幕
        /// </summary>
        public void StartLoading()
        {
            // single_screen and then layout_content are each turned to text and parsed again. Each
            // may therefore be a nested object or a string holding JSON text, but a missing
            // single_screen key gives null and the ToString call throws.
            JObject singleScreen = JObject.Parse(JObject.Parse(this.projectContent["single_screen"].ToString())["layout_content"].ToString());
            JObject zone1Object = null;
            JObject zone2Object = null;
            JObject zone3Object = null;
            // 分割item
            var zone1 = singleScreen["zone_1"];
            if (zone1 != null)
            {
                string zone1String = zone1.ToString();
                if (!string.IsNullOrEmpty(zone1String))
                {
                    zone1Object = JObject.Parse(zone1String);
                    if (zone1Object != null)
                    {
                        // The type is compared as text, so a number -1 and a string "-1" both
                        // match. Any type other than -1, 0, 1 or 2 leaves modelItems[0] unchanged.
                        // Every key a branch reads must exist, or ToString on the missing token
                        // throws.
                        if (zone1Object["type"].ToString() == "-1")
                        {
                            Console.WriteLine("zone1 type = -1");
                            // Type -1 marks an empty zone, so the entry's content is set to null
                            // rather than left as it was.
                            modelItems[0].ConentItem = null;
                        }
                        else if (zone1Object["type"].ToString() == "0")
                        {
                            // Text zone: size, animated and speed must be whole numbers in Int32
                            // range, for example size 24 and speed 3. A decimal such as 24.5
                            // prints as "24.5" and makes Int32.Parse throw.
                            modelItems[0].ConentItem = new LayoutContentItem(LayouType.文本, zone1Object["content"].ToString(), Int32.Parse(zone1Object["size"].ToString()), zone1Object["text_color"].ToString(), zone1Object["background_color"].ToString(), Int32.Parse(zone1Object["animated"].ToString()), Int32.Parse(zone1Object["speed"].ToString()));
                        }
                        else if (zone1Object["type"].ToString() == "1")
                        {
                            // mute is true only when the value prints as "True", which a JSON
                            // boolean true does; a string "true" in lower case gives false.
                            bool mute = zone1Object["mute"].ToString() == "True" ? true : false;
                            JArray mediaObject = zone1Object["content"].Value<JArray>();
                            // The media item starts with an empty list, which the loop below fills
                            // in array order; each array element must be an object, or the cast in
                            // the foreach throws.
                            modelItems[0].ConentItem = new LayoutContentItem(LayouType.媒体, Int32.Parse(zone1Object["animated"].ToString()), Int32.Parse(zone1Object["speed"].ToString()), mute, new List<MediaFileItem>() { });
                            foreach (JObject item in mediaObject)
                            {
                                // Only the last four characters are compared, in lower case, so
                                // ".MP4" is a video too; a name shorter than four characters
                                // throws.
                                if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" || item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" || item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                                {
                                    // Video names (.mp4, .mov, .3gp) get false as the second
                                    // argument and all other names get true. The first argument is
                                    // the element's position plus two, so the first file gets 2
                                    // and the third gets 4, and file_size must parse as Int64.
                                    modelItems[0].ConentItem.MediaContent.Add(new MediaFileItem(mediaObject.IndexOf(item) + 2, false, item["file_md5_name"].ToString(), item["file_path"].ToString(), Int64.Parse(item["file_size"].ToString())));
                                }
                                else
                                {
                                    modelItems[0].ConentItem.MediaContent.Add(new MediaFileItem(mediaObject.IndexOf(item) + 2, true, item["file_md5_name"].ToString(), item["file_path"].ToString(), Int64.Parse(item["file_size"].ToString())));
                                }
                            }
                        }
                        else if (zone1Object["type"].ToString() == "2")
                        {
                            // Web zone: only content is read, so any size, colour or timing keys
                            // are ignored.
                            modelItems[0].ConentItem = new LayoutContentItem(LayouType.网页, zone1Object["content"].ToString());
                        }
                    }
                }
            }
            // zone_2 repeats the zone_1 steps exactly, writing to list entry 1.
            var zone2 = singleScreen["zone_2"];
            if (zone2 != null)
            {
                string zone2String = zone2.ToString();
                if (!string.IsNullOrEmpty(zone2String))
                {
                    zone2Object = JObject.Parse(zone2String);
                    if (zone2Object != null)
                    {
                        if (zone2Object["type"].ToString() == "-1")
                        {
                            Console.WriteLine("zone2 type = -1");
                            modelItems[1].ConentItem = null;
                        }
                        else if (zone2Object["type"].ToString() == "0")
                        {
                            modelItems[1].ConentItem = new LayoutContentItem(LayouType.文本, zone2Object["content"].ToString(), Int32.Parse(zone2Object["size"].ToString()), zone2Object["text_color"].ToString(), zone2Object["background_color"].ToString(), Int32.Parse(zone2Object["animated"].ToString()), Int32.Parse(zone2Object["speed"].ToString()));
                        }
                        else if (zone2Object["type"].ToString() == "1")
                        {
                            bool mute = zone2Object["mute"].ToString() == "True" ? true : false;
                            JArray mediaObject = zone2Object["content"].Value<JArray>();
                            modelItems[1].ConentItem = new LayoutContentItem(LayouType.媒体, Int32.Parse(zone2Object["animated"].ToString()), Int32.Parse(zone2Object["speed"].ToString()), mute, new List<MediaFileItem>() { });
                            foreach (JObject item in mediaObject)
                            {
                                if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" || item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" || item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                                {
                                    modelItems[1].ConentItem.MediaContent.Add(new MediaFileItem(mediaObject.IndexOf(item) + 2, false, item["file_md5_name"].ToString(), item["file_path"].ToString(), Int64.Parse(item["file_size"].ToString())));
                                }
                                else
                                {
                                    modelItems[1].ConentItem.MediaContent.Add(new MediaFileItem(mediaObject.IndexOf(item) + 2, true, item["file_md5_name"].ToString(), item["file_path"].ToString(), Int64.Parse(item["file_size"].ToString())));
                                }
                            }
                        }
                        else if (zone2Object["type"].ToString() == "2")
                        {
                            modelItems[1].ConentItem = new LayoutContentItem(LayouType.网页, zone2Object["content"].ToString());
                        }
                    }
                }
            }
            // zone_3 repeats the same steps, writing to list entry 2.
            var zone3 = singleScreen["zone_3"];
            if (zone3 != null)
            {
                string zone3String = zone3.ToString();
                if (!string.IsNullOrEmpty(zone3String))
                {
                    zone3Object = JObject.Parse(zone3String);
                    if (zone3Object != null)
                    {
                        if (zone3Object["type"].ToString() == "-1")
                        {
                            Console.WriteLine("zone3 type = -1");
                            modelItems[2].ConentItem = null;
                        }
                        else if (zone3Object["type"].ToString() == "0")
                        {
                            modelItems[2].ConentItem = new LayoutContentItem(LayouType.文本, zone3Object["content"].ToString(), Int32.Parse(zone3Object["size"].ToString()), zone3Object["text_color"].ToString(), zone3Object["background_color"].ToString(), Int32.Parse(zone3Object["animated"].ToString()), Int32.Parse(zone3Object["speed"].ToString()));
                        }
                        else if (zone3Object["type"].ToString() == "1")
                        {
                            bool mute = zone3Object["mute"].ToString() == "True" ? true : false;
                            JArray mediaObject = zone3Object["content"].Value<JArray>();
                            modelItems[2].ConentItem = new LayoutContentItem(LayouType.媒体, Int32.Parse(zone3Object["animated"].ToString()), Int32.Parse(zone3Object["speed"].ToString()), mute, new List<MediaFileItem>() { });
                            foreach (JObject item in mediaObject)
                            {
                                if (item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mp4" || item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".mov" || item["file_md5_name"].ToString().Substring(item["file_md5_name"].ToString().Length - 4, 4).ToLower() == ".3gp")
                                {
                                    modelItems[2].ConentItem.MediaContent.Add(new MediaFileItem(mediaObject.IndexOf(item) + 2, false, item["file_md5_name"].ToString(), item["file_path"].ToString(), Int64.Parse(item["file_size"].ToString())));
                                }
                                else
                                {
                                    modelItems[2].ConentItem.MediaContent.Add(new MediaFileItem(mediaObject.IndexOf(item) + 2, true, item["file_md5_name"].ToString(), item["file_path"].ToString(), Int64.Parse(item["file_size"].ToString())));
                                }
                            }
                        }
                        else if (zone3Object["type"].ToString() == "2")
                        {
                            modelItems[2].ConentItem = new LayoutContentItem(LayouType.网页, zone3Object["content"].ToString());
                        }
                    }
                }
            }

            // Blocks the calling thread for 100 ms, then passes the same list that was filled in
            // place to the delegate; if the delegate is null, that call throws.
            Thread.Sleep(100);
            // 輸出參數至內容視窗
            setTxtReturnDelegate(modelItems);
        }
    }
}
