/*
 * Builds one screen object holding a layout template name and the content of that layout's zones.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace DSCreatorDuo.EntityItem
{
    /// <summary>
    /// 螢幕內容實體類
    /// </summary>
    public class ScreenItem
    {
        /// <summary>
        /// 將螢幕內容轉換為JSON格式
        /// </summary>
        /// <param name="layout_template"></param>
        /// <param name="layout_content"></param>
        /// <returns></returns>
        public static JObject changeToJSON(string layout_template, List<JObject> layout_content)
        {
            JObject contentObject = null;
            // The three templates named here store only zone_1, taken from layout_content[0]. Any
            // other name, including an unknown one, stores three zones and needs at least three
            // entries.
            if(layout_template == "16_9_H_0" || layout_template == "9_16_V_0" || layout_template == "4_3_H_0")
            {
                contentObject = new JObject(
                    new JProperty("zone_1", layout_content[0])
                );
            }
            else
            {
                // Each conditional yields the entry itself, so a null entry becomes a JSON null
                // zone, which LoadJsonSingle skips.
                contentObject = new JObject(
                    new JProperty("zone_1", layout_content[0] != null ? layout_content[0] : null),
                    new JProperty("zone_2", layout_content[1] != null ? layout_content[1] : null),
                    new JProperty("zone_3", layout_content[2] != null ? layout_content[2] : null)
                );
            }
            // 創建一個JSON對象
            JObject jObject = new JObject(
                new JProperty("layout_template", layout_template),
                new JProperty("layout_content", contentObject)
            );

            return jObject;
        }
    }
}
