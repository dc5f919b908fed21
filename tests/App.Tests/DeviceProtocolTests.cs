using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DeviceStandIn;
using DSCreatorDuo.EntityItem;
using DSCreatorDuo.Security;
using DSCreatorDuo.UDPAndTCP;
using Newtonsoft.Json.Linq;
using Xunit;

namespace App.Tests
{
    // The device ports are fixed, so these tests sit in one class and run one after another.
    // Each one starts its own stand-in on 127.0.0.1 and stops it at the end.
    public class DeviceProtocolTests : IDisposable
    {
        private const string Ip = "127.0.0.1";
        private Device device;

        private Device StartDevice()
        {
            // Empty password and 32 GB free, so a 2048-byte project never reports no_free_space.
            device = new Device("Lobby", Ip, "", 32);
            device.Start();
            return device;
        }

        public void Dispose()
        {
            device?.Stop();
        }

        [Fact]
        public void RenameThenPasswordAreHeldByTheDevice()
        {
            StartDevice();

            new TCPChangeDeviceName().StartTCPChangeDeviceName(Ip, "Hall");
            new TCPChangePassword().StartTCPChangePassword(Ip, "pass1234");

            Assert.Equal("Hall", device.Name);
            // The device keeps the Base64 AES text the app sent, so decrypting it with the app's
            // key and IV must give back the plain password.
            Assert.Equal("pass1234", SecurityManager.aesDecryptBase64(SecurityManager.AES_Key, SecurityManager.AES_IV, device.Password));
        }

        [Fact]
        public void SentSettingsComeBack()
        {
            StartDevice();
            // Json.NET accepts the single-quoted JSON. Monday carries one period, 60 to 120.
            JObject sleepSchedule = JObject.Parse("{'sun':[],'mon':[{'start_time':60,'end_time':120}],'tue':[],'wed':[],'thu':[],'fri':[],'sat':[]}");
            JObject settings = new JObject
            {
                { "audio_output_enable", false },
                { "audio_output_mode", 1 },
                { "play_automatically_after_booting", false },
                { "sleep_mode", true },
                { "sleep_schedule", sleepSchedule }
            };

            Assert.Equal(1, new TCPSendDeviceConfig().StartTCPSendDeviceConfig(Ip, settings));
            JObject reply = JObject.Parse(new TCPGetDeviceConfig().StartTCPGetDeviceConfig(Ip));

            Assert.Equal("1", reply["result"].ToString());
            Assert.True(JToken.DeepEquals(settings, reply["settings"]));

            // A sleep schedule of many periods makes a reply longer than one 4096-byte read.
            foreach (JProperty day in sleepSchedule.Properties())
                for (int start = 180; start < 1440; start += 60)
                    ((JArray)day.Value).Add(new JObject { { "start_time", start }, { "end_time", start + 30 } });
            // The loop adds periods starting at 180, 240 and so on up to 1380 to every day: 21 per
            // day, 147 in all. At more than 30 bytes each, the reply exceeds 4400 bytes, so the
            // client must keep reading after its first 4096.
            Assert.Equal(1, new TCPSendDeviceConfig().StartTCPSendDeviceConfig(Ip, settings));
            Assert.True(JToken.DeepEquals(settings, JObject.Parse(new TCPGetDeviceConfig().StartTCPGetDeviceConfig(Ip))["settings"]));
        }

