/*
 * Holds one play-time setting, made of a 724 flag, seven day flags and a start and end time, and
 * turns such values into the play_time JSON object. The static converter reads no instance, so a
 * caller with an instance must pass its properties in as arguments.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace DSCreatorDuo.EntityItem
{
    /// <summary>
    /// 時段內容實體類
    /// </summary>
    public class PlayTimeItem
    {
        /// <summary>
        /// 屬性
        /// </summary>
        public bool mode_724 { get; set; }
        /// <summary>
        /// 屬性
        /// </summary>
        public List<bool> weekday { get; set; }
        /// <summary>
        /// 屬性
        /// </summary>
        public int start_time { get; set; }
        /// <summary>
        /// 屬性
        /// </summary>
        public int end_time { get; set; }

        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="mode_724"></param>
        /// <param name="weekday"></param>
        /// <param name="start_time"></param>
        /// <param name="end_time"></param>
        public PlayTimeItem(bool mode_724, List<bool> weekday, int start_time, int end_time)
        {
            this.mode_724 = mode_724;
            // Keeps the caller's list itself, so later changes to that list show through weekday.
            this.weekday = weekday;
            this.start_time = start_time;
            this.end_time = end_time;
        }

        /// <summary>
        /// 將時段內容轉換成JSON
        /// </summary>
        /// <param name="mode_724"></param>
        /// <param name="weekday"></param>
        /// <param name="start_time"></param>
        /// <param name="end_time"></param>
        /// <returns></returns>
        public static JObject changeToJSON(bool mode_724, List<bool> weekday, int start_time, int end_time)
        {
            // weekday is read by position, from 0 for Sunday up to 6 for Saturday. It needs at
            // least seven entries or the indexer throws, and entries past the seventh are ignored.
            JObject weekdayObject = new JObject(
                new JProperty("sun", weekday[0]),
                new JProperty("mon", weekday[1]),
                new JProperty("tue", weekday[2]),
                new JProperty("wed", weekday[3]),
                new JProperty("thu", weekday[4]),
                new JProperty("fri", weekday[5]),
                new JProperty("sat", weekday[6])
            );
            // The flag is written under the key 724_mode, and the times are written exactly as
            // given with no range check, so start_time 800 and end_time 1700 come out as 800 and
            // 1700.
            JObject jObject = new JObject(
                new JProperty("724_mode", mode_724),
                new JProperty("weekday", weekdayObject),
                new JProperty("start_time", start_time),
                new JProperty("end_time", end_time)
            );
            return jObject;
        }
    }
}
