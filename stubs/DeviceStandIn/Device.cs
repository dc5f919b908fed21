// Stands in for a signage player device. It answers the program's UDP search (27880), its TCP
// commands (28880) and its media uploads (28881). All state is kept in memory, and every reply
// is built from that state and the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeviceStandIn
{
    public class Device
    {
        static readonly string[] Days = { "sun", "mon", "tue", "wed", "thu", "fri", "sat" };
        const double GB = 1024.0 * 1024 * 1024;
        const double StorageTotalGB = 64;

        readonly object stateLock = new object();
        readonly IPAddress address;
        readonly string deviceUuid = Guid.NewGuid().ToString();
        readonly double storageFreeGB;
        string clientUuid = "";
        string lastUpdate = "";
        JObject settings;
        // Projects sent by 2000 and not yet finished, and projects finished by 2001, by name.
        readonly Dictionary<string, JObject> pending = new Dictionary<string, JObject>();
        readonly Dictionary<string, JObject> finished = new Dictionary<string, JObject>();
        // Media bytes received so far, by md5 file name.
        readonly Dictionary<string, MemoryStream> media = new Dictionary<string, MemoryStream>();

        Socket udpSocket;
        TcpListener commandListener;
        TcpListener mediaListener;

        public string Name { get; private set; }
        // The Base64 AES text as command 500 sent it, or "" when none is set.
        public string Password { get; private set; }

        public Device(string name, string address, string password, double storageFreeGB)
        {
            Name = name;
            Password = password;
            this.address = IPAddress.Parse(address);
            this.storageFreeGB = storageFreeGB;
            JObject sleepSchedule = new JObject();
            foreach (string day in Days)
                sleepSchedule.Add(day, new JArray());
            settings = new JObject
            {
                { "audio_output_enable", true },
                { "audio_output_mode", 0 },
                { "play_automatically_after_booting", true },
                { "sleep_mode", false },
                { "sleep_schedule", sleepSchedule }
            };
        }

        public void Start()
        {
            udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udpSocket.Bind(new IPEndPoint(address, 27880));
            commandListener = new TcpListener(address, 28880);
            commandListener.Start();
            mediaListener = new TcpListener(address, 28881);
            mediaListener.Start();
            new Thread(SearchLoop) { IsBackground = true }.Start();
            new Thread(() => AcceptLoop(commandListener, HandleCommand)) { IsBackground = true }.Start();
            new Thread(() => AcceptLoop(mediaListener, HandleMedia)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            udpSocket.Close();
            commandListener.Stop();
            mediaListener.Stop();
        }

        // Search: {"command":1000,"uuid":...} in, one datagram back to the sender's address on 27881.
        void SearchLoop()
        {
            byte[] buf = new byte[4096];
            EndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                int len;
                try { len = udpSocket.ReceiveFrom(buf, ref from); }
                catch (Exception) { return; } // Stop closed the socket
                JObject request = JObject.Parse(Encoding.UTF8.GetString(buf, 0, len));
                if ((int)request["command"] != 1000)
                    continue;
                string reply;
                lock (stateLock)
                {
                    clientUuid = (string)request["uuid"] ?? "";
                    reply = new JObject
                    {
                        { "device_uuid", deviceUuid },
                        { "device_ip_address", address.ToString() },
                        { "device_name", Name },
                        { "device_password", Password },
                        { "client_uuid", clientUuid },
                        { "device_connection_type", "ethernet" },
                        { "device_hdmi_status", "1" },
                        { "all_schedule_last_update_time", lastUpdate }
                    }.ToString(Formatting.None);
                }
                udpSocket.SendTo(Encoding.UTF8.GetBytes(reply), new IPEndPoint(((IPEndPoint)from).Address, 27881));
            }
        }

        // One connection at a time per port; the handler's connection is closed after it returns.
        static void AcceptLoop(TcpListener listener, Action<NetworkStream> handler)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; } // Stop closed the listener
                using (client)
                    handler(client.GetStream());
            }
        }

        // One JSON line in, one JSON reply out in a single write.
        void HandleCommand(NetworkStream stream)
        {
            string line = new StreamReader(stream, Encoding.UTF8).ReadLine();
            if (line == null)
                return;
            JObject request = JObject.Parse(line);
            JObject reply;
            lock (stateLock)
                reply = Reply(request);
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            stream.Write(bytes, 0, bytes.Length);
        }

        JObject Reply(JObject request)
        {
            switch ((int)request["command"])
            {
                case 501:
                    Name = (string)request["device_name"];
                    return Result("1");
                case 500:
                    Password = (string)request["device_password"];
                    return Result("1");
                case 1001:
                    return new JObject { { "result", "1" }, { "settings", settings } };
                case 2003:
                    settings = (JObject)request["settings"];
                    return Result("1");
                case 2000:
                    return TakeProject((JObject)request["project_content"], (long)request["total_size"]);
                case 2001:
                    return Finish((string)request["project_name"]);
                case 1000:
                    return AllSchedule();
                default:
                    return Result("0");
            }
        }

        static JObject Result(string result)
        {
            return new JObject { { "result", result } };
        }

        double FreeBytes()
        {
            return storageFreeGB * GB - media.Values.Sum(m => m.Length);
        }

        JObject TakeProject(JObject project, long totalSize)
        {
            string name = (string)project["project_name"];
            pending[name] = project;

            // Media files are the objects holding file_md5_name, in any zone of any screen.
            JArray completed = new JArray();
            JArray partial = new JArray();
            HashSet<string> seen = new HashSet<string>();
            foreach (JObject file in project.Descendants().OfType<JObject>().Where(o => o["file_md5_name"] != null))
            {
                string md5 = (string)file["file_md5_name"];
                if (!seen.Add(md5) || !media.TryGetValue(md5, out MemoryStream held) || held.Length == 0)
                    continue;
                if (held.Length >= (long)file["file_size"])
                    completed.Add(md5);
                else
                    partial.Add(new JObject { { "md5_name", md5 }, { "size", held.Length } });
            }

            // Periods of other finished projects that overlap the new one on the same day.
            JObject conflicts = new JObject();
            bool anyConflict = false;
            foreach (string day in Days)
            {
                JObject mine = Period(project["play_time"], day);
                JArray clashes = new JArray(finished.Where(p => p.Key != name)
                    .Select(p => Period(p.Value["play_time"], day))
                    .Where(other => Overlap(mine, other)));
                anyConflict |= clashes.Count > 0;
                conflicts.Add(day, clashes);
            }

            return new JObject
            {
                { "result", "1" },
                { "no_free_space", totalSize > FreeBytes() },
                { "storage_total_size", StorageTotalGB },
                { "storage_free_size", Math.Round(FreeBytes() / GB, 2) },
                { "project_name_duplicated", finished.ContainsKey(name) },
                { "schedule_conflicted", anyConflict ? conflicts : new JObject() },
                { "completed_media_files", completed },
                { "partial_media_files", partial }
            };
        }

        JObject Finish(string name)
        {
            if (!pending.TryGetValue(name, out JObject project))
                return Result("0");
            pending.Remove(name);
            finished[name] = project;
            lastUpdate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            return Result("1");
        }

        JObject AllSchedule()
        {
            string allDay = finished.Values.Where(p => (bool)p["play_time"]["724_mode"])
                .Select(p => (string)p["project_name"]).LastOrDefault() ?? "";
            JObject schedule = new JObject();
            foreach (string day in Days)
            {
                schedule.Add(day, new JArray(finished.Values
                    .Where(p => !(bool)p["play_time"]["724_mode"] && (bool)p["play_time"]["weekday"][day])
                    .Select(p => new JObject
                    {
                        { "project_name", p["project_name"] },
                        { "start_time", p["play_time"]["start_time"] },
                        { "end_time", p["play_time"]["end_time"] }
                    })));
            }
            return new JObject
            {
                { "result", "1" },
                { "all_schedule", new JObject { { "724_project", allDay }, { "schedule", schedule } } }
            };
        }

        // The minutes a play_time covers on a day (a 724 project covers the whole day), or null.
        static JObject Period(JToken playTime, string day)
        {
            if ((bool)playTime["724_mode"])
                return new JObject { { "start_time", 0 }, { "end_time", 1439 } };
            if (!(bool)playTime["weekday"][day])
                return null;
            return new JObject { { "start_time", playTime["start_time"] }, { "end_time", playTime["end_time"] } };
        }

        static bool Overlap(JObject a, JObject b)
        {
            return a != null && b != null
                && (int)a["start_time"] < (int)b["end_time"] && (int)b["start_time"] < (int)a["end_time"];
        }

        // Header "project|md5|offset|size#", then the file's bytes from offset until the program
        // closes the connection. Nothing is sent back.
        void HandleMedia(NetworkStream stream)
        {
            MemoryStream header = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '#')
                header.WriteByte((byte)b);
            string[] parts = Encoding.UTF8.GetString(header.ToArray()).Split('|');
            string md5 = parts[1];
            long offset = long.Parse(parts[2]);

            MemoryStream file;
            lock (stateLock)
            {
                if (!media.TryGetValue(md5, out file))
                    media[md5] = file = new MemoryStream();
                file.SetLength(offset);
                file.Position = offset;
            }
            byte[] buf = new byte[8192];
            int n;
            while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                lock (stateLock)
                    file.Write(buf, 0, n);
        }
    }
}