        [Fact]
        public void UploadedProjectWithoutMediaShowsOnItsDays()
        {
            StartDevice();
            // The weekday list starts at Sunday, so indexes 1 and 3 mark Monday and Wednesday. 480
            // and 1020 are minutes, 08:00 to 17:00.
            JObject playTime = PlayTimeItem.changeToJSON(false, new List<bool> { false, true, false, true, false, false, false }, 480, 1020);
            // A single web zone holds no file_md5_name object, so the upload reply lists no media
            // files.
            JObject screen = ScreenItem.changeToJSON("16_9_H_0", new List<JObject> { LayoutContentItem.changeToJSON_Web(2, "https://example.org") });
            JObject project = JObject.Parse(ProjectItem.changeSingleJSON("Menu", screen, playTime));

            // 2048 bytes is far below the free space and no other project is finished, so neither
            // a space shortage nor a conflict is expected.
            JObject sent = JObject.Parse(new TCPSendProject().StartTCPSendProject(Ip, project, 2048));
            Assert.Equal("1", sent["result"].ToString());
            Assert.False((bool)sent["no_free_space"]);
            Assert.Empty((JObject)sent["schedule_conflicted"]);
            Assert.DoesNotContain("0", new TCPSendFinished().StartTCPSendFinished(Ip, "Menu"));

            JObject schedule = (JObject)JObject.Parse(new TCPGetAllSchedule().StartTCPGetAllSchedule(Ip))["all_schedule"]["schedule"];
            Assert.Empty((JArray)schedule["sun"]);
            JObject monday = (JObject)Assert.Single((JArray)schedule["mon"]);
            Assert.Equal("Menu", monday["project_name"].ToString());
            Assert.Equal(480, (int)monday["start_time"]);
            Assert.Equal(1020, (int)monday["end_time"]);
            Assert.Single((JArray)schedule["wed"]);
        }

        [Fact]
        public void SendProjectWithNothingListeningIsConnectFail()
        {
            // No device is started here, so the connection is refused and the client is expected
            // to return "connect fail" rather than throw.
            Assert.Equal("connect fail", new TCPSendProject().StartTCPSendProject(Ip, new JObject(), 0));
        }

        [Fact]
        public void CallsEndWhenTheDeviceClosesWithoutReplying()
        {
            // A device that reads each command line and closes the connection without a reply.
            TcpListener listener = new TcpListener(IPAddress.Parse(Ip), 28880);
            listener.Start();
            // Runs on a background thread so the blocked accept cannot keep the test process
            // alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient client = listener.AcceptTcpClient())
                            new StreamReader(client.GetStream()).ReadLine();
                }
                catch (Exception) { } // Stop closed the listener
            }) { IsBackground = true }.Start();
            int unableToSaveShown = 0;
            TCPSendDeviceConfig.UnableToSave unableToSave = () => unableToSaveShown++;
            // Runs a call on the thread pool and fails it if it has not ended within 5 seconds. A
            // client waiting forever for a reply then fails the test instead of hanging it.
            Func<Func<string>, string> ended = call =>
            {
                Task<string> task = Task.Run(call);
                Assert.True(task.Wait(5000));
                return task.Result;
            };
            try
            {
                ended(() => { new TCPChangeDeviceName().StartTCPChangeDeviceName(Ip, "Hall"); return ""; });
                ended(() => { new TCPChangePassword().StartTCPChangePassword(Ip, "pass1234"); return ""; });
                Assert.Equal("", ended(() => new TCPGetDeviceConfig().StartTCPGetDeviceConfig(Ip)));
                Assert.Equal("", ended(() => new TCPGetAllSchedule().StartTCPGetAllSchedule(Ip)));
                Assert.Contains("0", ended(() => new TCPSendFinished().StartTCPSendFinished(Ip, "Menu")));
                // Attached only now so the earlier calls cannot add to the count. It is a static
                // member, so the finally detaches it for the other tests.
                TCPSendDeviceConfig.UnableToSave_delegate += unableToSave;
                // A config send left unanswered is expected to return -1 and call the handler
                // exactly once.
                Assert.Equal("-1", ended(() => new TCPSendDeviceConfig().StartTCPSendDeviceConfig(Ip, new JObject()).ToString()));
                Assert.Equal(1, unableToSaveShown);
            }
            finally
            {
                // Runs even when an assert fails, freeing port 28880 and the static handler.
                TCPSendDeviceConfig.UnableToSave_delegate -= unableToSave;
                listener.Stop();
            }
        }
    }
}
