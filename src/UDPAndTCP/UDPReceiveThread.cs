/*
 * Runs an endless receive loop on the shared MainWindow UDP socket and turns each datagram into
 * device records for the pages whose flags are set. UploadDevice_TAG stores the raw text,
 * ConfigSettings_TAG adds a DeviceInformation and AllSchedule_TAG adds a DeviceInfo. Several flags
 * can apply to the same datagram. ReceiveFrom blocks, and the loop has no exit condition, so
 * StartReceive holds its calling thread until an exception escapes.
 */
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
                // MainWindow.EP is passed by ref and is overwritten with the sender's endpoint on
                // each datagram.
                int recvLen = MainWindow.UDPSocket.ReceiveFrom(recv, ref MainWindow.EP);
                byte[] recfinl = new byte[recvLen];
                // Copying trims the 4096-byte buffer to the bytes actually received before
                // decoding.
                Array.Copy(recv, 0, recfinl, 0, recvLen);
                String stringData = Encoding.UTF8.GetString(recfinl);
                Console.WriteLine("stringData = " + stringData);
                if (MainWindow.UploadDevice_TAG)
                {
                    // The raw text is stored even when it is not JSON, before either parse below
                    // runs.
                    MainWindow.receiveDeviceList.Add(stringData);
                }
                //一般設定頁面
                if (MainWindow.ConfigSettings_TAG)
                {
                    JObject json;
                    // A datagram that is not JSON ends this pass through continue, which also
                    // skips the AllSchedule branch for it.
                    try { json = JObject.Parse(stringData); } catch (Newtonsoft.Json.JsonReaderException) { continue; }
                    DeviceInformation device = new DeviceInformation();
                    // A missing key leaves that property at its default; ToString on a number or
                    // boolean value stores its JSON text.
                    if (json.ContainsKey("device_uuid")) { device.device_uuid = json["device_uuid"].ToString(); }
                    if (json.ContainsKey("client_uuid")) { device.client_uuid = json["client_uuid"].ToString(); }
                    if (json.ContainsKey("device_ip_address")) { device.device_ip_address = json["device_ip_address"].ToString(); }
                    if (json.ContainsKey("device_name")) { device.device_name = json["device_name"].ToString(); }
                    if (json.ContainsKey("device_password")) { device.device_password = json["device_password"].ToString(); }
                    if (json.ContainsKey("device_connection_type")) { device.device_connection_type = json["device_connection_type"].ToString(); }
                    if (json.ContainsKey("device_hdmi_status")) { device.device_hdmi_status = json["device_hdmi_status"].ToString(); }
                    if (json.ContainsKey("all_schedule_last_update_time")) { device.all_schedule_last_update_time = json["all_schedule_last_update_time"].ToString(); }
                    // Classname marks the record as coming from the settings-page branch.
                    device.Classname = "ConfigSettings";
                    MainWindow.DeviceInformations.Add(device);
                }
                //全部排程頁面
                if (MainWindow.AllSchedule_TAG)
                {
                    JObject json;
                    // Same parse rule as above: invalid JSON skips the rest of this pass, and a
                    // datagram read while both page flags are set produces one record in each
                    // list.
                    try { json = JObject.Parse(stringData); } catch (Newtonsoft.Json.JsonReaderException) { continue; }
                    DeviceInfo device = new DeviceInfo();
                    if (json.ContainsKey("device_uuid")) { device.device_uuid = json["device_uuid"].ToString(); }
                    if (json.ContainsKey("client_uuid")) { device.client_uuid = json["client_uuid"].ToString(); }
                    if (json.ContainsKey("device_ip_address")) { device.device_ip_address = json["device_ip_address"].ToString(); }
                    if (json.ContainsKey("device_name")) { device.device_name = json["device_name"].ToString(); }
                    if (json.ContainsKey("device_password")) { device.device_password = json["device_password"].ToString(); }
                    if (json.ContainsKey("device_connection_type")) { device.device_connection_type = json["device_connection_type"].ToString(); }
                    if (json.ContainsKey("device_hdmi_status")) { device.device_hdmi_status = json["device_hdmi_status"].ToString(); }
                    if (json.ContainsKey("all_schedule_last_update_time")) { device.all_schedule_last_update_time = json["all_schedule_last_update_time"].ToString(); }
                    MainWindow.DeviceInfos.Add(device);
                }
            }
        }
    }
}
