using System.Collections.Generic;
using DSCreatorDuo.EntityItem;
using Newtonsoft.Json.Linq;
using Xunit;

namespace App.Tests
{
    public class ProjectJsonTests
    {
        // Built as MainWindow.txtJsonDual builds it: screen 2 is the main screen, screen 1 the sub screen.
        private static JObject DualProject(string mainTemplate, List<JObject> mainZones, string subTemplate, List<JObject> subZones)
        {
            JObject playTime = PlayTimeItem.changeToJSON(false, new List<bool> { false, true, false, true, false, false, true }, 480, 1020);
            return JObject.Parse(ProjectItem.changeDualJSON(projectName: "Lobby", screen2_content: ScreenItem.changeToJSON(mainTemplate, mainZones),
                screen1_content: ScreenItem.changeToJSON(subTemplate, subZones), playTime));
        }

        [Fact]
        public void DualProjectHoldsTheKeysThePreviewAndLoaderRead()
        {
            JArray media = new JArray(MediaFileItem.changeToJSON("0cc175b9c0f1b6a831c399e269772661.mp4", @"C:\clips\a.mp4", 2048));
            List<JObject> mainZones = new List<JObject>
            {
                LayoutContentItem.changeToJSON_Text(textContent: "Welcome", type: 0, textSize: 48, textColor: "#FFFFFF", bgColor: "#1967FF", textAnimated: 1, textSpeed: 2),
                LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: 1, mediaSpeed: 10, mute: true, media_content: media),
                LayoutContentItem.changeToJSON_Web(2, "https://example.org")
            };
            List<JObject> subZones = new List<JObject> { LayoutContentItem.changeToJSON_None(-1) };

            JObject project = DualProject("16_9_H_1", mainZones, "16_9_H_0", subZones);

            Assert.Equal("Lobby", project["project_name"].ToString());
            JObject main = (JObject)project["main_screen"];
            Assert.Equal("16_9_H_1", main["layout_template"].ToString());
            JObject text = (JObject)main["layout_content"]["zone_1"];
            Assert.Equal(0, (int)text["type"]);
            Assert.Equal("Welcome", text["content"].ToString());
            Assert.Equal(48, (int)text["size"]);
            Assert.Equal("#FFFFFF", text["text_color"].ToString());
            Assert.Equal("#1967FF", text["background_color"].ToString());
            Assert.Equal(1, (int)text["animated"]);
            Assert.Equal(2, (int)text["speed"]);
            JObject mediaZone = (JObject)main["layout_content"]["zone_2"];
            Assert.Equal(1, (int)mediaZone["type"]);
            Assert.Equal(1, (int)mediaZone["animated"]);
            Assert.Equal(10, (int)mediaZone["speed"]);
            Assert.Equal("True", mediaZone["mute"].ToString());
            JObject file = (JObject)mediaZone["content"][0];
            Assert.Equal("0cc175b9c0f1b6a831c399e269772661.mp4", file["file_md5_name"].ToString());
            Assert.Equal(@"C:\clips\a.mp4", file["file_path"].ToString());
            Assert.Equal(2048, (long)file["file_size"]);
            JObject web = (JObject)main["layout_content"]["zone_3"];
            Assert.Equal(2, (int)web["type"]);
            Assert.Equal("https://example.org", web["content"].ToString());

            JObject sub = (JObject)project["sub_screen"];
            Assert.Equal("16_9_H_0", sub["layout_template"].ToString());
            Assert.Equal(-1, (int)sub["layout_content"]["zone_1"]["type"]);

            JObject playTime = (JObject)project["play_time"];
            Assert.False((bool)playTime["724_mode"]);
            Assert.True((bool)playTime["weekday"]["mon"]);
            Assert.True((bool)playTime["weekday"]["sat"]);
            Assert.False((bool)playTime["weekday"]["sun"]);
            Assert.Equal(480, (int)playTime["start_time"]);
            Assert.Equal(1020, (int)playTime["end_time"]);
        }

        [Theory]
        [InlineData("16_9_H_0")]
        [InlineData("9_16_V_0")]
        [InlineData("4_3_H_0")]
        public void OneZoneTemplateWritesOnlyZoneOne(string template)
        {
            List<JObject> zones = new List<JObject> { LayoutContentItem.changeToJSON_Web(2, "https://example.org"), null, null };

            JObject content = (JObject)ScreenItem.changeToJSON(template, zones)["layout_content"];

            Assert.Equal(new[] { "zone_1" }, ToNames(content));
        }

        [Fact]
        public void ThreeZoneTemplateKeepsEmptyZones()
        {
            List<JObject> zones = new List<JObject> { LayoutContentItem.changeToJSON_None(-1), LayoutContentItem.changeToJSON_Web(2, "https://example.org"), LayoutContentItem.changeToJSON_None(-1) };

            JObject content = (JObject)ScreenItem.changeToJSON("9_16_V_1", zones)["layout_content"];

            Assert.Equal(new[] { "zone_1", "zone_2", "zone_3" }, ToNames(content));
            Assert.Equal(-1, (int)content["zone_3"]["type"]);
        }

        private static string[] ToNames(JObject content)
        {
            List<string> names = new List<string>();
            foreach (JProperty property in content.Properties())
            {
                names.Add(property.Name);
            }
            return names.ToArray();
        }
    }
}
