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
        /// <param name="project_name"></param>
        /// <param name="single_screen"></param>
        /// <param name="play_time"></param>
        /// <returns></returns>
        public static string changeSingleJSON(string project_name, JObject single_screen, JObject play_time)
        {
            // 創建一個JSON對象
            JObject singleObject = new JObject(
                new JProperty("project_name", project_name),
                new JProperty("single_screen", single_screen),
                new JProperty("play_time", play_time)
            );
            // The full project JSON is written to the console each time this runs.
            Console.WriteLine("ProjectItem changeSingleJSON singleObject: {0}", singleObject.ToString());
            // The result is indented text from JObject.ToString(). The play_time object is nested
            // as is, next to single_screen.
            return singleObject.ToString();
        }

        /// <summary>
        /// 轉換成雙螢幕專案內容JSON
        /// </summary>
        /// <param name="project_name"></param>
        /// <param name="main_screen"></param>
        /// <param name="sub_screen"></param>
        /// <param name="play_time"></param>
        /// <returns></returns>
        public static string changeDualJSON(string project_name, JObject main_screen, JObject sub_screen, JObject play_time)
        {
            // 創建一個JSON對象
            JObject dualObject = new JObject(
                new JProperty("project_name", project_name),
                new JProperty("main_screen", main_screen),
                new JProperty("sub_screen", sub_screen),
                new JProperty("play_time", play_time)
            );
            // The whole dual-screen JSON, including both screen objects, is echoed to the console.
            Console.WriteLine("ProjectItem changeDualJSON dualObject: {0}", dualObject.ToString());
            // Output keeps the order project_name, main_screen, sub_screen, play_time. No check is
            // made that either screen is non-null.
            return dualObject.ToString();
        }
    }
}
