/*
 * Builds a dual-screen project from the app's item helpers and checks the key names and values
 * they write: each zone kind and its fields, a media file entry, a one-zone sub screen and the
 * play time. ToNames lists an object's property names in order for the zone-count check.
 */
using System.Collections.Generic;
using DSCreatorDuo.EntityItem;
using Newtonsoft.Json.Linq;
using Xunit;

namespace App.Tests
{
    public class ProjectJsonTests
    {
        [Fact]
        public void DualProjectHoldsTheKeysThePreviewAndLoaderRead()
        {
            // Takes the md5 file name, the local path and the size in bytes, which are read back
            // below as file_md5_name, file_path and file_size.
            JArray media = new JArray(MediaFileItem.changeToJSON("0cc175b9c0f1b6a831c399e269772661.mp4", @"C:\clips\a.mp4", 2048));
            // Zones are numbered from 1 in list order: text becomes zone_1, media zone_2, web
            // zone_3.
            List<JObject> mainZones = new List<JObject>
            {
                LayoutContentItem.changeToJSON_Text(textContent: "Welcome", type: 0, textSize: 48, textColor: "#FFFFFF", bgColor: "#1967FF", textAnimated: 1, textSpeed: 2),
                LayoutContentItem.changeToJSON_Media(type: 1, mediaAnimated: 1, mediaSpeed: 10, mute: true, media_content: media),
                LayoutContentItem.changeToJSON_Web(2, "https://example.org")
            };
            // The none zone is written with type -1, as the sub screen assert expects.
            List<JObject> subZones = new List<JObject> { LayoutContentItem.changeToJSON_None(-1) };

            // The weekday list starts at Sunday, so indexes 1, 3 and 6 set Monday, Wednesday and
            // Saturday. 480 to 1020 minutes is 08:00 to 17:00.
            JObject playTime = PlayTimeItem.changeToJSON(false, new List<bool> { false, true, false, true, false, false, true }, 480, 1020);

            // Built as MainWindow.txtJsonDual builds it: screen 2 is the main screen, screen 1 the sub screen.
            JObject project = JObject.Parse(ProjectItem.changeDualJSON(projectName: "Lobby", screen2_content: ScreenItem.changeToJSON("16_9_H_1", mainZones),
                screen1_content: ScreenItem.changeToJSON("16_9_H_0", subZones), playTime));

            Assert.Equal("Lobby", project["project_name"].ToString());
            JObject main = (JObject)project["main_screen"];
            Assert.Equal("16_9_H_1", main["layout_template"].ToString());
            // The text helper's arguments land under other names: textContent as content, textSize
            // as size, bgColor as background_color, and textAnimated and textSpeed as animated and
            // speed.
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
            // The check holds whether mute is stored as the boolean true, whose ToString gives
            // "True", or as that text.
            Assert.Equal("True", mediaZone["mute"].ToString());
            // A media zone's content is the media_content array, so its first entry is the file
            // built above.
            JObject file = (JObject)mediaZone["content"][0];
            Assert.Equal("0cc175b9c0f1b6a831c399e269772661.mp4", file["file_md5_name"].ToString());
            Assert.Equal(@"C:\clips\a.mp4", file["file_path"].ToString());
            Assert.Equal(2048, (long)file["file_size"]);
            JObject web = (JObject)main["layout_content"]["zone_3"];
            Assert.Equal(2, (int)web["type"]);
            Assert.Equal("https://example.org", web["content"].ToString());

            // A one-zone template writes only zone_1.
            JObject sub = (JObject)project["sub_screen"];
            Assert.Equal("16_9_H_0", sub["layout_template"].ToString());
            // ToNames keeps document order, so this also proves zone_1 is the only key.
            Assert.Equal(new[] { "zone_1" }, ToNames((JObject)sub["layout_content"]));
            Assert.Equal(-1, (int)sub["layout_content"]["zone_1"]["type"]);

            playTime = (JObject)project["play_time"];
            Assert.False((bool)playTime["724_mode"]);
            Assert.True((bool)playTime["weekday"]["mon"]);
            Assert.True((bool)playTime["weekday"]["sat"]);
            Assert.False((bool)playTime["weekday"]["sun"]);
            Assert.Equal(480, (int)playTime["start_time"]);
            Assert.Equal(1020, (int)playTime["end_time"]);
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
