/*
 * Builds the top-level project JSON text for a single-screen or a dual-screen project from screen
 * and play-time objects that are already built. Each method writes the text to the console and
 * returns that same text, indented.
 */
using Newtonsoft.Json.Linq;
using System;

namespace DSCreatorDuo.EntityItem
{
    /// <summary>
    /// 專案內容類
    /// </summary>
    public class ProjectItem
    {
        /// <summary>
        /// 轉換成單螢幕專案內容JSON
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="screen_content"></param>
        /// <param name="play_time"></param>
        /// <returns></returns>
        public static string changeSingleJSON(string projectName, JObject screen_content, JObject play_time)
        {
            // 創建一個JSON對象
            JObject singleObject = new JObject(
                new JProperty("project_name", projectName),
                new JProperty("single_screen", screen_content),
                new JProperty("play_time", play_time)
            );
            // The single_screen value written here is what LoadJsonSingle later reads, taking its
            // layout_content to fill the zones.
            Console.WriteLine("ProjectItem changeSingleJSON singleObject: {0}", singleObject.ToString());
            return singleObject.ToString();
        }

        /// <summary>
        /// 轉換成雙螢幕專案內容JSON
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="screen2_content">main_screen</param>
        /// <param name="screen1_content">sub_screen</param>
        /// <param name="play_time"></param>
        /// <returns></returns>
        public static string changeDualJSON(string projectName, JObject screen2_content, JObject screen1_content, JObject play_time)
        {
            // 創建一個JSON對象
            JObject dualObject = new JObject(
                new JProperty("project_name", projectName),
                new JProperty("main_screen", screen2_content),
                new JProperty("sub_screen", screen1_content),
                new JProperty("play_time", play_time)
            );
            // The names cross over: screen2_content is stored as main_screen and screen1_content
            // as sub_screen, so swapping the arguments swaps the screens.
            Console.WriteLine("ProjectItem changeDualJSON dualObject: {0}", dualObject.ToString());
            return dualObject.ToString();
        }
    }
}
