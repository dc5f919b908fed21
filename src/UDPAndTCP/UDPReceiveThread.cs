using DSCreatorDuo.AllPage;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Sockets;
using System.Text;

namespace DSCreatorDuo.UDPAndTCP
{
    public class UDPReceiveThread
    {
        public UDPReceiveThread() { }
        public void StartReceive()
        {
            while (true)
            {
                byte[] recv = new byte[4096];
                int recvLen = MainWindow.UDPSocket.ReceiveFrom(recv, ref MainWindow.EP);
                byte[] recfinl = new byte[recvLen];
                Array.Copy(recv, 0, recfinl, 0, recvLen);
                String stringData = Encoding.UTF8.GetString(recfinl);
                Console.WriteLine("stringData = " + stringData);
                if (MainWindow.UploadDevice_TAG)
                {
                    MainWindow.receiveDeviceList.Add(stringData);
                }
                //一般設定頁面
                if (MainWindow.ConfigSettings_TAG)
                {
                    JObject json1;
                    try { json1 = JObject.Parse(stringData); } catch (Newtonsoft.Json.JsonReaderException) { continue; }
                    DeviceInformation dd = new DeviceInformation();
                    if (json1.ContainsKey("device_uuid")) { dd.device_uuid = json1["device_uuid"].ToString(); }
                    if (json1.ContainsKey("client_uuid")) { dd.client_uuid = json1["client_uuid"].ToString(); }
                    if (json1.ContainsKey("device_ip_address")) { dd.device_ip_address = json1["device_ip_address"].ToString(); }
                    if (json1.ContainsKey("device_name")) { dd.device_name = json1["device_name"].ToString(); }
                    if (json1.ContainsKey("device_password")) { dd.device_password = json1["device_password"].ToString(); }
                    if (json1.ContainsKey("device_connection_type")) { dd.device_connection_type = json1["device_connection_type"].ToString(); }
                    if (json1.ContainsKey("device_hdmi_status")) { dd.device_hdmi_status = json1["device_hdmi_status"].ToString(); }
                    if (json1.ContainsKey("all_schedule_last_update_time")) { dd.all_schedule_last_update_time = json1["all_schedule_last_update_time"].ToString(); }
                    dd.Classname = "ConfigSettings";
                    MainWindow.DeviceInfoss.Add(dd);
                }
                //全部排程頁面
                if (MainWindow.AllSchedule_TAG)
                {
                    JObject json1;
                    try { json1 = JObject.Parse(stringData); } catch (Newtonsoft.Json.JsonReaderException) { continue; }
                    DeviceInfo dd = new DeviceInfo();
                    if (json1.ContainsKey("device_uuid")) { dd.device_uuid = json1["device_uuid"].ToString(); }
                    if (json1.ContainsKey("client_uuid")) { dd.client_uuid = json1["client_uuid"].ToString(); }
                    if (json1.ContainsKey("device_ip_address")) { dd.device_ip_address = json1["device_ip_address"].ToString(); }
                    if (json1.ContainsKey("device_name")) { dd.device_name = json1["device_name"].ToString(); }
                    if (json1.ContainsKey("device_password")) { dd.device_password = json1["device_password"].ToString(); }
                    if (json1.ContainsKey("device_connection_type")) { dd.device_connection_type = json1["device_connection_type"].ToString(); }
                    if (json1.ContainsKey("device_hdmi_status")) { dd.device_hdmi_status = json1["device_hdmi_status"].ToString(); }
                    if (json1.ContainsKey("all_schedule_last_update_time")) { dd.all_schedule_last_update_time = json1["all_schedule_last_update_time"].ToString(); }
                    MainWindow.DeviceInfos.Add(dd);
                }
            }
        }
    }
}
