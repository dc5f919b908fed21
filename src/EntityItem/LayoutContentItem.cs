/*
 * Holds the settings of one layout area and builds the JSON objects that describe it.
 * MediaFileItem records one media file's index, kind flag, hash name, path and size.
 * LayoutContentItem carries text, media or web settings, depending on which constructor fills it.
 * The static changeToJSON methods never read an instance: every value comes in as an argument, and
 * the media file list arrives as an already built JArray.
 */
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo.EntityItem
{
    public class MediaFileItem
    {
        public int MediaIndex { get; set; }
        public bool FileType { get; set; }
        public string file_md5_name { get; set; }
        public string file_path { get; set; }
        public long file_size { get; set; }
        public MediaFileItem(int mediaIndex, bool type, string fileName, string path, long size)
        {
            MediaIndex = mediaIndex;
            FileType = type;
            file_md5_name = fileName;
            file_path = path;
            file_size = size;
        }
        /// <summary>
        /// The output has only file_md5_name, file_path and file_size, built from the arguments;
        /// MediaIndex and FileType have no key in it.
        /// </summary>
        public static JObject changeToJSON(string fileName, string path, long size)
        {
            JObject jsonStr = new JObject();

            jsonStr.Add(new JProperty("file_md5_name", fileName));
            jsonStr.Add(new JProperty("file_path", path));
            jsonStr.Add(new JProperty("file_size", size));

            return jsonStr;
        }
    }

    //模板設置Item
    public class LayoutContentItem
    {
        //文字
        public int type { get; set; }
        public string TextContent { get; set; }
        public int TextSize { get; set; }
        public string TextTextColor { get; set; }
        public string TextBackgroundColor { get; set; }
        public int TextAnimated { get; set; }
        public int TextSpeed { get; set; }
        /// <summary>
        /// The text constructor leaves the media and web properties at their defaults: 0, false or
        /// null.
        /// </summary>
        public LayoutContentItem(int type, string content, int size, string text_color, string background_color, int animated, int speed)
        {
            this.type = type;
            TextContent = content;
            TextSize = size;
            TextTextColor = text_color;
            TextBackgroundColor = background_color;
            TextAnimated = animated;
            TextSpeed = speed;
        }

        //視屏&圖片
        public int MediaAnimated { get; set; }
        public int MediaSpeed { get; set; }
        public bool MediaMute { get; set; }
        public List<MediaFileItem> MediaContent { get; set; }
        /// <summary>
        /// The media constructor leaves the text fields at their defaults and stores the caller's
        /// list object itself, so later changes to that list show through MediaContent.
        /// </summary>
        public LayoutContentItem(int type, int animated, int speed, bool mute, List<MediaFileItem> content)
        {
            this.type = type;
            MediaAnimated = animated;
            MediaSpeed = speed;
            MediaMute = mute;
            MediaContent = content;
        }

        //網頁
        public string WebContent { get; set; }
        /// <summary>
        /// This constructor is told apart from the text one only by its two parameters, and it sets
        /// nothing but type and WebContent.
        /// </summary>
        public LayoutContentItem(int type, string content)
        {
            this.type = type;
            WebContent = content;
        }
        /// <summary>
        /// Gives only the "type" key, for an area that carries no content settings.
        /// </summary>
        public static JObject changeToJSON_None(int type)
        {
            JObject jsonStr = new JObject();

            jsonStr.Add(new JProperty("type", type));

            return jsonStr;
        }
        /// <summary>
        /// "content" holds a string here, a JArray in changeToJSON_Media and a string in
        /// changeToJSON_Web, so a reader must look at "type" first.
        /// </summary>
        public static JObject changeToJSON_Text(int type, string textContent, int textSize, string textColor, string bgColor, int textAnimated, int textSpeed)
        {

            JObject jsonStr = new JObject();

            jsonStr.Add(new JProperty("type", type));
            jsonStr.Add(new JProperty("content", textContent));
            jsonStr.Add(new JProperty("size", textSize
                ));
            jsonStr.Add(new JProperty("text_color", textColor));
            jsonStr.Add(new JProperty("background_color", bgColor));
            jsonStr.Add(new JProperty("animated", textAnimated));
            jsonStr.Add(new JProperty("speed", textSpeed));

            return jsonStr;
        }
        /// <summary>
        /// Media areas reuse the "animated" and "speed" key names of text areas and add "mute" and
        /// the file array under "content".
        /// </summary>
        public static JObject changeToJSON_Media(int type, int mediaAnimated, int mediaSpeed, bool mute, JArray media_content)
        {

            JObject jsonStr = new JObject();

            jsonStr.Add(new JProperty("type", type));
            jsonStr.Add(new JProperty("animated", mediaAnimated));
            jsonStr.Add(new JProperty("speed", mediaSpeed));
            jsonStr.Add(new JProperty("mute", mute));
            jsonStr.Add(new JProperty("content", media_content));

            return jsonStr;
        }
        public static JObject changeToJSON_Web(int type, string content)
        {
            JObject jsonStr = new JObject();

            jsonStr.Add(new JProperty("type", type));
            jsonStr.Add(new JProperty("content", content));

            return jsonStr;
        }
    }
}
